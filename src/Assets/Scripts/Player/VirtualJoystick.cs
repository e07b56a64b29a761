using UnityEngine;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    // the pad's rectangle: its centre and size on the screen
    private RectTransform _rtPad;
    // (x, 0, y) of the touch from the pad's centre, over half the pad's size; zero at rest
    public Vector3 InputDirection { get; private set; }


    private void Awake()
    {
        _rtPad = GetComponent<RectTransform>();
        InputDirection = Vector3.zero;
    }


    public void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }


    // the direction's length is at most 1, however far outside the pad the finger goes
    public void OnDrag(PointerEventData ped)
    {
        float _fX = (ped.position.x - _rtPad.position.x) / (_rtPad.sizeDelta.x / 2);
        float _fY = (ped.position.y - _rtPad.position.y) / (_rtPad.sizeDelta.y / 2);

        InputDirection = new Vector3(_fX, 0.0f, _fY);

        if (InputDirection.magnitude > 1)
            InputDirection = InputDirection.normalized;
    }


    public void OnPointerUp(PointerEventData ped)
    {
        InputDirection = Vector3.zero;
    }
}
