using UnityEngine;

/// <summary>
/// Jitters a transform around its rest position until the shake time runs out, then puts it back.
/// </summary>
public class GameObjShake : MonoBehaviour 
{
	public Transform camTransform;
	public float shake = 0f;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	public float frame = 1.0f;

	Vector3 originalPos;

	void Awake()
	{
		if (camTransform == null) 
		{
			camTransform = (GetComponent(typeof(Transform)) as Transform);
		}
	}

	void OnEnable()
	{
		// The rest position is captured again on each enable and on each BeginShake that starts
		// from rest; a shake started while one is running keeps the first rest.
		originalPos = camTransform.localPosition;
	}
	/// <summary>
	/// 设置摇晃持续时间
	/// </summary>
	/// <param name="duration">持续时间</param>
	public void BeginShake(float duration)
	{
		if (shake <= 0)
			originalPos = camTransform.localPosition;
		shake = duration;
	}

	void Update()
	{
		if (shake > 0)
		{
			// Each axis offset falls in -shakeAmount to shakeAmount around the rest, scaled by frame.
			Vector3 offset = new Vector3((Random.value * 2 - 1) * shakeAmount, (Random.value * 2 - 1) * shakeAmount, 0)*frame;
			camTransform.localPosition = originalPos + offset;

			// decreaseFactor 2 makes a 1-second shake last half a second.
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
