/*
 * Turns the player's aiming input into shooter rotation during the aiming state. Start picks a
 * smoothing curve from the bow's stability; on each FixedUpdate, only while GameControl reports
 * aiming, the MoveX and MoveY axes are reshaped by that curve, trimmed at the configured rotation
 * limits, and added to the shooter's Euler angles. In joint view the shoot camera then follows the
 * bow once it leaves a static band.
 */
using UnityEngine;
using GameInput;

public class ShooterMoveControl : MonoBehaviour {

    private Camera shootCamera;
    private Vector3 movement;
    private GameControl gameControl;

    public AnimationCurve[] curveAimSmooth = new AnimationCurve[6];
    public int speedType;
    public float stability = 2.5f;


    private void Start() {
        gameControl = GetComponent<GameControl>();
        shootCamera = gameControl.cameraManager.shootCamera;
        EquipData data = EquipDataManager.GetCurEquipData(EquipType.bow);
        // Stability 1 maps to curve 0, values below 1 clamp to 0, and fractions truncate, so 3.7
        // gives index 2. From index 4 on, the on-screen joystick round is set to 0.7.
        speedType = (int)(EquipDataManager.GetEquipPropData(data, PropType.stability) - 1);
        speedType = speedType >= 0 ? speedType : 0;
        if (speedType >= 4) {
            gameControl.GetGameUi().virualJoy.SetJoyRound(0.7f);
        }
    }

    private void FixedUpdate() {
        MoveUpdate();
    }

    public void MoveUpdate() {
        if (!CheckNeedMove())
            return;

        MoveToAim();
    }
	
    //检查玩家射手是否需要机动
    private bool CheckNeedMove() {

        if (gameControl) {
            var status = gameControl.getShootStatus();
            if (status != ShootStatus.aiming)
                return false;
        } else {
            Debug.LogError("Script ShootManager is lost, please check it!!!");
            return false;
        }
        return true;
    }

    protected void MoveToAim() {
        float h = GameInputManager.GetAxis("MoveX");
        float v = GameInputManager.GetAxis("MoveY");

        Vector2 displacement = CalDisplacementsAfterSmoothAdjust(h, v);

        if (displacement.x != 0 || displacement.y != 0) {
            Move(displacement.x, displacement.y);
        }
    }

    /// <summary>
    /// Keeps the input direction and replaces its length by the curve value: input (0.6, 0.8) has
    /// length 1, so if the curve gives 0.5 the result is (0.3, 0.4).
    /// </summary>
    Vector2 CalDisplacementsAfterSmoothAdjust(float x, float y) {
        var joyOffset = new Vector2(x, y);
        var length = curveAimSmooth[speedType].Evaluate(joyOffset.magnitude);
        return joyOffset.normalized * length;
    }

    private void Move(float h, float v) {
        MoveBorderLimit(ref h, ref v);
        MoveShooter(h, v);

        //鼠标上下移动时，只允许瞄准镜在原地瞄准
        if (GameConfig.aimViewMode == ViewMode.jointView) {
            CameraMoveFollowBow();
        }
    }

    private void MoveShooter(float h, float v) {
        // Vertical input is negated onto pitch (x) and horizontal input goes to yaw (y).
        movement.Set(-v, h, 0);
        Vector3 needAngles = gameControl.shooterManager.transform.eulerAngles;
        needAngles += movement;
        gameControl.shooterManager.transform.eulerAngles = needAngles;
    }
    /// <summary>
    /// Euler angles run 0 to 360, so 180 and above means turned left or up. At a limit only the
    /// component pushing further out is zeroed, and moving back stays allowed. The check runs
    /// before the move, so one step can pass a limit by up to one displacement.
    /// </summary>
    private void MoveBorderLimit(ref float h, ref float v) {
        if (gameControl.shooterManager.transform.eulerAngles.y >= 180) {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftRotation) {
                if (h < 0) {
                    h = 0;
                }
            }
        } else {
            if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimRotation) {
                if (h > 0) {
                    h = 0;
                }
            }
        }

        if (gameControl.shooterManager.transform.eulerAngles.x >= 180) {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimRotation) {
                if (v > 0) {
                    v = 0;
                }
            }
        } else {
            if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimRotation) {
                if (v < 0) {
                    v = 0;
                }
            }
        }
    }
    /// <summary>
    /// On each axis the camera stays at 0 while the shooter is inside the static band; beyond it,
    /// the camera follows the shooter offset by GameConfig.maxDownAimStaticRotation on both axes.
    /// Example: yaw 20 with a right limit of 15 and that offset 15 gives camera yaw 5. Roll copies
    /// the shooter.
    /// </summary>
    private void CameraMoveFollowBow() {
        Vector3 needAngles = new Vector3(0, 0, 0);
        if (gameControl.shooterManager.transform.eulerAngles.y >= 180) {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftStaticRotation) {
                needAngles.y = gameControl.shooterManager.transform.eulerAngles.y + GameConfig.maxDownAimStaticRotation;
            } else {
                needAngles.y = 0;
            }
        } else {
            if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimStaticRotation) {
                needAngles.y = gameControl.shooterManager.transform.eulerAngles.y - GameConfig.maxDownAimStaticRotation;
            } else {
                needAngles.y = 0;
            }
        }

        if (gameControl.shooterManager.transform.eulerAngles.x >= 180) {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimStaticRotation) {
                needAngles.x = gameControl.shooterManager.transform.eulerAngles.x + GameConfig.maxDownAimStaticRotation;
            } else {
                needAngles.x = 0;
            }
        } else {
            if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimStaticRotation) {
                needAngles.x = gameControl.shooterManager.transform.eulerAngles.x - GameConfig.maxDownAimStaticRotation;
            } else {
                needAngles.x = 0;
            }
        }

        needAngles.z = gameControl.shooterManager.transform.eulerAngles.z;
        shootCamera.transform.eulerAngles = needAngles;
    }
}
