/*
 * Read-only protobuf record for a producible item, with its tag, goods type and level, a
 * NeedPreGoodsId and a NeedJewelList string. GetCosteItem parses that string once into a cached
 * table of costs keyed by jewel tag type.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;

namespace StaticData
{
    /// <summary>
    /// One cost entry: an item id and the count needed, held in plain mutable fields.
    /// </summary>
    public class CostItem
    {
        public int item_id;
        public int item_num;
    }

    [ProtoContract]
    public class ProduceItemConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int ItemId;
        [ProtoMember(3)]
        public readonly int TagType;
        [ProtoMember(4)]
        public readonly int GoodsType;
        [ProtoMember(5)]
        public readonly int GoodsLevel;
        [ProtoMember(6)]
        public readonly int NeedPreGoodsId;
        [ProtoMember(7)]
        public readonly string NeedJewelList;

        /// <summary>
        /// Cache of the parsed NeedJewelList; null until the first GetCosteItem call.
        /// </summary>
        public Dictionary<int, CostItem> cost_list = null;


        // 获取材料和数量
        public Dictionary<int, CostItem> GetCosteItem()
        {
            if (null == cost_list)
            {
                Dictionary<int, CostItem> parsed = new Dictionary<int, CostItem>();
                if (!string.IsNullOrEmpty(NeedJewelList))
                {
                    // Each '|'-separated entry is "tagType,itemId,count"; for example
                    // "1,2001,3|2,2002,1" yields {1: (2001, 3), 2: (2002, 1)}.
                    string[] itemList = NeedJewelList.Split('|').ToArray();
                    foreach (string costDesc in itemList)
                    {
                        // int.Parse throws on any non-numeric or empty token, for example from a
                        // trailing '|'; the cache is set only once the parse completes.
                        int[] curArray = costDesc.Split(',').Select(token => int.Parse(token)).ToArray();
                        // Entries without exactly three numbers are skipped, and a repeated tag
                        // type keeps the last entry.
                        if (3 == curArray.Length)
                        {
                            int jewelTagType = curArray[0];
                            CostItem curCostItem = new CostItem();
                            curCostItem.item_id = curArray[1];
                            curCostItem.item_num = curArray[2];
                            parsed[jewelTagType] = curCostItem;
                        }
                    }
                }
                cost_list = parsed;
            }
            // The dictionary is copied, but its CostItem objects are the cached ones. Editing an
            // item_num on a returned entry therefore changes what later calls return.
            return new Dictionary<int, CostItem>(cost_list);
        }

        public int GetConfID()
        {
            return Id;
        }
    }
}
