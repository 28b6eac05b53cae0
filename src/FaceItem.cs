using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's head image: the small sprite of the player's sex.
/// </summary>
public class FaceItem : MonoBehaviour
{
    [SerializeField]
    private Image m_HeadImg;

    public void InitImageItem(ulong roleId, ESex sex, string avatar = null)
    {
        m_HeadImg.sprite = CommonUI.Instance.GetSexSmallSprite(sex);
    }

    public void RelaseImage()
    {
        m_HeadImg.sprite = null;
    }
}
