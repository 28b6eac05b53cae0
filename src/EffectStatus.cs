/*
 * Each frame, shows an effect object only while a slider is part-way filled and a given object is
 * the topmost UI hit at a centre point. The centre transform is projected to screen space through
 * the UI camera. Then all UI raycasters are hit-tested at that point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EffectStatus : MonoBehaviour
{
    [SerializeField] private GameObject m_Effect;
    [SerializeField] private RectTransform m_CenterObj;
    [SerializeField] private GameObject m_HideObj;
    [SerializeField] private Slider m_SliderObj;

    private Vector3 m_ScreenPosition;
    /// <summary>
    /// Reused every frame and cleared before each raycast.
    /// </summary>
    List<RaycastResult> results = new List<RaycastResult>();

    private void Update()
    {
        m_ScreenPosition = UIManager.GetUICamera().WorldToScreenPoint(m_CenterObj.position);

        PointerEventData eventPos = new PointerEventData(EventSystem.current)
        { position = m_ScreenPosition };
        results.Clear();
        EventSystem.current.RaycastAll(eventPos, results);
        // Hidden when nothing is hit or the first result is another object, so covering m_HideObj
        // hides the effect.
        if (results.Count <= 0 || results[0].gameObject != m_HideObj)
        {
            if (m_Effect.gameObject.activeInHierarchy)
            {
                m_Effect.gameObject.SetActive(false);
            }
        }
        else
        {
            // Shown only for a value strictly between 0 and 1, so an empty or full slider never
            // shows it.
            if (!m_Effect.gameObject.activeInHierarchy && m_SliderObj.value < 1 && m_SliderObj.value > 0)
            {
                m_Effect.gameObject.SetActive(true);
            }
        }
    }
}
