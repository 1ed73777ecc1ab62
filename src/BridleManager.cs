using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The target face (child "bridle" of a target prefab): its distance, the shooters whose arrows it
/// scores, and the ring score of a hit. The ring value of a point r metres from the centre is
/// 11 - r / GameConfig.radiusPerRing (0 outside ring 1): the score is that value floored, at most
/// 10, and the real score is 11 (bull's-eye) from GameConfig.minBullEye up.
/// </summary>
public class BridleManager : MonoBehaviour
{
    // Geometry: the face lies in the XY plane through transform.position (its centre); the parent frame is placed so the face stands at world z = distBridle (the shooter stands at z = 0).
    public GameObject movement;
    public float distBridle;
    public int hitCount;
    public bool isLifeOver;
    public List<int> shooters = new List<int>();
    private GameControl gameControl;

    void Awake()
    {
        // The object carrying the TargetMovement: this one if it has it, else the frame above it.
        if (movement == null)
        {
            movement = GetComponent<TargetMovement>() != null || transform.parent == null ? gameObject : transform.parent.gameObject;
        }
    }

    public void InitBridleDist(int index)
    {
        GameLevData data = GameDataManager.GetGameLevData();
        SetDistance(data.distBridle + data.bridleDistAdd * index);
    }

    // The tutorial always shoots at 10 m (GameControl.ResetCurBridleCourse sizes the arrow for it).
    public void InitBridleDistCourse()
    {
        SetDistance(10f);
    }

    public void ResetClassicBridleDist(int index)
    {
        SetDistance(ClassicDataManager.GetCurRoundClassicData().distBridle);
    }

    public void ResetRushBridleDist()
    {
        SetDistance(RushDataManager.GetCurRushData().distBridle);
    }

    private void SetDistance(float dist)
    {
        distBridle = dist;
        Transform frame = transform.parent != null ? transform.parent : transform;
        frame.position += new Vector3(0, 0, dist - transform.position.z);
    }

    public void AddShooter(int shooterIndex)
    {
        if (!shooters.Contains(shooterIndex))
        {
            shooters.Add(shooterIndex);
        }
    }

    public Vector3 GetBridleCenterPos()
    {
        return transform.position;
    }

    // Ring value (0..11) of a point predictionMag metres from the centre in the face plane.
    public float CalPrecisionScore(float predictionMag)
    {
        float precision = 11f - predictionMag / GameConfig.radiusPerRing;
        return precision > 0 ? precision : 0;
    }

    // An arrow struck the face (physics, or TargetFrameCollider handing over a frame contact).
    public void OnCollisionEnter(Collision e)
    {
        GameObject arrow = e.gameObject;
        if (isLifeOver || arrow.tag.CompareTo("Arrow") != 0)
        {
            return;
        }
        ArrowObj arrowObj = arrow.GetComponent<ArrowObj>();
        Rigidbody body = arrow.GetComponent<Rigidbody>();
        // A stuck arrow no longer collides; arrows of shooters bound to another target pass.
        if (!body.detectCollisions || (shooters.Count > 0 && !shooters.Contains(arrowObj.shooterIdx)))
        {
            return;
        }
        GameControl control = GetGameControl();
        bool isSelf = control.IsSelf(arrowObj.shooterIdx);
        float dist = GetDistToCenter(e.contacts.Length > 0 ? e.contacts[0].point : arrow.transform.position);
        // A contact outside the rings (the frame) of a shot judged as a hit scores where the shot was aimed.
        if (CalPrecisionScore(dist) < 1 && isSelf && control.IsHitBridle())
        {
            dist = GetDistToCenter(control.arrowHitTargetPositon);
        }
        float precision = CalPrecisionScore(dist);
        int score = Mathf.Min(10, Mathf.FloorToInt(precision));
        int realScore = precision >= GameConfig.minBullEye ? 11 : score;

        // The arrow sticks and moves with the target.
        arrow.transform.SetParent(transform);
        body.Sleep();
        body.detectCollisions = false;
        MusicManager.PlaySound("sound/ArrowImpactTarget");

        control.HideArrowEffect(isSelf, arrow);
        if (isSelf)
        {
            control.isEnterBridle = true;
            control.isHitBridle = true;
            control.SelfHitBridlePorc(score, realScore, dist, precision);
        }
        else
        {
            control.OtherHitBridlePorc(score, realScore, dist, precision);
        }
    }

    private float GetDistToCenter(Vector3 point)
    {
        Vector3 sub = point - GetBridleCenterPos();
        sub.z = 0;
        return sub.magnitude;
    }

    private GameControl GetGameControl()
    {
        if (gameControl == null)
        {
            gameControl = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>().gameController.GetComponent<GameControl>();
        }
        return gameControl;
    }
}
