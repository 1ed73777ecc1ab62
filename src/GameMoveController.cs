/*
 * Rotates the shooter from virtual joystick input while the player is aiming, and in the joint
 * view also turns the shooting camera. Each frame, Update reads the joystick and zeroes any input
 * that would push past the configured yaw and pitch limits. It then adds the input, scaled by
 * frame time, to the shooter's Euler angles and derives the camera angles from the new shooter
 * angles. GameControl supplies the shoot state, the shooter and the camera, so it must sit on the
 * same object.
 */
using UnityEngine;
using DG.Tweening;
using GameInput;


/// <summary>
/// 游戏移动控制器
/// </summary>
public class GameMoveController : MonoBehaviour
{
    private Camera shootCamera;

    /// <summary>
    /// Reused each frame to hold the rotation step, in degrees, for x and y.
    /// </summary>
    private Vector3 movement;                   // The vector to store the direction of the player's movement.

    private GameControl gameControl;
    public InertiaVirtualJoy virtualJoy;

    void Start()
    {
        // Start caches the camera once, so GameControl and its cameraManager must already exist at
        // that point.
        gameControl = GetComponent<GameControl>();
        shootCamera = gameControl.cameraManager.shootCamera;

    }

    void Update()
    {
        UpdateProc();
    }

    private void UpdateProc()
    {
        if (gameControl)
        {
            ShootStatus shootStatus = gameControl.getShootStatus();
            // Input is ignored in any state other than aiming.
            if (shootStatus != ShootStatus.aiming)
                return;
        }
        else
        {
            Debug.LogError("Script ShootManager is lost, please check it!!!");
            return;
        }
        virtualJoy.UpdateInput();


        float h = virtualJoy.GetMoveSpeed().x;
        float v = virtualJoy.GetMoveSpeed().y;

       
        Debug.Log("movmouse0: v=" + v + ",h=" + h);

        // Move runs only on nonzero input, so an idle joystick leaves both the shooter and the
        // camera untouched.
        if (h != 0 || v != 0)
        {
            Move(h, v);
        }
    }



    void Move(float h, float v)
    {
        // Unity reports Euler angles in 0–360, so a yaw of 180 or more counts as a turn to the
        // left. At or past the left limit, leftward input (h below 0) is zeroed while rightward
        // input still works. The check uses the angle from before this frame's step.
        if (gameControl.shooterManager.transform.eulerAngles.y >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftRotation)
            {
                if (h < 0)
                    h = 0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimRotation)
            {
                if (h > 0)
                    h = 0;
            }
        }        



        // Pitch is split the same way. At 180 or more the bow is tilted up, and upward input (v
        // above 0) is zeroed at the limit; below 180 it is tilted down, and downward input is
        // zeroed.
        if (gameControl.shooterManager.transform.eulerAngles.x >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimRotation)
            {
                if (v > 0)
                    v = 0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimRotation)
            {
                if (v < 0)
                    v = 0;
            }
        }


        // v goes on x with its sign flipped, so positive v lowers the x angle, which in Unity
        // tilts upward; h turns around y.
        movement.Set(-v, h, 0f);

        // Make the movement vector proportional to the elapsed time.(使移动向量与帧间隔时间成正比。)
        movement = movement * Time.deltaTime;
        // Rotate the shooter by the movement.
        Vector3 tempAngle = gameControl.shooterManager.transform.eulerAngles;

        tempAngle = tempAngle + movement;
        gameControl.shooterManager.transform.eulerAngles = tempAngle;

        //目的：调整摄像机偏转角度
        {
            // The camera follows the bow only in the joint view, and only past the static limits,
            // shifted by that margin. Inside the limits its angle is zero.
            if (GameConfig.aimViewMode != ViewMode.jointView)
                return;
            Vector3 cameraFinal = new Vector3(0, 0, 0);
            if (gameControl.shooterManager.transform.eulerAngles.y >= 180)
            {
                

                if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftStaticRotation)
                {
                    cameraFinal.y = gameControl.shooterManager.transform.eulerAngles.y+GameConfig.maxDownAimStaticRotation;
                }
                else
                {
                    cameraFinal.y = 0;
                }
            }
            else
            {
                if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimStaticRotation)
                {
                    cameraFinal.y = gameControl.shooterManager.transform.eulerAngles.y-GameConfig.maxDownAimStaticRotation;
                }
                else
                {
                    cameraFinal.y = 0;
                }
            }



            if (gameControl.shooterManager.transform.eulerAngles.x >= 180)
            {
                if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimStaticRotation)
                {
                    cameraFinal.x = gameControl.shooterManager.transform.eulerAngles.x + GameConfig.maxDownAimStaticRotation;
                }
                else
                {
                    cameraFinal.x = 0;
                }
            }
            else
            {
                if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimStaticRotation)
                {
                    cameraFinal.x = gameControl.shooterManager.transform.eulerAngles.x - GameConfig.maxDownAimStaticRotation;
                }
                else
                {
                    cameraFinal.x = 0;
                }
            }
            // Roll is copied from the shooter unchanged.
            cameraFinal.z = gameControl.shooterManager.transform.eulerAngles.z;
            shootCamera.transform.eulerAngles = cameraFinal;
        }
    }

    
}
