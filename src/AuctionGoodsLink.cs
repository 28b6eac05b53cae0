using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands for what the lot prefab links on each lot made from it: the root Toggle is the lot's
/// m_CurToggle, and its change calls AuctionGoods.OnClick with itself.
/// </summary>
public class AuctionGoodsLink : MonoBehaviour
{
    private void Awake()
    {
        Toggle toggle = GetComponent<Toggle>();
        AuctionGoods goods = GetComponent<AuctionGoods>();
        typeof(AuctionGoods).GetField("m_CurToggle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(goods, toggle);
        toggle.onValueChanged.AddListener(isOn => goods.OnClick(toggle));
    }
}
