/*
 * Read-only protobuf record for one jewel level and its money cost. GetCosteItem parses its
 * NeedItem string once into an item-id-to-count table and caches it.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;

namespace StaticData
{
    [ProtoContract]
    public class JewelConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int ItemId;
        [ProtoMember(3)]
        public readonly int JewelLevel;
        /// <summary>
        /// Field number 4 is not used by this record.
        /// </summary>
        [ProtoMember(5)]
        public readonly string NeedItem;
        [ProtoMember(6)]
        public readonly int CostdMoneyType;
        [ProtoMember(7)]
        public readonly int CostdMoneyNum;

        /// <summary>
        /// Cache of the parsed NeedItem; null until the first GetCosteItem call.
        /// </summary>
        public Dictionary<int, int> cost_item_dict = null;


        // 升级所需材料, 返回 item_id 和 item_num
        public Dictionary<int, int> GetCosteItem()
        {
            if (null == cost_item_dict)
            {
                Dictionary<int, int> parsed = new Dictionary<int, int>();
                if (!string.IsNullOrEmpty(NeedItem))
                {
                    // The format is "itemId,count" pairs split by '|'; for example "1001,2|1002,5"
                    // yields {1001: 2, 1002: 5}.
                    string[] itemList = NeedItem.Split('|').ToArray();
                    foreach (string cost in itemList)
                    {
                        // int.Parse throws on malformed tokens, which aborts the parse; the cache is
                        // set only once the parse completes.
                        int[] curArray = cost.Split(',').Select(token => int.Parse(token)).ToArray();
                        // Entries with other than two numbers are skipped, and a repeated item id
                        // keeps the last count.
                        if (2 == curArray.Length)
                        {
                            int itemId = curArray[0];
                            parsed[itemId] = curArray[1];
                        }
                    }
                }
                cost_item_dict = parsed;
            }
            // Callers get a copy, so changing it leaves the cache untouched.
            return new Dictionary<int, int>(cost_item_dict);
        }

        public int GetConfID()
        {
            return Id;
        }
    }
}
