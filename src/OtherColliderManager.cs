/*
 * Handles arrows that hit scenery other than the target. The arrow is stuck in place and, if it
 * was still in flight outside the target, the hit is scored as a miss and the round goes back to
 * the camera.
 */
using UnityEngine;

public class OtherColliderManager : MonoBehaviour
{
	public GameControl gameControl;
	/// <summary>
	/// These fields are static, so every instance shares the values set by whichever Start ran
	/// last. ResetBridleManager needs senceInitor to have been set by a Start first.
	/// </summary>
	static BridleManager bridleManager;
	static GameSenceInitor senceInitor;

	// Use this for initialization
	void Start ()
	{
		senceInitor = GameObject.Find ("SenceInit").GetComponent<GameSenceInitor> ();
		gameControl = senceInitor.gameController.GetComponent<GameControl> ();
		ResetBridleManager ();
	}

	public static void ResetBridleManager ()
	{
		bridleManager = senceInitor.GetCurBridle ().transform.GetComponent<BridleManager> ();
	}

	void OnCollisionEnter (Collision e)
	{
		//击中箭的标示 避免穿透箭头的碰撞体的后面的碰撞体造成的问题
		if (gameControl.isEnterBridle)
			return;

		if (e.gameObject.tag.CompareTo ("Arrow") == 0) {
			Debug.Log ("Arrow hit some other Things!");
			//绑定父节点的位置  以免父节点运动引起的误判  这里主要是防止靶子
			e.gameObject.transform.SetParent (transform);
			Rigidbody body = e.gameObject.GetComponent<Rigidbody> ();
			// Sleeping the body and disabling its collisions keep the arrow still and stop any
			// further contacts.
			body.Sleep ();
			body.detectCollisions = false;
			bool isSelf = gameControl.IsSelf (e.gameObject.GetComponent<ArrowObj> ().shooterIdx);
			if (gameControl.IsShootingAndOutTarget(true))
				HitOtherBeforeOutTargets (e.gameObject, isSelf);
		}
	}

	/// <summary>
	/// Hits the other before out targets.
	/// </summary>
	void HitOtherBeforeOutTargets (GameObject arrow, bool isSelf)
	{
		if (isSelf) {
			gameControl.SelfHitCollision ();
			gameControl.GetGameUi ().showPoint (-1);
		} else {
			gameControl.OtherHitCollision ();
		}
		gameControl.HideArrowEffect (isSelf, arrow);
		gameControl.isEnterBridle = false;
		gameControl.cameraManager.NoticeArrowOver ();
	}
}
