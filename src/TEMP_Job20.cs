// TEMP: stands in for ShoppingCartLogic (issue 7) until it lands on main.
public class ShoppingCartLogic
{
    public static ShoppingCartLogic Instance = new ShoppingCartLogic();
    public void OnQuickBuyItem(int itemId) { }
}
