// Stand-in for the Joystick Pack's on-screen stick: a drag from the centre sets Horizontal and Vertical (-1..1).
// JoystickType and AxisOptions come from the game's own Enums.cs, so this file only uses the axis values by number.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float HandleRange = 1f;
    public float DeadZone = 0f;
    /// <summary>Radius of the stick's area in screen units.</summary>
    public float Radius = 100f;
    Vector2 _centre, _input;
    public float Horizontal => _input.x;
    public float Vertical => _input.y;
    public Vector2 Direction => _input;

    public virtual void OnPointerDown(PointerEventData e) { _centre = e.position; OnDrag(e); }
    public void OnDrag(PointerEventData e)
    {
        Vector2 d = (e.position - _centre) / Radius;
        if (d.magnitude > 1) d = d.normalized;
        _input = d.magnitude > DeadZone ? d : Vector2.zero;
    }
    public virtual void OnPointerUp(PointerEventData e) { _input = Vector2.zero; }
}
