using UnityEngine;

/// <summary>
/// The matching spinner: turns around its z axis while rolling.
/// </summary>
public class CircularRolling : MonoBehaviour
{
	// Degrees per second (negative: clockwise).
	public float speed = -360f;
	bool isRolling;

	public void StartRolling()
	{
		isRolling = true;
	}

	public void StopRolling()
	{
		isRolling = false;
	}

	void Update()
	{
		if (isRolling)
		{
			transform.Rotate(0f, 0f, speed * Time.deltaTime);
		}
	}
}
