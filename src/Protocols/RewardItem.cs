/*
 * Parses two '|'-joined reward strings once into one item list per sex, so callers ask by sex
 * instead of parsing again. Only CreateAndFill fills a RewardItem, because both lists are private
 * and only Fill writes to them.
 */
using System;
using System.Collections.Generic;

namespace Protocols
{
    /// <summary>
    /// Reward lists of a config row, one per sex: "id,count,duration" entries are items and
    /// "type,amount" entries are resources, joined by '|'.
    /// </summary>
    public class RewardItem
    {
        private readonly List<GameItemBase> m_MaleItems = new List<GameItemBase>();
        private readonly List<GameItemBase> m_FemaleItems = new List<GameItemBase>();

        public static RewardItem CreateAndFill(string maleItems, string femaleItems)
        {
            RewardItem reward = new RewardItem();
            Fill(reward.m_MaleItems, maleItems);
            Fill(reward.m_FemaleItems, femaleItems);
            return reward;
        }

        /// <summary>
        /// An entry with three fields becomes a normal item (id, quantity, duration) and one with
        /// two becomes a resource (type, amount); any other count is skipped. For example,
        /// "1001,2,0|3,500" gives item 1001 with quantity 2 and duration 0, plus resource type 3
        /// with amount 500. A field that is not a number, or is out of range, makes Parse throw.
        /// </summary>
        private static void Fill(List<GameItemBase> items, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            foreach (string entry in text.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Split(',');
                if (fields.Length == 3)
                    items.Add(new GameNormalItem { itemId = int.Parse(fields[0]), quantity = short.Parse(fields[1]), duration = int.Parse(fields[2]) });
                else if (fields.Length == 2)
                    items.Add(new GameResourceItem { type = (GameResourceTypes)short.Parse(fields[0]), amount = int.Parse(fields[1]) });
            }
        }

        /// <summary>
        /// Every sex other than Female gets the male list; the copy lets callers change the list
        /// without changing this reward.
        /// </summary>
        public List<GameItemBase> GetRewardItems(ESex sex)
        {
            return new List<GameItemBase>(sex == ESex.Female ? m_FemaleItems : m_MaleItems);
        }
    }
}
