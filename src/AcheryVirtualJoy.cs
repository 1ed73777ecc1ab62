using UnityEngine;
using GameInput;

/// <summary>
/// On-screen aim joystick: pressing (mouse or touch) sets its centre, dragging deflects it by
/// (drag / radius), at most joyRound. While enabled it feeds GameInputManager. Optional child
/// "imgKnob" follows the deflection.
/// </summary>
public class AcheryVirtualJoy : MonoBehaviour
{
    public float radius = 80f;
    public float joyRound = 1f;
    public Transform knob;
    private bool isTouching;
    private Vector2 origin;
    private Vector2 axis;

    void Awake()
    {
        if (knob == null)
        {
            knob = transform.Find("imgKnob");
        }
    }

    void OnEnable()
    {
        GameInputManager.activeJoy = this;
    }

    void OnDisable()
    {
        if (GameInputManager.activeJoy == this)
        {
            GameInputManager.activeJoy = null;
        }
        isTouching = false;
        axis = Vector2.zero;
    }

    void Update()
    {
        Vector2 pos;
        if (!GameInputManager.GetPointer(out pos))
        {
            isTouching = false;
            axis = Vector2.zero;
        }
        else if (!isTouching)
        {
            isTouching = true;
            origin = pos;
            axis = Vector2.zero;
        }
        else
        {
            axis = (pos - origin) / radius;
            if (axis.magnitude > joyRound)
            {
                axis = axis.normalized * joyRound;
            }
        }
        if (knob != null)
        {
            knob.localPosition = axis * radius;
        }
    }

    public void SetJoyRound(float round)
    {
        joyRound = round;
    }

    public Vector2 GetAxis()
    {
        return axis;
    }
}
