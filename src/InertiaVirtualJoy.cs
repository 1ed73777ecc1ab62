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
    private int lastFrame = -1;

    // Called every frame while aiming; a new aim starts still, without the last one's drag or coast.
    public void UpdateInput()
    {
        if (lastFrame != Time.frameCount - 1)
        {
            wasDown = false;
            moveSpeed = Vector2.zero;
        }
        lastFrame = Time.frameCount;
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
