/*
 * Holds one player's attributes in two forms: a raw string-keyed dictionary and a set of typed
 * properties. Merge is the main way data gets in. It writes each incoming key and value into the
 * raw dictionary, then converts each recognised key through DictionaryTool into the matching
 * property. The two forms stay in step only when updates go through Merge. Callers read either the
 * typed properties, the raw lookups, or copies of the raw dictionary. A few helpers derive answers
 * from the properties, such as whether a dance group is set and which balance a currency id maps
 * to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Protocols;
using StaticData;
using UnityEngine;

public class PlayerAttrData
{
    /// <summary>
    /// Raw store of every attribute ever merged, including keys Merge has no property for. Nothing
    /// here clears it, so a value stays until a later Merge brings the same key. Assigning a typed
    /// property directly does not update this store.
    /// </summary>
    private readonly Dictionary<string, object> m_AttrDic = new Dictionary<string, object>();

    private string m_PuName;

    /// <summary>
    /// Every typed property starts at its default (zero, false, null or DateTime.MinValue) until
    /// Merge or a setter fills it.
    /// </summary>
    public PlayerAttrData()
    {
    }

    /// <summary>
    /// Merge has no case for RoleId, so it changes only through this setter or SetRoleId.
    /// </summary>
    public ulong RoleId { get; set; }

    public string Name { get; set; }

    public int VipLevel { get; set; }

    public int LevelUpRewardLevel { get; set; }

    public Int64 Exp { get; set; }

    public int Level { get; set; }

    public ESex Sex { get; set; }

    public DateTime Birthday { get; set; }

    public EConstellation Constellation { get; set; }

    public int Location { get; set; }

    public string Avatar { get; set; }

    public string Sign { get; set; }

    public int Intimacy { get; set; }

    public ulong LoverId { get; set; }

    public ulong DateLoverRoleId { get; set; }

    public string LoverName { get; set; }
    
    public int DGContribute { get; set; } 
    
    public int Popularity { get; set; } // 人气值

    public int ClothHair { get; set; }

    public int ClothCoat { get; set; }

    public int ClothPant { get; set; }

    public int ClothShoes { get; set; }

    public int ClothSuit { get; set; }

    public int ClothHand { get; set; }

    public int ClothHead { get; set; }

    public int SurfaceShirt { get; set; }

    public int SurfaceSock { get; set; }

    public int AccessoryHat { get; set; }

    public int AccessoryFace { get; set; }

    public int AccessoryWing { get; set; }

    public int AccessoryLeftCane { get; set; }

    public int AccessoryRightCane { get; set; }

    public int AccessoryShoulder { get; set; }

    public int AccessoryWrist { get; set; }

    public int AccessoryHip { get; set; }

    public int AccessoryArm { get; set; }

    public int AccessoryLeg { get; set; }

    public int JewelryNeck { get; set; }

    public int JewelryEar { get; set; }

    public int JewelryLeftFinger { get; set; }

    public int JewelryRightFinger { get; set; }

    public int JewelryHalos { get; set; }

    // 语音禁言剩余时间
    public long ChatForbiddenTime { get; set; }

    public bool IsMarried { get; set; }

    public ulong CoupleId { get; set; }

    public EBloodType BloodType { get; set; }

    /// <summary>
    /// Reads never return null. A null backing value is replaced with string.Empty on the first
    /// read and kept, so assigning null from any source shows up as an empty string afterwards.
    /// </summary>
    public string PuName
    {
        get
        {
            if (m_PuName == null)
            {
                m_PuName = string.Empty;
            }
            return m_PuName;
        }
        set { m_PuName = value; }
    }

    public string Puid { get; set; } //pu用户名

    /// <summary>
    /// 0代表无舞团
    /// </summary>
    public uint DanceGroupId { get; set; }
    public string DanceGroupName { get; set; }
    public int DanceGroupBadgeIndex { get; set; }
    /// <summary>
    /// Merge fills this by casting an int straight to EDGJob, so an integer with no defined member
    /// is stored as it is.
    /// </summary>
    public EDGJob DanceGroupJobPosition { get; set; }

    public bool IsMomoIdVisible { get; set; }

    public int CurLineId { get; set; }
    public string CurLineName { get; set; }
    public bool IsVip { get; set; }

    public long VipExp { get; set; }

    /// <summary>
    /// When Merge gets a VipDueDate value that DateTime.TryParse rejects, this becomes
    /// DateTime.MaxValue instead of keeping the previous date.
    /// </summary>
    public DateTime VipDueDate { get; set; }

    /// <summary>
    /// Merge never touches this and it starts as null, so a caller must assign it before reading
    /// entries.
    /// </summary>
    public Dictionary<int, WishItem> WishItemList { get; set; }

    /// <summary>
    /// Merge builds this from a raw tick count; for example, ticks 0 gives DateTime.MinValue.
    /// </summary>
    public DateTime CreateTimeStamp { get; set; }

    public long CurrencyG { get; set; }

    public long CurrencyM { get; set; }

    public long Coupon { get; set; }

    public long VipDiscountLimit { get; set; }

    public bool IsFirstCharged { get; set; }

    public bool IsPuInfoVisible { get; set; }

    public int AuthSessionId { get; set; }

    public int CoupleLevel { get; set; }

    public bool IsMomoMember { get; set; }

    public int MomoMemberLevel { get; set; }

    public string Medal { get; set; }

    public int Medal1 { get; set; }

    public int Medal2 { get; set; }

    public int Medal3 { get; set; }

    public int Medal4 { get; set; }

    public int Medal5 { get; set; }

    public int Medal6 { get; set; }

    public int Medal7 { get; set; }

    public int Medal8 { get; set; }

    public int Medal9 { get; set; }

    public int Medal10 { get; set; }

    public EMaskSex MaskSex { get; set; }

    public int LoveValue { get; set; }

    public int GorgeousValue { get; set; }

    public int WeekGorgeousValue { get; set; }

    public int VipFairy { get; set; }

    /// <summary>
    /// Reads from the raw dictionary, not the typed properties, so it also sees keys that Merge
    /// only logged. What a missing or mistyped key yields is whatever DictionaryTool.TryGetInt
    /// returns.
    /// </summary>
    public int GetAttrOfInt(string key)
    {
        return DictionaryTool.TryGetInt(m_AttrDic, key);
    }

    /// <summary>
    /// Same raw-dictionary lookup as GetAttrOfInt, going through DictionaryTool.TryGetString.
    /// </summary>
    public string GetAttrOfString(string key)
    {
        return DictionaryTool.TryGetString(m_AttrDic, key);
    }

    /// <summary>
    /// Returns the live dictionary, not a copy. Changes made through it alter this object's raw
    /// state but leave the typed properties as they were.
    /// </summary>
    public Dictionary<string, object> GetAttrDic()
    {
        return m_AttrDic;
    }

    /// <summary>
    /// Builds a new dictionary on each call and skips every key equal to a member name of
    /// EItemType. Enum.IsDefined with a string compares against member names case-sensitively, so a
    /// key spelled exactly like a member is dropped, while the same word in different case is kept.
    /// Values are carried over as the same references.
    /// </summary>
    public Dictionary<string, object> GetAttrDicWithoutCloth()
    {
        var result = new Dictionary<string, object>();
        foreach (var attr in m_AttrDic)
        {
            if (Enum.IsDefined(typeof (EItemType), attr.Key)) //跳过衣服属性
            {
                continue;
            }
            result.Add(attr.Key, attr.Value);
        }
        return result;
    }

    /// <summary>
    /// 若有旧的key_value则覆盖,没有则添加新的key_value
    /// </summary>
    public void Merge(Dictionary<string, object> attrDic)
    {
        // The keys are copied into a list first, so the loop indexes a fixed snapshot. A null
        // attrDic throws before anything is stored. An empty one leaves both the raw store and the
        // properties unchanged.
        var keys = new List<string>(attrDic.Keys);
        int count = attrDic.Keys.Count;
        for (int i = 0; i < count; i++)
        {
            if (m_AttrDic.ContainsKey(keys[i]))
            {
                m_AttrDic[keys[i]] = attrDic[keys[i]];
            }
            else
            {
                m_AttrDic.Add(keys[i], attrDic[keys[i]]);
            }
            DateTime dateT;
            long ticks;
            int sex;
            // After the raw store is updated, the key picks which typed property to refresh.
            // Matching is case-sensitive, and several keys differ from the property names:
            // VIPLevel to VipLevel, Constell to Constellation, HeadIcon to Avatar, Blood to
            // BloodType, LineId to CurLineId, LineName to CurLineName, VIPExp to VipExp, IsVIP to
            // IsVip. A new attribute therefore needs both a property and a case here.
            switch (keys[i])
            {
                case "VipDueDate":
                    // DateTime.TryParse uses the current culture. Any string it cannot parse, for
                    // example "abc", sets DateTime.MaxValue and replaces any earlier date.
                    if (DateTime.TryParse(DictionaryTool.TryGetString(attrDic, "VipDueDate"), out dateT))
                    {
                        VipDueDate = dateT;
                    }
                    else
                    {
                        VipDueDate = DateTime.MaxValue;
                    }
                    break;
                case "CreateTimeStamp":
                    // The value is taken as a tick count. new DateTime throws
                    // ArgumentOutOfRangeException for negative ticks or ticks above
                    // DateTime.MaxValue.Ticks. That stops the merge partway, leaving earlier keys
                    // of this call already stored.
                    ticks = DictionaryTool.TryGetLong(attrDic, "CreateTimeStamp");
                    CreateTimeStamp = new DateTime(ticks);
                    break;
                case "Name":
                    Name = DictionaryTool.TryGetString(attrDic, "Name");
                    break;
                case "VIPLevel":
                    VipLevel = DictionaryTool.TryGetInt(attrDic, "VIPLevel");
                    break;
                case "LevelUpRewardLevel":
                    LevelUpRewardLevel = DictionaryTool.TryGetInt(attrDic, "LevelUpRewardLevel");
                    break;
                case "Exp":
                    Exp = DictionaryTool.TryGetLong(attrDic, "Exp");
                    break;
                case "Level":
                    Level = DictionaryTool.TryGetInt(attrDic, "Level");
                    break;
                case "Sex":
                    // Sex, Birthday, Constellation and BloodType go through dedicated
                    // DictionaryTool converters instead of plain int casts.
                    Sex = DictionaryTool.TryGetSex(attrDic, "Sex");
                    break;
                case "Birthday":
                    Birthday = DictionaryTool.TryGetDate(attrDic, "Birthday");
                    break;
                case "Constell":
                    Constellation = DictionaryTool.TryGetConstellation(attrDic, "Constell");
                    break;
                case "Location":
                    Location = DictionaryTool.TryGetInt(attrDic, "Location");
                    break;
                case "HeadIcon":
                    Avatar = DictionaryTool.TryGetString(attrDic, "HeadIcon");
                    break;
                case "Sign":
                    Sign = DictionaryTool.TryGetString(attrDic, "Sign");
                    break;
                case "Intimacy":
                    Intimacy = DictionaryTool.TryGetInt(attrDic, "Intimacy");
                    break;
                case "LoverId":
                    LoverId = DictionaryTool.TryGetULong(attrDic, "LoverId");
                    break;
                case "DateLoverRoleId":
                    DateLoverRoleId = DictionaryTool.TryGetULong(attrDic, "DateLoverRoleId");
                    break;
                case "LoverName":
                    LoverName = DictionaryTool.TryGetString(attrDic, "LoverName");
                    break;
                case "DGContribute":
                    DGContribute = DictionaryTool.TryGetInt(attrDic, "DGContribute");
                    break;
                case "Popularity":
                    Popularity = DictionaryTool.TryGetInt(attrDic, "Popularity");
                    break;
                case "Cloth_Hair":
                    ClothHair = DictionaryTool.TryGetInt(attrDic, "Cloth_Hair");
                    break;
                case "Cloth_Suit":
                    ClothSuit = DictionaryTool.TryGetInt(attrDic, "Cloth_Suit");
                    break;
                case "Cloth_Coat":
                    ClothCoat = DictionaryTool.TryGetInt(attrDic, "Cloth_Coat");
                    break;
                case "Cloth_Pant":
                    ClothPant = DictionaryTool.TryGetInt(attrDic, "Cloth_Pant");
                    break;
                case "Cloth_Shoes":
                    ClothShoes = DictionaryTool.TryGetInt(attrDic, "Cloth_Shoes");
                    break;
                case "Cloth_Hand":
                    ClothHand = DictionaryTool.TryGetInt(attrDic, "Cloth_Hand");
                    break;
                case "Cloth_Head":
                    ClothHead = DictionaryTool.TryGetInt(attrDic, "Cloth_Head");
                    break;
                case "Surface_Shirt":
                    SurfaceShirt = DictionaryTool.TryGetInt(attrDic, "Surface_Shirt");
                    break;
                case "Surface_Sock":
                    SurfaceSock = DictionaryTool.TryGetInt(attrDic, "Surface_Sock");
                    break;
                case "Accessory_Hat":
                    AccessoryHat = DictionaryTool.TryGetInt(attrDic, "Accessory_Hat");
                    break;
                case "Accessory_Face":
                    AccessoryFace = DictionaryTool.TryGetInt(attrDic, "Accessory_Face");
                    break;
                case "Accessory_Wing":
                    AccessoryWing = DictionaryTool.TryGetInt(attrDic, "Accessory_Wing");
                    break;
                case "Accessory_LeftCane":
                    AccessoryLeftCane = DictionaryTool.TryGetInt(attrDic, "Accessory_LeftCane");
                    break;
                case "Accessory_RightCane":
                    AccessoryRightCane = DictionaryTool.TryGetInt(attrDic, "Accessory_RightCane");
                    break;
                case "Accessory_Shoulder":
                    AccessoryShoulder = DictionaryTool.TryGetInt(attrDic, "Accessory_Shoulder");
                    break;
                case "Accessory_Wrist":
                    AccessoryWrist = DictionaryTool.TryGetInt(attrDic, "Accessory_Wrist");
                    break;
                case "Accessory_Hip":
                    AccessoryHip = DictionaryTool.TryGetInt(attrDic, "Accessory_Hip");
                    break;
                case "Accessory_Arm":
                    AccessoryArm = DictionaryTool.TryGetInt(attrDic, "Accessory_Arm");
                    break;
                case "Accessory_Leg":
                    AccessoryLeg = DictionaryTool.TryGetInt(attrDic, "Accessory_Leg");
                    break;
                case "Jewelry_Neck":
                    JewelryNeck = DictionaryTool.TryGetInt(attrDic, "Jewelry_Neck");
                    break;
                case "Jewelry_Ear":
                    JewelryEar = DictionaryTool.TryGetInt(attrDic, "Jewelry_Ear");
                    break;
                case "Jewelry_LeftFinger":
                    JewelryLeftFinger = DictionaryTool.TryGetInt(attrDic, "Jewelry_LeftFinger");
                    break;
                case "Jewelry_RightFinger":
                    JewelryRightFinger = DictionaryTool.TryGetInt(attrDic, "Jewelry_RightFinger");
                    break;
                case "Jewelry_Halos":
                    JewelryHalos = DictionaryTool.TryGetInt(attrDic, "Jewelry_Halos");
                    break;
                    // 语音禁言剩余时间
                case "ChatForbiddenTime":
                    ChatForbiddenTime = DictionaryTool.TryGetLong(attrDic, "ChatForbiddenTime");
                    break;
                case "IsMarried":
                    IsMarried = DictionaryTool.TryGetBool(attrDic, "IsMarried");
                    break;
                case "CoupleId":
                    CoupleId = DictionaryTool.TryGetULong(attrDic, "CoupleId");
                    break;
                case "Blood":
                    BloodType = DictionaryTool.TryGetBloodType(attrDic, "Blood");
                    break;
                case "PuName":
                    PuName = DictionaryTool.TryGetString(attrDic, "PuName");
                    break;
                case "Puid":
                    Puid = DictionaryTool.TryGetString(attrDic, "Puid");
                    break;
                case "DanceGroupId":
                    DanceGroupId = DictionaryTool.TryGetUInt32(attrDic, "DanceGroupId");
                    break;
                case "DanceGroupName":
                    DanceGroupName = DictionaryTool.TryGetString(attrDic, "DanceGroupName");
                    break;
                case "DanceGroupBadgeIndex":
                    DanceGroupBadgeIndex = DictionaryTool.TryGetInt(attrDic, "DanceGroupBadgeIndex");
                    break;
                case "IsMomoIdVisible":
                    IsMomoIdVisible = DictionaryTool.TryGetBool(attrDic, "IsMomoIdVisible");
                    break;
                case "LineId":
                    CurLineId = DictionaryTool.TryGetInt(attrDic, "LineId");
                    break;
                case "LineName":
                    CurLineName = DictionaryTool.TryGetString(attrDic, "LineName");
                    break;
                case "VIPExp":
                    VipExp = DictionaryTool.TryGetLong(attrDic, "VIPExp");
                    break;
                case "IsVIP":
                    IsVip = DictionaryTool.TryGetBool(attrDic, "IsVIP");
                    break;
                case "CurrencyG":
                    CurrencyG = DictionaryTool.TryGetLong(attrDic, "CurrencyG");
                    break;
                case "CurrencyM":
                    CurrencyM = DictionaryTool.TryGetLong(attrDic, "CurrencyM");
                    break;
                case "Coupon":
                    Coupon = DictionaryTool.TryGetLong(attrDic, "Coupon");
                    break;
                case "VipDiscountLimit":
                    VipDiscountLimit = DictionaryTool.TryGetLong(attrDic, "VipDiscountLimit");
                    break;
                case "IsFirstCharged":
                    IsFirstCharged = DictionaryTool.TryGetBool(attrDic, "IsFirstCharged");
                    break;
                case "IsPuInfoVisible":
                    IsPuInfoVisible = DictionaryTool.TryGetBool(attrDic, "IsPuInfoVisible");
                    break;
                case "AuthSessionId":
                    AuthSessionId = DictionaryTool.TryGetInt(attrDic, "AuthSessionId");
                    break;
                case "CoupleLevel":
                    CoupleLevel = DictionaryTool.TryGetInt(attrDic, "CoupleLevel");
                    break;
                case "DanceGroupJobPosition":
                    DanceGroupJobPosition = (EDGJob) DictionaryTool.TryGetInt(attrDic, "DanceGroupJobPosition");
                    break;
                case "IsMomoMember":
                    IsMomoMember = DictionaryTool.TryGetBool(attrDic, "IsMomoMember");
                    break;
                case "MomoMemberLevel":
                    MomoMemberLevel = DictionaryTool.TryGetInt(attrDic, "MomoMemberLevel");
                    break;
                case "Medal":
                    Medal = DictionaryTool.TryGetString(attrDic, "Medal");
                    break;
                case "Medal1":
                    Medal1 = DictionaryTool.TryGetInt(attrDic, "Medal1");
                    break;
                case "Medal2":
                    Medal2 = DictionaryTool.TryGetInt(attrDic, "Medal2");
                    break;
                case "Medal3":
                    Medal3 = DictionaryTool.TryGetInt(attrDic, "Medal3");
                    break;
                case "Medal4":
                    Medal4 = DictionaryTool.TryGetInt(attrDic, "Medal4");
                    break;
                case "Medal5":
                    Medal5 = DictionaryTool.TryGetInt(attrDic, "Medal5");
                    break;
                case "Medal6":
                    Medal6 = DictionaryTool.TryGetInt(attrDic, "Medal6");
                    break;
                case "Medal7":
                    Medal7 = DictionaryTool.TryGetInt(attrDic, "Medal7");
                    break;
                case "Medal8":
                    Medal8 = DictionaryTool.TryGetInt(attrDic, "Medal8");
                    break;
                case "Medal9":
                    Medal9 = DictionaryTool.TryGetInt(attrDic, "Medal9");
                    break;
                case "Medal10":
                    Medal10 = DictionaryTool.TryGetInt(attrDic, "Medal10");
                    break;
                case "MaskSex":
                    // Cast without a range check, so for example 7 is kept as (EMaskSex)7 even if
                    // no member has that value.
                    sex = DictionaryTool.TryGetInt(attrDic, "MaskSex");
                    MaskSex = (EMaskSex) sex;
                    break;
                case "LoveValue":
                    LoveValue = DictionaryTool.TryGetInt(attrDic, "LoveValue");
                    break;
                case "GorgeousValue":
                    GorgeousValue = DictionaryTool.TryGetInt(attrDic, "GorgeousValue");
                    break;
                case "WeekGorgeousValue":
                    WeekGorgeousValue = DictionaryTool.TryGetInt(attrDic, "WeekGorgeousValue");
                    break;
                case "VipFairy":
                    VipFairy = DictionaryTool.TryGetInt(attrDic, "VipFairy");
                    break;
                default:
                    // SkinColour is kept in the raw dictionary but has no property and is exempt
                    // from logging. Every other unmatched key is logged with its value's runtime
                    // type and still stays in the raw dictionary.
                    if (keys[i] != "SkinColour")
                    {
                        GlobalFunc.LogError("Attribute need to add : " + keys[i] + " type : " +
                                            attrDic[keys[i]].GetType());
                    }
                    break;
            }
        }
    }

    public void SetRoleId(ulong roleId)
    {
        RoleId = roleId;
    }

    public void SetDanceGroupId(uint danceGroupId)
    {
        DanceGroupId = danceGroupId;
    }
		
    /// <summary>
    /// Relies on 0 meaning no group. Any nonzero id counts, even if DanceGroupName was never
    /// filled.
    /// </summary>
    public bool HasDanceGroup()
    {
        return DanceGroupId != 0;
    }

    /// <summary>
    /// Only ESex.Male gives true; every other value gives false.
    /// </summary>
    public bool IsBoy()
    {
        return Sex == ESex.Male;
    }

    /// <summary>
    /// Maps a currency id to a balance: 1 gives CurrencyG, 2 gives CurrencyM, 3 gives Coupon, and
    /// any other id gives 0. An unknown id therefore looks the same as an empty balance. For
    /// example, id 2 with CurrencyM at 500 returns 500, and id 9 returns 0.
    /// </summary>
    internal long GetCurrencyCount(int id)
    {
        var currencyIdG = 1;
        var currencyIdM = 2;
        var currencyIdTicket = 3;

        if (id == currencyIdG)
        {
            return CurrencyG;
        }
        if (id == currencyIdM)
        {
            return CurrencyM;
        }
        if (id == currencyIdTicket)
        {
            return Coupon;
        }
        return 0L;
    }
}
