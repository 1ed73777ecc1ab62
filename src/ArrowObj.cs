using UnityEngine;

/// <summary>
/// Component of every arrow: who shot it, and a short wobble when it strikes the target frame.
/// </summary>
public class ArrowObj : MonoBehaviour
{
    public int shooterIdx;
    public float shakeTime = 0.4f;
    public float shakeAngle = 6f;
    private float shakeLeft;
    private Quaternion restRotation;

    public void SetShooter(int shooterIdx)
    {
        this.shooterIdx = shooterIdx;
    }

    // Nothing reads the release direction.
    public void RecordEulerAngle(Vector3 forward)
    {
    }

    // The rest pose is kept in world space: TargetFrameCollider reparents the arrow right after this call.
    public void BeginShake()
    {
        restRotation = transform.rotation;
        shakeLeft = shakeTime;
    }

    void Update()
    {
        if (shakeLeft <= 0)
        {
            return;
        }
        shakeLeft -= Time.deltaTime;
        if (shakeLeft <= 0)
        {
            transform.rotation = restRotation;
            return;
        }
        // A damped swing around the rest pose: 25 swings per second fading out over shakeTime.
        float fade = shakeLeft / shakeTime;
        float angle = Mathf.Sin((shakeTime - shakeLeft) * 25f * 2f * Mathf.PI) * shakeAngle * fade;
        transform.rotation = restRotation * Quaternion.Euler(angle, angle * 0.5f, 0);
    }
}
