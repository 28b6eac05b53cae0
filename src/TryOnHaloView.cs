using System.Collections.Generic;
using StaticData;
using UnityEngine;

/// <summary>
/// The halo list: one HaloUIItem per ProduceItemConf; the selected halo is highlighted and tried
/// on the main player, and its build button opens the build box.
/// </summary>
public class TryOnHaloView : MonoBehaviour
{
    [SerializeField]
    Transform m_ItemParent;

    [SerializeField]
    GameObject m_ItemPrefab;

    [SerializeField]
    HalosBuildBox m_BuildBox;

    List<HaloUIItem> m_Items = new List<HaloUIItem>();

    public void ShowView()
    {
        int i = 0;
        foreach (ProduceItemConf conf in StaticDataVisitor.Instance.GetDataEnumerator<ProduceItemConf>())
        {
            if (i == m_Items.Count)
            {
                GameObject go = (GameObject)Instantiate(m_ItemPrefab);
                go.name = "Item" + conf.Id;
                go.transform.SetParent(m_ItemParent, false);
                HaloUIItem newItem = go.GetComponent<HaloUIItem>();
                newItem.Atach(this);
                m_Items.Add(newItem);
            }
            m_Items[i].Init(conf);
            m_Items[i].ChangeHightLightState(-1);
            i++;
        }
        gameObject.SetActive(true);
    }

    public void SelectHaloItem(HaloUIItem item)
    {
        ChangeHightLight(item.Conf.ItemId);
        StartCoroutine(GamePlayer.MainPlayer.RoleFitting.TryOnCloth(item.ItemStaticData));
    }

    public void OnTryOffCloth(ItemStaticData item)
    {
        ChangeHightLight(-1);
        StartCoroutine(GamePlayer.MainPlayer.RoleFitting.TryOffCloth(item));
    }

    public void OpenBuildBox(ProduceItemConf conf)
    {
        m_BuildBox.ShowView(conf);
    }

    // As Init sets it: a halo of level 3 or higher that the bag holds is at its max level.
    public void RefreshMaxTags()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].SetMaxTag(m_Items[i].Conf.GoodsLevel >= 3 && ItemBagLogic.Instance.GetItemCount(m_Items[i].Conf.ItemId) > 0);
        }
    }

    void ChangeHightLight(int itemId)
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].ChangeHightLightState(itemId);
        }
    }
}
