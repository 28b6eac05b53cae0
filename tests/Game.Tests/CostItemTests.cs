/*
 * Tests the parsing of cost strings in two configs: JewelConf's NeedItem, made of "id,count"
 * entries split by '|', and ProduceItemConf's NeedJewelList, made of "tag,id,count" entries. The
 * fields are set by reflection, as table loading would fill them.
 */
using System.Collections.Generic;
using StaticData;
using Xunit;

public class CostItemTests
{
    [Fact]
    public void JewelConfKeepsPairsAndReturnsACopy()
    {
        JewelConf conf = new JewelConf();
        // "1002,5,7" and "1003" are not pairs and are dropped, leaving 1001→3 and 1004→2.
        typeof(JewelConf).GetField("NeedItem").SetValue(conf, "1001,3|1002,5,7|1003|1004,2");
        Dictionary<int, int> cost = conf.GetCosteItem();
        Assert.Equal(new Dictionary<int, int> { { 1001, 3 }, { 1004, 2 } }, cost);
        // Clearing the returned dictionary does not change the config's own pairs, so a second
        // call still gives 2.
        cost.Clear();
        Assert.Equal(2, conf.GetCosteItem().Count);
    }

    [Fact]
    public void ProduceItemConfKeepsTriplesByTagType()
    {
        ProduceItemConf conf = new ProduceItemConf();
        // "2,600" is not a triple and is dropped. The two tag-1 entries share key 1, and the later
        // one, item 501 with count 4, is what remains.
        typeof(ProduceItemConf).GetField("NeedJewelList").SetValue(conf, "1,500,2|2,600|1,501,4");
        Dictionary<int, CostItem> cost = conf.GetCosteItem();
        Assert.Single(cost);
        Assert.Equal(501, cost[1].item_id);
        Assert.Equal(4, cost[1].item_num);
    }
}
