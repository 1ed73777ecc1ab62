/*
 * Handles arrows striking a target frame: if GameControl reports a bridle hit, the collision goes
 * on to the bridle manager; otherwise the arrow sticks in the frame and the hit is scored and
 * reported.
 */
using UnityEngine;

public class TargetFrameCollider : MonoBehaviour {

    //游戏控制
    public GameControl gameControl;

    public BridleManager bridleManager; 

    GameSenceInitor senceInitor;

    void Start() {
        //获取控制脚本
        senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();

        gameControl = senceInitor.gameController.GetComponent<GameControl>(); ;
    }

    void OnCollisionEnter(Collision e) {

        if (e.gameObject.tag.CompareTo("Arrow") == 0) {
            Debug.Log("Arrow hit some target frame!");

            var isSelf = gameControl.IsSelf(e.gameObject.GetComponent<ArrowObj>().shooterIdx);
            if (gameControl.IsHitBridle()) {
                bridleManager.OnCollisionEnter(e);
            } else {
                HitOtherBeforeOutTargets(e.gameObject, isSelf);
            }
        }
    }
    
    /// <summary>
    /// Parents the arrow to the frame, then sleeps its body and turns off its collisions so it
    /// stays put and cannot hit again; for the player's shot, -1 is passed to showPoint.
    /// </summary>
    private void HitOtherBeforeOutTargets(GameObject arrow, bool isSelf) {
        HitBridleFrameSound();

        arrow.GetComponent<ArrowObj>().BeginShake();
        
        arrow.gameObject.transform.SetParent(transform);

        var rigidbody = arrow.gameObject.GetComponent<Rigidbody>();
        rigidbody.Sleep();
        rigidbody.detectCollisions = false;

        if (isSelf) {
            gameControl.SelfHitCollision();
            gameControl.GetGameUi().showPoint(-1);
        } else {
            gameControl.OtherHitCollision();
        }

        gameControl.HideArrowEffect(isSelf, arrow);
        gameControl.isEnterBridle = false;
        gameControl.cameraManager.NoticeArrowOver();
    }

    private void HitBridleFrameSound() {
        MusicManager.PlaySound("sound/ArrowImpactTarget");
    }
}
