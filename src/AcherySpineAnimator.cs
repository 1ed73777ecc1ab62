using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves `mover` (default: this object's parent, the target) around a closed path: straight lines
/// through this object's children in order, or a diamond of `radius` when it has none. passedTime
/// counts laps (speed = laps per second); the path starts where the target stands.
/// </summary>
public class AcherySpineAnimator : MonoBehaviour
{
    public Transform mover;
    public float radius = 0.75f;
    public float speed = 0.25f;
    public float passedTime;
    private bool isPause;
    private bool isStop;
    private Vector3 startPos;
    private List<Vector3> points = new List<Vector3>();

    // Records the path relative to the mover's current position.
    public void InitParam()
    {
        if (mover == null)
        {
            mover = transform.parent != null ? transform.parent : transform;
        }
        startPos = mover.localPosition;
        points.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            points.Add(transform.GetChild(i).position - mover.position);
        }
        if (points.Count < 2)
        {
            points.Clear();
            points.Add(new Vector3(0, 0, 0));
            points.Add(new Vector3(radius, radius, 0));
            points.Add(new Vector3(0, 2 * radius, 0));
            points.Add(new Vector3(-radius, radius, 0));
        }
        passedTime = 0;
        isPause = false;
        isStop = false;
    }

    void Update()
    {
        if (isPause || isStop || points.Count == 0)
        {
            return;
        }
        MakeMove(passedTime + Time.deltaTime * speed);
    }

    public void MakeMove(float passedTime)
    {
        this.passedTime = passedTime;
        if (points.Count == 0)
        {
            return;
        }
        float lap = passedTime - Mathf.Floor(passedTime);
        float pos = lap * points.Count;
        int index = Mathf.FloorToInt(pos) % points.Count;
        Vector3 from = points[index];
        Vector3 to = points[(index + 1) % points.Count];
        Vector3 offset = from + (to - from) * (pos - Mathf.Floor(pos)) - points[0];
        mover.localPosition = startPos + offset;
    }

    public void Pause()
    {
        isPause = true;
    }

    public void Resume()
    {
        isPause = false;
    }

    // Stops until Restroe; Resume does not end a stop.
    public void Stop()
    {
        isStop = true;
    }

    public bool IsStop()
    {
        return isStop;
    }

    public void Restroe()
    {
        isStop = false;
        isPause = false;
    }
}
