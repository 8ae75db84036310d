using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen attack button: Pressed is true while a pointer holds it down.
/// </summary>
public class JoystickButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool Pressed;

    public void OnPointerDown(PointerEventData eventData)
    {
      Pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
      Pressed = false;
    }
}
