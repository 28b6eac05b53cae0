/*
 * Turns a server achievement record into display data by merging its progress fields with the
 * static entry for its id. Reward text is parsed into CommonItemInfo items: the player's sex picks
 * the item reward string, and resource rewards are appended after it. A missing or null static
 * entry is logged and leaves the remaining fields at their defaults, such as achievementType Max,
 * achievementId 0 and an empty reward list.
 */
using Protocols;
using StaticData;
using System.Collections.Generic;
using System;

public class AchievementUnit
{
    public int count;
    public int totalCount;
    public Protocols.EAchievementFlag flag;
    public DateTime completeDate = DateTime.MaxValue;
    public string desc = string.Empty;
    public int rewardPoint;
    public AchievementType achievementType = AchievementType.Max;
    public int priority;
    public List<CommonItemInfo> rewards = new List<CommonItemInfo>();
    public string achievementName;
    public int medalId;
    public int achievementId;
    

    public AchievementUnit(AchievementItem item)
    {
        this.flag = item.flag;
        this.count = item.count;
        this.completeDate = item.complete_date;
        if (AchievementLogic.Instance.AchievementStaticDic.ContainsKey(item.Id))
        {
            var entry = AchievementLogic.Instance.AchievementStaticDic[item.Id];
            if (entry == null)
            {
                GlobalFunc.LogError("can not find AchievementEntry by id: " + item.Id);
                return;
            }
            this.desc = entry.Desc;
            this.rewardPoint = entry.RewardPoint;
            this.achievementType = (AchievementType)entry.CountType;
            this.priority = entry.Priority;
            this.totalCount = entry.Param;
            this.achievementName = entry.Name;
            this.medalId = entry.Medal;
            this.achievementId = entry.Id;

            // Reads the main player's sex, so a unit can only be built once that player and its
            // attributes exist.
            string rewardTable = GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex == ESex.Male ? entry.MaleReward : entry.FemaleReward;
            string[] rewardList;
            CommonItemInfo rewardItem;
            if (!string.IsNullOrEmpty(rewardTable))
            {
                // Only spaces at the ends are trimmed; a string of spaces alone yields no item
                // rewards.
                rewardTable = rewardTable.TrimStart(' ');
                rewardTable = rewardTable.TrimEnd(' ');
                if (!string.IsNullOrEmpty(rewardTable))
                {
                    // Groups are split on '|', each being "ItemId,Count,LeftTime":
                    // "1001,5,0|1002,1,3600" gives two items. A group with another part count is
                    // logged and skipped, while a non-numeric part makes int.Parse throw.
                    string[] rewardUnitList = rewardTable.Split('|');
                    foreach (string reward in rewardUnitList)
                    {
                        rewardList = reward.Split(',');
                        if (rewardList.Length != 3)
                        {
                            GlobalFunc.LogError("achievement xlsl reward param is error");
                            continue;
                        }
                        rewardItem = new CommonItemInfo()
                        {
                            ItemId = int.Parse(rewardList[0]),
                            Count = int.Parse(rewardList[1]),
                            LeftTime = int.Parse(rewardList[2])
                        };
                        this.rewards.Add(rewardItem);
                    }
                }
            }

            string rewardResource = entry.RewardResource;
            if (!string.IsNullOrEmpty(rewardResource))
            {
                // Resource groups have two parts, "ItemId,Count", and leave LeftTime at its
                // default.
                string[] rewardResourceList = rewardResource.Split('|');
                foreach (string reward in rewardResourceList)
                {
                    rewardList = reward.Split(',');
                    if (rewardList.Length != 2)
                    {
                        GlobalFunc.LogError("achievement xlsl reward param is error: " + rewardResource);
                        continue;
                    }
                    rewardItem = new CommonItemInfo()
                    {
                        ItemId = int.Parse(rewardList[0]),
                        Count = int.Parse(rewardList[1]),
                    };
                    this.rewards.Add(rewardItem);
                }
            }
        }
        else
        {
            GlobalFunc.LogError("achievement id is not exist: " + item.Id);
        }
    }
}
