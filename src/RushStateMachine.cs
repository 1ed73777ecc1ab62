/*
 * Maps each ShootStatus to a GameStateFunction object and, when RushControl calls StateUpdate each
 * frame, runs the one that matches the current status. The table is built in Start, so StateUpdate
 * must not run before it, and gameControl must be set first.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 可以同时射击的状态有:shooting, 射出去的箭可能暂停在外面没有撞击靶子或脱靶，错后到达靶子，
/// </summary>
public class RushStateMachine : MonoBehaviour {

    /// <summary>
    /// One handler per status; each handler receives the RushControl to act on.
    /// </summary>
    protected Dictionary<ShootStatus, GameStateFunction> stateFunctions;
    public RushControl gameControl;

    void Start()
    {
        InitStateFunctions();
    }

    /// <summary>
    /// 观局入口状态机初始化
    /// </summary>
    protected void InitStateFunctions()
    {
        stateFunctions = new Dictionary<ShootStatus, GameStateFunction>();
        stateFunctions.Add(ShootStatus.idle, new IdleFuc());
        stateFunctions.Add(ShootStatus.nextDrawPrepare, new DrawPrepareFunc());
        stateFunctions.Add(ShootStatus.drawArrow, new DrawArrowFunc());
        stateFunctions.Add(ShootStatus.aiming, new AimFunc());
        stateFunctions.Add(ShootStatus.shootForecast, new ShootForecastFunc());
        stateFunctions.Add(ShootStatus.shooting, new ShootingFunc());
        stateFunctions.Add(ShootStatus.moveToBridleCenter, new MoveToCenterFunc());
        stateFunctions.Add(ShootStatus.showResult, new ShowResultFunc());
        stateFunctions.Add(ShootStatus.nextRound, new NextRoundFunc());
        stateFunctions.Add(ShootStatus.finish, new FinishGameFunc());
        //以下函数不需要执行操作
        stateFunctions.Add(ShootStatus.readyForGame, new DoNothingFunc());
        // These statuses are entered only to wait for an Invoke delay or the end of the match, so
        // they have handlers that do nothing.
        stateFunctions.Add(ShootStatus.gameOver, new DoNothingFunc());
        stateFunctions.Add(ShootStatus.waitForOver, new DoNothingFunc());
    }




    public void StateUpdate()
    {
        // A status missing from the table is logged as an error and nothing runs for that frame.
        if (stateFunctions.ContainsKey(gameControl.getShootStatus()))
        {
            stateFunctions[gameControl.getShootStatus()].Execute(gameControl);
        }
        else
        {
            Debug.LogError("not exit state:" + gameControl.getShootStatus());
        }
    }
}
