/*
 * Invokes the serialized m_Onpress event once when a pointer presses on this object; release and
 * exit are received but do nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class OnPressEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [SerializeField]
    private UnityEvent m_Onpress = new UnityEvent();


    void Update()
    {

    }


    public void OnPointerDown(PointerEventData eventData)
    {
        m_Onpress.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }
}
