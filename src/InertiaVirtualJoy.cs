using UnityEngine;
using GameInput;

/// <summary>
/// Drag-to-turn input with inertia for GameMoveController: while the pointer is held the speed
/// (degrees per second) follows its drag speed times sensitivity; on release it coasts to a stop.
/// </summary>
public class InertiaVirtualJoy : MonoBehaviour
{
    public float sensitivity = 0.05f;
    public float damping = 4f;
    private Vector2 moveSpeed;
    private bool wasDown;
    private Vector2 lastPos;

    public void UpdateInput()
    {
        Vector2 pos;
        bool isDown = GameInputManager.GetPointer(out pos);
        if (isDown && wasDown && Time.deltaTime > 0)
        {
            moveSpeed = (pos - lastPos) / Time.deltaTime * sensitivity;
        }
        else
        {
            moveSpeed *= Mathf.Max(0f, 1f - damping * Time.deltaTime);
        }
        wasDown = isDown;
        lastPos = pos;
    }

    public Vector2 GetMoveSpeed()
    {
        return moveSpeed;
    }
}
