/*
 * Frames protobuf bodies for a stream and looks up body types by message ID in both directions.
 * The static table maps each ID to its body type, and the static constructor builds the reverse
 * map from it. WriteFrame uses the reverse map to find the ID for a body's runtime type, and
 * ReadFrame uses the forward map to find the type for a received ID. Writing builds the header and
 * body in one memory buffer before a single stream write. Reading takes the six header bytes, then
 * exactly the announced body length, and only then looks up and deserializes. An ID missing from
 * the table can still be read, but it yields no body.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The one map of ProtoID to body type, and the frame that both the client and the stand-in
    /// server use: 4-byte little-endian body length, 2-byte little-endian ProtoID, protobuf-net body.
    /// </summary>
    public static class ProtoTable
    {
        /// <summary>
        /// Forward map from message ID to body type, and the single source for both lookups. Each
        /// ID and each type may appear only once. A repeated ID makes the collection initializer
        /// throw, and a repeated type makes the reverse build in the static constructor throw.
        /// Either way this happens during type initialization, so the first use of ProtoTable fails
        /// with TypeInitializationException. To add a message, add one pair here. WriteFrame throws
        /// KeyNotFoundException for any body type not listed, while ReadFrame returns a null body
        /// for an unlisted ID.
        /// </summary>
        static readonly Dictionary<ProtoID, Type> s_Types = new Dictionary<ProtoID, Type>
        {
            { ProtoID.CMD_GATE_CLIENT_HEART_NTF, typeof(GateClientHeartNtf) },
            { ProtoID.CMD_LOGIN_USERLOGIN_REQ, typeof(UserLoginReq) },
            { ProtoID.CMD_LOGIN_USERLOGIN_RSP, typeof(UserLoginRsp) },
            { ProtoID.CMD_SYNTHRSIZE_JEWEL_REQ, typeof(SynthesizeJewelReq) },
            { ProtoID.CMD_SYNTHRSIZE_JEWEL_RSP, typeof(SynthesizeJewelRsp) },
            { ProtoID.CMD_PRODUCE_HALOS_REQ, typeof(ProduceHalosReq) },
            { ProtoID.CMD_PRODUCE_HALOS_RSP, typeof(ProduceHalosRsp) },
            { ProtoID.CMD_ITEM_UPDATE_NTF, typeof(ItemUpdateNtf) },
            { ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, typeof(PlayerActivityListStateNtf) },
            { ProtoID.CMD_PLAYER_ACTIVITY_DiscountGiftPackage_OpenUI_Req, typeof(PlayerActivityDiscountGiftPackageOpenUIReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_DiscountGiftPackage_State_Ntf, typeof(PlayerActivityDiscountGiftPackageStateNtf) },
            { ProtoID.CMD_PLAYER_ACTIVITY_ClaimReward_Req, typeof(PlayerActivityClaimRewardReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_ClaimReward_Rsp, typeof(PlayerActivityClaimRewardRsp) },
            { ProtoID.CMD_PLAYER_ACTIVITY_SevenDayTarget_STATE_NTF, typeof(PlayerActivitySevenDayTargetStateNtf) },
            { ProtoID.CMD_PLAYER_ACTIVITY_TotalOnlineGift_STATE_NTF, typeof(PlayerActivityTotalOnlineGiftStateNtf) },
            { ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_OpenUI_Req, typeof(PlayerActivitySecretZoneOpenUIReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_State_Ntf, typeof(PlayerActivitySecretZoneStateNtf) },
            { ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Reset_Req, typeof(PlayerActivitySecretZoneResetReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Reset_Rsp, typeof(PlayerActivitySecretZoneResetRsp) },
            { ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Draw_Req, typeof(PlayerActivitySecretZoneDrawReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_SecretZone_Draw_Rsp, typeof(PlayerActivitySecretZoneDrawRsp) },
            { ProtoID.CMD_MALL_PLAYER_BUY_MERCHANDISE_REQ, typeof(PlayerBuyMerchandiseReq) },
            { ProtoID.CMD_MALL_PLAYER_BUY_MERCHANDISE_RSP, typeof(PlayerBuyMerchandiseRsp) },
            { ProtoID.CMD_CAMP_UPDATE_NTF, typeof(CampUpdateNtf) },
            { ProtoID.CMD_DRAMA_BUY_THEW_RSP, typeof(DramaBuyThewRsp) },
            { ProtoID.CMD_DRAMA_QUEST_UPDATE_NTF, typeof(DramaQuestUpdateNtf) },
            { ProtoID.CMD_DRAMA_THEW_COUNTDOWN_RESET_NTF, typeof(DramaThewCountDownResetNtf) },
            { ProtoID.CMD_DRAMA_THEW_NTF, typeof(DramaThewNtf) },
            { ProtoID.CMD_PLAYER_STAGE_INFO_RSP, typeof(PlayerStageInfoRsp) },
            { ProtoID.CMD_DRAMA_QUEST_LIST_RSP, typeof(DramaQuestListRsp) },
            { ProtoID.CMD_DRAMA_BUY_THEW_REQ, typeof(DramaBuyThewReq) },
            { ProtoID.CMD_DRAMA_ENTER_STAGE_REQ, typeof(DramaEnterStageReq) },
            { ProtoID.CMD_ACHIEVEMENT_LIST_RSP, typeof(AchievementListRsp) },
            { ProtoID.CMD_ACHIEVEMENT_COMPLETED_NTF, typeof(AchievementCompletedNtf) },
            { ProtoID.CMD_ACHIEVEMENT_UPDATE_NTF, typeof(AchievementUpdateNtf) },
            { ProtoID.CMD_OTHER_PLAYER_ACHIEVEMENT_LIST_RSP, typeof(OtherPlayerAchievementListRsp) },
            { ProtoID.CMD_PLAYER_MEDAL_NTF, typeof(PlayerMedalNtf) },
            { ProtoID.CMD_PLAYER_UPDATE_MEDAL_RSP, typeof(PlayerUpdateMedalRsp) },
            { ProtoID.CMD_QUEST_LIST_NTF, typeof(QuestListNtf) },
            { ProtoID.CMD_DANCESCENE_TeamOperationReq, typeof(TeamOperationReq) },
            { ProtoID.CMD_DANCESCENE_TeamOperationRsp, typeof(TeamOperationRsp) },
            { ProtoID.CMD_DANCESCENE_WaitRoomStateNtf, typeof(WaitRoomStateNtf) },
            { ProtoID.CMD_LOGIN_CREATE_ACCOUNT_RSP, typeof(CreateAccountRsp) },
            { ProtoID.CMD_LOGIN_ROLE_LOGIN_NTF, typeof(RoleLoginNtf) },
            { ProtoID.CMD_LOGIN_SELECT_ROLE_RSP, typeof(SelectRoleRsp) },
            { ProtoID.CMD_PLAYER_ATTR_CLIENT_NTF, typeof(PlayerAttrClientNtf) },
            { ProtoID.CMD_PLAYER_CHANGE_ATTR_RSP, typeof(PlayerChangeAttrRsp) },
            { ProtoID.CMD_PLAYER_EXPAND_ERRORCODE_NTF, typeof(PlayerExpandErrorCodeNtf) },
            { ProtoID.CMD_PLAYER_EXPAND_STATIC_DATA_NTF, typeof(PlayerExpandStaticDataNtf) },
            { ProtoID.CMD_SYNC_SERVER_TIME_NTF, typeof(SyncServerTimeNtf) },
            { ProtoID.CMD_DANCEGROUP_DOODLEACTIVITYDOODLE_COMPLATE_NTF, typeof(DoodleDGActivityDoodleComplateNtf) },
            { ProtoID.CMD_BUFF_PLAYER_BUFF_NTF, typeof(PlayerBuffNtf) },
            { ProtoID.CMD_BUFF_PLAYER_ADD_BUFF_NTF, typeof(PlayerAddBuffNtf) },
            { ProtoID.CMD_BUFF_PLAYER_REMOVE_BUFF_NTF, typeof(PlayerRemoveBuffNtf) },
            { ProtoID.CMD_BUFF_PLAYER_UPDATE_BUFF_NTF, typeof(PlayerUpdateBuffNtf) },
            { ProtoID.CMD_LOGIN_CREATE_ACCOUNT_REQ, typeof(CreateAccountReq) },
            { ProtoID.CMD_LOGIN_SELECT_ROLE_REQ, typeof(SelectRoleReq) },
            { ProtoID.CMD_LOGIN_CREATE_ROLE_REQ, typeof(CreateRoleReq) },
            { ProtoID.CMD_LOGIN_CREATE_ROLE_RSP, typeof(CreateRoleRsp) },
            { ProtoID.CMD_PLAYER_CHANGE_ATTR_REQ, typeof(PlayerChangeAttrReq) },
            { ProtoID.CMD_MAIL_GET_ROLE_MAIL_LIST_REQ, typeof(GetRoleMailListReq) },
            { ProtoID.CMD_PLAYER_GET_LINE_LIST_REQ, typeof(PlayerGetLineListReq) },
            { ProtoID.CMD_ITEM_LIST_REQ, typeof(ItemListReq) },
            { ProtoID.CMD_SIGNIN_GET_STATE_REQ, typeof(GetSignInStateReq) },
            { ProtoID.CMD_PLAYER_GET_SPECIAL_FAIRY_REQ, typeof(PlayerGetSpecialFairyReq) },
            { ProtoID.CMD_PLAYER_GET_MOMO_MEMBER_STATE_REQ, typeof(GetMomoMemberStateReq) },
            { ProtoID.CMD_PLAYER_MOMO_MEMBER_STATE_NTF, typeof(MomoMemberStateNtf) },
            { ProtoID.CMD_ACHIEVEMENT_LIST_REQ, typeof(AchievementListReq) },
            { ProtoID.CMD_DRAMA_QUEST_LIST_REQ, typeof(DramaQuestListReq) },
            { ProtoID.CMD_DRAMA_PLAYER_STAGE_INFO_REQ, typeof(PlayerStageInfoReq) },
            { ProtoID.CMD_FRIEND_GET_FRIEND_LIST_REQ, typeof(GetFriendListReq) },
            { ProtoID.CMD_FRIEND_GET_BLACK_LIST_REQ, typeof(GetBlackListReq) },
            { ProtoID.CMD_MALL_GOODS_LIST_REQ, typeof(MallGoodsListReq) },
            { ProtoID.CMD_WISH_GET_WISH_LIST_REQ, typeof(GetWishListReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_GET_LIST_REQ, typeof(PlayerActivityGetListReq) },
            { ProtoID.CMD_DANCEGROUP_WarOpenEnrollUIReq, typeof(DanceGroupWarOpenEnrollUIReq) },
            { ProtoID.CMD_DANCEGROUP_WarOpenPrepareUIReq, typeof(DanceGroupWarOpenPrepareUIReq) },
            { ProtoID.CMD_DANCEGROUP_WarParticipateMemberListReq, typeof(DanceGroupWarParticipateMemberListReq) },
            { ProtoID.CMD_DANCEGROUP_WarStartChallengeReq, typeof(DanceGroupWarStartChallengeReq) },
            { ProtoID.CMD_DANCEGROUP_WarPhaseNtf, typeof(DanceGroupWarPhaseNtf) },
            { ProtoID.CMD_DANCEGROUP_WarOpenRewardUIRsp, typeof(DanceGroupWarOpenRewardUIRsp) },
            { ProtoID.CMD_DANCEGROUP_WarSettingRsp, typeof(DanceGroupWarSettingRsp) },
            { ProtoID.CMD_DANCEGROUP_WarOpenEnrollUIRsp, typeof(DanceGroupWarOpenEnrollUIRsp) },
            { ProtoID.CMD_DANCEGROUP_WarPrepareUIStateNtf, typeof(DanceGroupWarPrepareUIStateNtf) },
            { ProtoID.CMD_DANCEGROUP_WarParticipateMemberListStateNtf, typeof(DanceGroupWarParticipateMemberListStateNtf) },
            { ProtoID.CMD_DANCEGROUP_WarStartChallengeRsp, typeof(DanceGroupWarStartChallengeRsp) },
            { ProtoID.CMD_PLAYER_LEAVE_SCENE_REQ, typeof(PlayerLeaveSceneReq) },
            { ProtoID.CMD_FRIEND_RECOMMEND_FRIEND_REQ, typeof(RecommendFriendReq) },
            { ProtoID.CMD_FRIEND_RECOMMEND_FRIEND_RSP, typeof(RecommendFriendRsp) },
            { ProtoID.CMD_FRIEND_SEARCH_FRIEND_REQ, typeof(SearchFriendReq) },
            { ProtoID.CMD_FRIEND_SEARCH_FRIEND_RSP, typeof(SearchFriendRsp) },
            { ProtoID.CMD_FRIEND_APPLY_ADD_FRIEND_REQ, typeof(ApplyAddFriendReq) },
            { ProtoID.CMD_FRIEND_APPLY_ADD_FRIEND_NTF, typeof(ApplyAddFriendNtf) },
            { ProtoID.CMD_FRIEND_ANSWER_APPLY_FRIEND_REQ, typeof(AnswerApplyFriendReq) },
            { ProtoID.CMD_FRIEND_CHANGE_REMARK_NAME_REQ, typeof(ChangeRemarkNameReq) },
            { ProtoID.CMD_FRIEND_CHANGE_REMARK_NAME_RSP, typeof(ChangeRemarkNameRsp) },
            { ProtoID.CMD_PLAYER_GET_ATTR_REQ, typeof(GetPlayerAttrReq) },
            { ProtoID.CMD_PLAYER_GET_ATTR_RSP, typeof(GetPlayerAttrRsp) },
            { ProtoID.CMD_PLAYER_GET_LINE_LIST_RSP, typeof(PlayerGetLineListRsp) },
            { ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_OPEN_UI_REQ, typeof(ActivityAuctionOpenUIReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_OPEN_UI_RSP, typeof(ActivityAuctionOpenUIRsp) },
            { ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_CLOSE_UI_REQ, typeof(ActivityAuctionCloseUIReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_DARK_AUCTION_OPEN_UI_REQ, typeof(ActivityDarkAuctionOpenUIReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_DARK_AUCTION_CLOSE_UI_REQ, typeof(ActivityDarkAuctionCloseUIReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_BIDDING_REQ, typeof(ActivityAuctionBiddingReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_BIDDING_RSP, typeof(ActivityAuctionBiddingRsp) },
            { ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_CHANGE_NTF, typeof(ActivityAuctionChangeNtf) },
            { ProtoID.CMD_FRIEND_GET_FRIEND_LIST_RSP, typeof(GetFriendListRsp) },
            { ProtoID.CMD_FRIEND_FRIEND_INFO_CHANGE_NTF, typeof(FriendInfoChangeNtf) },
            { ProtoID.CMD_FRIEND_ADD_FRIEND_NTF, typeof(AddFriendNtf) },
            { ProtoID.CMD_FRIEND_REMOVE_FRIEND_NTF, typeof(RemoveFriendNtf) },
            { ProtoID.CMD_PLAYER_INDIANA_LIST_NTF, typeof(PlayerIndianaListNtf) },
            { ProtoID.CMD_PLAYER_INDIANA_ITEM_UPDATE, typeof(IndianaItemUpdate) },
            { ProtoID.CMD_PLAYER_INDIANA_CODE_BUY_NTF, typeof(IndianaCodeBuyNtf) },
            { ProtoID.CMD_PLAYER_INDIANA_OPEN_REWARD_NTF, typeof(IndianaOpenRewardNtf) },
            { ProtoID.CMD_PLAYER_INDIANA_CLOSE_NTF, typeof(IndianaCloseNtf) },
            { ProtoID.CMD_PLAYER_INDIANA_RESULT_QUERY_REQ, typeof(PlayerIndianaResultQueryReq) },
            { ProtoID.CMD_PLAYER_INDIANA_RESULT_QUERY_RSP, typeof(PlayerIndianaResultQueryRsp) },
            { ProtoID.CMD_PLAYER_INDIANA_RESULT_RECORD_REQ, typeof(PlayerMyIndianaRecordReq) },
            { ProtoID.CMD_PLAYER_INDIANA_RESULT_RECORD_RSP, typeof(PlayerMyIndianaRecordRsp) },
            { ProtoID.CMD_PLAYER_INDIANA_CLIENT_CLOSE_UI, typeof(IndianaClientCloseUI) },
            { ProtoID.CMD_PLAYER_LOVER_DATE_LIST_REQ, typeof(PlayerLoverDateListReq) },
            { ProtoID.CMD_PLAYER_LOVER_DATE_LIST_RSP, typeof(PlayerLoverDateListRsp) },
            { ProtoID.CMD_PLAYER_DATE_LOVE_VALUE_EXCHANGE_REQ, typeof(PlayerDateLoveValueExchangeReq) },
            { ProtoID.CMD_PLAYER_DATE_LOVE_VALUE_EXCHANGE_RSP, typeof(PlayerDateLoveValueExchangeRsp) },
            { ProtoID.CMD_MUSIC_GET_NEWBIE_TEACH_REQ, typeof(GetNewbieTeachReq) },
            { ProtoID.CMD_MUSIC_GET_NEWBIE_TEACH_RSP, typeof(GetNewbieTeachRsp) },
            { ProtoID.CMD_PLAYER_OFFSET_REQ, typeof(PlayerOffsetReq) },
            { ProtoID.CMD_PLAYER_SETTING_NTF, typeof(PlayerSettingNtf) },
            { ProtoID.CMD_PLAYER_GET_VIPEVERYDAY_REWARD_REQ, typeof(PlayerGetVipEveryDayRewardReq) },
            { ProtoID.CMD_PLAYER_GET_VIPEVERYDAY_REWARD_RSP, typeof(PlayerGetVipEveryDayRewardRsp) },
            { ProtoID.CMD_PLAYER_CHECK_GET_REWARD_RSP, typeof(PlayerCheckGetRewardRsp) },
            { ProtoID.CMD_PLAYER_VIP_DUE_TIME_NTF, typeof(PlayerVipDueTimeNtf) },
            { ProtoID.CMD_PLAYER_GET_SPECIAL_FAIRY_RSP, typeof(PlayerGetSpecialFairyRsp) },
            { ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_Check_Req, typeof(PlayerActivityMonthCardCheckReq) },
            { ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_Check_Rsp, typeof(PlayerActivityMonthCardCheckRsp) },
            { ProtoID.CMD_PLAYER_ACTIVITY_MonthCard_State_Ntf, typeof(PlayerActivityMonthCardStateNtf) },
            { ProtoID.CMD_GUILDBOSS_SELECT_BOSS_OPEN_UI_REQ, typeof(GuildBossSelectBossOpenUiReq) },
            { ProtoID.CMD_GUILDBOSS_PREPARE_OPEN_UI_REQ, typeof(GuildBossPrepareOpenUiReq) },
            { ProtoID.CMD_GUILDBOSS_SELECT_BOSS_REQ, typeof(GuildBossSelectBossReq) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_SCOUNT_REQ, typeof(GuildBossPlayerScountReq) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_FIGHT_REQ, typeof(GuildBossPlayerFightReq) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_CHANGE_MOD_REQ, typeof(GuildBossPlayerChangeModReq) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_UP_GRADE_REQ, typeof(GuildBossPlayerUpGradeReq) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_STAGE_REWARD_REQ, typeof(GuildBossPlayerOpenStageRewardReq) },
            { ProtoID.CMD_GUILDBOSS_OPEN_REPORT_UI_REQ, typeof(GuildBossOpenReportUiReq) },
            { ProtoID.CMD_GUILDBOSS_PLAYE_EXCHANGE_REQ, typeof(GuildBossPlayeExchangeReq) },
            { ProtoID.CMD_GUILDBOSS_PLAYE_EXCHANGE_RSP, typeof(GuildBossPlayeExchangeRsp) },
            { ProtoID.CMD_GUILDBOSS_PHASE_NTF, typeof(GuildBossPhaseNtf) },
            { ProtoID.CMD_GUILDBOSS_REPORT_NTF, typeof(GuildBossReportNtf) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_BOSS_STAGE_UI_REQ, typeof(GuildBossPlayerOpenBossStageUiReq) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_BOSS_STAGE_UI_RSP, typeof(GuildBossPlayerOpenBossStageUiRsp) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_REWARD_UI_REQ, typeof(GuildBossPlayerOpenRewardUiReq) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_REWARD_UI_RSP, typeof(GuildBossPlayerOpenRewardUiRsp) },
            { ProtoID.CMD_CHAT_PLAYER_CHAT_REQ, typeof(PlayerChatReq) },
            { ProtoID.CMD_GUILDBOSS_OPEN_REPORT_UI_RSP, typeof(GuildBossOpenReportUiRsp) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_CHANGE_MOD_RSP, typeof(GuildBossPlayerChangeModRsp) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_FIGHT_RSP, typeof(GuildBossPlayerFightRsp) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_STAGE_REWARD_RSP, typeof(GuildBossPlayerOpenStageRewardRsp) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_SCOUNT_RSP, typeof(GuildBossPlayerScountRsp) },
            { ProtoID.CMD_GUILDBOSS_PLAYER_UP_GRADE_RSP, typeof(GuildBossPlayerUpGradeRsp) },
            { ProtoID.CMD_GUILDBOSS_PREPARE_OPEN_UI_RSP, typeof(GuildBossPrepareOpenUiRsp) },
            { ProtoID.CMD_GUILDBOSS_SELECT_BOSS_OPEN_UI_RSP, typeof(GuildBossSelectBossOpenUiRsp) },
            { ProtoID.CMD_GUILDBOSS_SELECT_BOSS_RSP, typeof(GuildBossSelectBossRsp) },
            { ProtoID.CMD_DANCEGROUP_WarOpenMainUIReq, typeof(DanceGroupWarOpenMainUIReq) },
            { ProtoID.CMD_DANCEGROUP_WarOpenMainUIRsp, typeof(DanceGroupWarOpenMainUIRsp) },
            { ProtoID.CMD_MALL_GOODS_LIST_RSP, typeof(MallGoodsListRsp) },
            { ProtoID.CMD_PLAYER_SETTING_REQ, typeof(PlayerSettingReq) },
            { ProtoID.CMD_PLAYER_SETTING_RSP, typeof(PlayerSettingRsp) },
            { ProtoID.CMD_CHAT_ANNOUNCE_NTF, typeof(AnnounceNtf) },
            { ProtoID.CMD_PLAYER_ACTIVITY_OnlineReward_State_Ntf, typeof(PlayerActivityOnlineRewardStateNtf) },
            { ProtoID.CMD_PLAYER_LOVER_DATE_STATE_NTF, typeof(PlayerLoverDateStateNtf) },
            { ProtoID.CMD_PLAYER_LOVER_DATE_INVITE_REQ, typeof(PlayerLoverDateInviteReq) },
            { ProtoID.CMD_PLAYER_LOVER_DATE_INVITE_NTF, typeof(PlayerLoverDateInviteNtf) },
            { ProtoID.CMD_PLAYER_LOVER_DATE_INVITE_ANSWER_REQ, typeof(PlayerLoverDateInviteAnswerReq) },
            { ProtoID.CMD_PLAYER_LOVE_GREETING_RSP, typeof(PlayerLoveGreetingRsp) },
            { ProtoID.CMD_PLAYER_INDIANA_CODE_BUY_REQ, typeof(PlayerIndianaCodeBuyReq) },
            { ProtoID.CMD_PLAYER_INDIANA_CODE_BUY_RSP, typeof(PlayerIndianaCodeBuyRsp) },
            { ProtoID.CMD_PLAYER_UPDATE_MEDAL_REQ, typeof(PlayerUpdateMedalReq) },
        };
        /// <summary>
        /// Reverse map from body type to ID, filled once by the static constructor. Keys are exact
        /// runtime types, so a subclass of a listed type is not found.
        /// </summary>
        static readonly Dictionary<Type, ProtoID> s_IDs = new Dictionary<Type, ProtoID>();

        /// <summary>
        /// Field initializers run before this body, in declaration order, so s_Types is complete
        /// and s_IDs is empty when the loop starts. Neither map is written again after this
        /// constructor.
        /// </summary>
        static ProtoTable()
        {
            // Walks every pair once, so the reverse map ends up with exactly as many entries as
            // s_Types.
            foreach (KeyValuePair<ProtoID, Type> pair in s_Types)
            {
                // Add is used rather than the indexer, so a type listed under two IDs throws
                // instead of quietly keeping the last ID.
                s_IDs.Add(pair.Value, pair.Key);
            }
        }

        /// <summary>
        /// Writes the whole frame with one Write, so frames from one sender never interleave.
        /// </summary>
        public static void WriteFrame(Stream stream, ProtoBody body)
        {
            // One buffer holds the whole frame: six header bytes followed by the serialized body.
            MemoryStream frame = new MemoryStream();
            // Setting the length to 6 reserves zero-filled header bytes 0 to 5, which are filled
            // in once the body size is known.
            frame.SetLength(6);
            // Moves past the header so the serializer appends after it instead of overwriting
            // bytes 0 to 5.
            frame.Position = 6;
            // Serializes using the body's runtime type, which need not be known here at compile
            // time. A body whose class has no fields, such as the empty requests, writes zero
            // bytes and leaves a six-byte frame with length 0.
            Serializer.NonGeneric.Serialize(frame, body);
            // The buffer is fetched only after serializing. If the body outgrew the buffer, the
            // stream swapped in a larger array, and an earlier reference would miss both the body
            // and the header writes. The array can be longer than Length; the bytes past Length
            // are never sent.
            byte[] bytes = frame.GetBuffer();
            // Bytes 0 to 3 get the body size alone, without the header. Example: a 10-byte body
            // makes Length 16, so 16 - 6 = 10 is written as 0A 00 00 00.
            BinaryPrimitives.WriteInt32LittleEndian(bytes, (int)frame.Length - 6);
            // Bytes 4 and 5 get the ID looked up by the body's exact runtime type, low byte first,
            // so an ID of 0x0102 becomes 02 01. The cast to ushort keeps only the low 16 bits of
            // the ID.
            BinaryPrimitives.WriteUInt16LittleEndian(bytes.AsSpan(4), (ushort)s_IDs[body.GetType()]);
            // Sends the header and body in one call, trimmed to Length so the unused tail of the
            // buffer is not written. Nothing reaches the stream until the buffer is complete, so a
            // serialization exception leaves the stream untouched.
            stream.Write(bytes, 0, (int)frame.Length);
        }

        /// <summary>
        /// Blocks for one frame; the body is null when the ID has no body type. Throws
        /// EndOfStreamException when the stream ends.
        /// </summary>
        public static Protocol ReadFrame(Stream stream)
        {
            // The header has a fixed size: four length bytes, then two ID bytes.
            byte[] head = new byte[6];
            // ReadExactly loops over partial reads, since one Read may return fewer bytes than
            // asked. A stream that ends after only some header bytes still throws.
            stream.ReadExactly(head);
            // The body buffer is sized from bytes 0 to 3 as the sender wrote them. A length of 0
            // gives an empty array, which the next read fills at once without touching the stream.
            byte[] body = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
            // The body is read in full before the ID is examined, so even a frame with an unknown
            // ID is consumed whole. The next call then starts exactly at the next frame's header.
            stream.ReadExactly(body);
            // Bytes 4 and 5 are read low byte first, so 02 01 gives 0x0102.
            ushort id = BinaryPrimitives.ReadUInt16LittleEndian(head.AsSpan(4));
            Type type;
            // Any ushort converts to ProtoID, whether named or not; only the table decides whether
            // a body type exists.
            if (!s_Types.TryGetValue((ProtoID)id, out type))
                return new Protocol(id, null);
            // Deserializes the body bytes as the looked-up type through a fresh MemoryStream over
            // the array, and a zero-length body reaches the deserializer as an empty stream. The
            // result is cast to ProtoBody, so every table entry must derive from it or this cast
            // throws InvalidCastException.
            return new Protocol(id, (ProtoBody)Serializer.NonGeneric.Deserialize(type, new MemoryStream(body)));
        }
    }
}
