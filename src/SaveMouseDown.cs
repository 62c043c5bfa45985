using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A click that a drag does not make: CLICK fires only when the press is released within the event
/// system's drag threshold of where it began, so scrolling a list over the object does not open it.
/// </summary>
public class SaveMouseDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public UnityEvent CLICK = new UnityEvent();

    private Vector2 m_DownPosition;

    public void OnPointerDown(PointerEventData eventData)
    {
        m_DownPosition = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (Vector2.Distance(m_DownPosition, eventData.position) <= EventSystem.current.pixelDragThreshold)
            CLICK.Invoke();
    }
}
