/*
 * Lists an item's drop sources, one JewelDropConf name per line from VipLogic, and then opens the
 * view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists where an item drops, one line per JewelDropConf.
/// </summary>
public class ItemGetWayView : MonoBehaviour
{
    [SerializeField]
    Text m_Ways;

    public void ShowUI(int itemId)
    {
        List<string> ways = new List<string>();
        foreach (StaticData.JewelDropConf conf in VipLogic.Instance.GetJewelDropConfByItemId(itemId))
        {
            ways.Add(conf.Name);
        }
        // With no matching conf the text is empty, but the view still opens.
        m_Ways.text = string.Join("\n", ways);
        gameObject.SetActive(true);
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
    }
}
