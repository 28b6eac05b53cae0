/// <summary>
/// A good of the mall.
/// </summary>
public class MomoGoods
{
}
