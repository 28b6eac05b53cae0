// TEMP: stands in for PlayerAttrData (issue 5) until main builds it; delete then.
using Protocols;

public class PlayerAttrData
{
    public ESex Sex { get; set; }
    public bool IsVip { get; set; }
    public int VipLevel { get; set; }
    public int VipFairy { get; set; }
    public long Coupon { get; set; }
}
