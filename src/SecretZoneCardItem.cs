using System.Collections;
using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A card of the secret zone, in slot Index: a closed card shows its back, and a click draws it.
/// PlayAnim flips it after a delay; the view stays locked while any card is drawing.
/// </summary>
public class SecretZoneCardItem : MonoBehaviour
{
    private const float s_FlipTime = 0.3f;

    [SerializeField]
    private GameObject m_Back;
    [SerializeField]
    private Text m_CountText;

    private SecretZoneView m_View;
    private SecretZoneCard m_Card;

    public ushort Index { get; private set; }
    public bool IsOpen { get { return m_Card.isOpen; } }
    public bool IsDrawing { get; set; }
    public bool WaitForRsp { get; set; }

    public void InitItem(ushort index, SecretZoneCard card, SecretZoneView view)
    {
        Index = index;
        m_View = view;
        RefreshItem(card);
    }

    public void RefreshItem(SecretZoneCard card)
    {
        m_Card = card;
        m_Back.SetActive(!card.isOpen);
        m_CountText.text = card.isOpen ? card.itemCount.ToString() : string.Empty;
    }

    public void PlayAnim(float delay)
    {
        IsDrawing = true;
        m_View.RefreshDrawingStatus();
        StartCoroutine(Flip(delay));
    }

    public void OnClick()
    {
        if (!IsOpen && !WaitForRsp && !m_View.IsDrawing)
        {
            m_View.OnCardItemClick(this);
        }
    }

    // The card's icon is not loaded from an atlas yet, so there is nothing to release.
    public void ReleaseAtlas()
    {
    }

    private IEnumerator Flip(float delay)
    {
        yield return new WaitForSeconds(delay + s_FlipTime);
        IsDrawing = false;
        m_View.RefreshDrawingStatus();
    }
}
