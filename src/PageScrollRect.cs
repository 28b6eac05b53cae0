using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A paged scroll area: a swipe to the right goes to the previous page, to the left to the next.
/// </summary>
public class PageScrollRect : ScrollRect, IEndDragHandler
{
    public Action OnGoPrePageAction;
    public Action OnGoNextPageAction;

    public void OnEndDrag(PointerEventData eventData)
    {
        float dx = eventData.position.x - eventData.pressPosition.x;
        if (dx > 0 && OnGoPrePageAction != null)
        {
            OnGoPrePageAction();
        }
        else if (dx < 0 && OnGoNextPageAction != null)
        {
            OnGoNextPageAction();
        }
    }
}
