/*
 * Builds and animates one archer's bow, arrow, right arm and hand covers, and drives the bow draw
 * that moves the game into aiming. Init runs first: it reads draw settings, picks the player's own
 * or random AI equipment, instantiates bow and arrow as children and records their rest poses.
 * Both draw methods rebuild the pose from those rest values on each call, with curDrawtime as
 * shared progress, and report to GameControl at a full draw.
 */
using System.Collections;
using UnityEngine;

public class ShooterManager : MonoBehaviour {
    /// <summary>
    /// Draw progress in seconds, shared by both draw methods and reset to zero at a full draw.
    /// </summary>
    private float curDrawtime;

    //是否有新拿出来的箭
    public bool isArrowNew;
    //是否正在拉弓
    public bool isDrawing;

    //拉弓的位置
    public float drawDistance = 0.5f;

    // 引擎弓的偏移
    private Vector3 bowOffset;

    //产生物体的实体
    private GameObject arrowModel;
    private GameObject bowModel;

    public EquipData arrowData;
    public EquipData bowData;

    //箭矢的初始位置和旋转
    private Vector3 initArrowPos;
    private Vector3 initArrowEuler;
    // 弓弦的初始位置
    private GameObject bowString;
    /// <summary>
    /// Rest bowstring position, read once the bow exists; ResetBowString returns the string here.
    /// </summary>
    private Vector3 initBowstringPos;

    public GameObject rightArm;
    public GameObject rightElbow;
    /// <summary>
    /// Captured right after the arm is moved to bowData.armOffset, so draw offsets are measured
    /// from the bow's arm placement.
    /// </summary>
    private Vector3 initRightArmPos;
    public Vector3 inityRightElbowArmEuler;

    public GameControl gameControl;
    public bool isSelf=true; // 主人公
    private GameUiBaseManager gameUiManager;

    public GameObject arrow;
    public GameObject bow;
    public GameObject sight;
    
    public Vector3 initRotation;

    /// <summary>
    /// Seconds for a full draw; ReadConfData replaces this default.
    /// </summary>
    private float timeDrawArrow = 0.5f;

    // Use this for initialization
    public void Init(int playerIndex = 0, bool isSelfOrOther = true) {
        ReadConfData();

        gameControl = transform.parent.GetComponent<GameControl>();
        // Set before InitEquips, which uses it to choose player or AI equipment.
        isSelf = isSelfOrOther;

        gameUiManager = gameControl.GetGameUi();

        InitEquips(playerIndex);

        // This must follow InitEquips, since shooter 0's aim offset is built from the bow and
        // sight created there; other shooters get a fixed offset.
        var offsetObj = transform.Find("AimOffsetObj").gameObject;
        // 计算相机相比弓的偏移量
        if (playerIndex == 0) {
            // 计算瞄准视角偏移
            offsetObj.transform.localPosition = bow.transform.localPosition+ sight.transform.localPosition + GameConfig.distBtwSghtAndCame;
        } else {
            offsetObj.transform.localPosition = GameConfig.ClassicViewOtherOffset;
        }
    }

    private void ReadConfData() {
        drawDistance = GameConfig.drawDistance;

        // Proficiency shortens the draw: a configured 0.5 s with proficiency 0.2 gives 0.5 × 0.8 =
        // 0.4 s.
        var gear = EquipDataManager.GetCurEquipData(EquipType.gear);
        var proficiency = EquipDataManager.GetEquipPropData(gear, PropType.drawProficiency);
        timeDrawArrow = GameConfig.timeDrawArrow * (1 - proficiency);
    }

    /// <summary>
    /// Each model is loaded before it is instantiated, sight and bowstring are found only after the
    /// bow exists, and rest poses are captured only after the arm is placed.
    /// </summary>
    private void InitEquips(int shooterIdx) {
        bowOffset = GameConfig.bowOffset;
        if (isSelf) {
            bowData = EquipDataManager.GetCurEquipData(EquipType.bow);
            arrowData = EquipDataManager.GetCurEquipData(EquipType.arrow);
        } else {
            bowData = GeneralAiEquipData(EquipType.bow);
            arrowData = GeneralAiEquipData(EquipType.arrow);
        }
        bowModel = ResourceManager.LoadEquipPrep(bowData.fileName[0]);
        initArrowPos = bowData.arrowOffset+ bowOffset;
        initArrowEuler = new Vector3(0f,0f,0f);

        CreateNewBow();

        sight = bow.transform.Find("sight").gameObject;

        bowString = bow.transform.Find("bowstring").gameObject;
        initBowstringPos = bowString.transform.localPosition;

        ///右手臂位置
        rightArm.transform.localPosition = bowData.armOffset;
        initRightArmPos = rightArm.transform.localPosition;

        inityRightElbowArmEuler = rightElbow.transform.localEulerAngles;

        arrowModel = ResourceManager.LoadEquipPrep(arrowData.fileName[0]);
        CreateNewArrow(shooterIdx);

        curDrawtime = 0;
        isDrawing = false;

        ChangeGlave(shooterIdx);
        ResetShootRotation();
    }

    /// <summary>
    /// Random equipment for an AI opponent, limited to the front of the list when its AI level is
    /// low against the level's match data. On levels up to 2, an AI level within the top three
    /// match entries draws from the whole list, within the top six from the first half, else from
    /// the first third; later levels split whole list versus first half. Example: 9 items and a low
    /// AI on level 1 give Random.Range(0, 3), index 0 to 2.
    /// </summary>
    private EquipData GeneralAiEquipData(EquipType type) {
        var count = EquipDataManager.GetEquipsByGrpType(type).Count;
        int randomIndex = Random.Range(0, count);
        ClassicDentargMatch match = ClassicDentargMatch.GetInstance();

        int oneStars = 2;
        int threeStarLev = match.GetAiMatchData(ClassicDataManager.curLevel).matchData.Count - 3;
        int sixStarLev = match.GetAiMatchData(ClassicDataManager.curLevel).matchData.Count - 6;
        if (ClassicDataManager.curLevel <= oneStars) {
            if (match.GetAiLev() >= threeStarLev) {
                randomIndex = Random.Range(0, count);
            } else if (match.GetAiLev() >= sixStarLev) {
                randomIndex = Random.Range(0, count / 2);
            } else {
                randomIndex = Random.Range(0, count / 3);
            }
        }else {
            if (match.GetAiLev() >= sixStarLev) {
                randomIndex =  Random.Range(0, count);
            } else {
                randomIndex =  Random.Range(0, count / 2);
            }
        }

        var randomId = EquipDataManager.GetEquipsByGrpType(type)[randomIndex];
        return EquipDataManager.GetEquipData(randomId);
    }

    /// <summary>
    /// The new bow replaces the bow field, which the sight and bowstring lookups read.
    /// </summary>
    public void CreateNewBow() {
        bow = Instantiate(bowModel);
        bow.transform.SetParent(transform, false);
        bow.transform.localPosition = bowOffset;
        bow.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
    }

    /// <summary>
    /// Spawns an arrow at rest with head and tail effects off, tags it with the shooter index for
    /// hit attribution, and marks it new so DrawArrow will act. Each call adds a followObj child at
    /// the configured start-shot camera offset.
    /// </summary>
    public void CreateNewArrow(int shooterIdx = 0) {
        arrow = Instantiate(arrowModel);
        arrow.transform.SetParent(transform, false);
        arrow.transform.localPosition = initArrowPos;
        arrow.transform.localRotation= Quaternion.Euler(0,0,0);

        var erraweffect=arrow.transform.Find("erraweffect");
        if (erraweffect!=null) {
            erraweffect.gameObject.SetActive(false);
        }
       

        var taileffect = arrow.transform.Find("taileffect");
        if (taileffect!=null) {
            taileffect.gameObject.SetActive(false);
        }

        isArrowNew = true;
        arrow.transform.GetComponent<ArrowObj>().SetShooter(shooterIdx);
        
        var followObj = new GameObject("followObj");
        followObj.transform.SetParent(arrow.transform);
        followObj.transform.localPosition=GameConfig.offsetCameraForStartShoot;
    }

    public void ResetShootRotation() {
        // A point in a radius-2 disk gives pitch in [-2, 2] and yaw in [-3, -1]: (0.5, -1.2) sets
        // rotation (0.5, -2.2, 0).
        var direct2d = Random.insideUnitCircle *2;
        initRotation.x = direct2d.x;
        initRotation.y = -1 - Mathf.Abs(direct2d.y);
        transform.rotation = Quaternion.Euler(initRotation);
    }

    private EquipData GetGearData(bool isSelf, EquipType equipType) {
        EquipData equipData;
        if (isSelf) {
            equipData = EquipDataManager.GetCurEquipData(equipType);
        } else {
            var count = EquipDataManager.GetEquipsByGrpType(equipType).Count;
            int randomIndex = Random.Range(0, count);
            var randomId = EquipDataManager.GetEquipsByGrpType(equipType)[randomIndex];
            equipData = EquipDataManager.GetEquipData(randomId);
        }
        return equipData;
    }

    //更换弓箭
    public void ChangeGlave(int shooterIdx = 0) {
        // In classic solo and rush the stored self value is compared with shooterIdx + 1, so index
        // 0 matches self value 1 and gets the player's gear; others get random gear. Other modes
        // always use the player's gear.
        EquipData gearData;
        if (GameDataManager.gameMode == GameMode.classicsolo) {
            var selfidx = ClassicDataManager.GetCurClassicData().self;
            gearData = GetGearData(selfidx == shooterIdx + 1,EquipType.gear);            
        } else if (GameDataManager.gameMode == GameMode.rush) {
            var selfidx = RushDataManager.GetCurRushData().self;
            gearData = GetGearData(selfidx == shooterIdx + 1, EquipType.gear);           
        } else {
            gearData = EquipDataManager.GetCurEquipData(EquipType.gear);
        }

        // Entry i drives hand mesh Glaves(i+1): an empty name hides it, any other loads that
        // material from Resources. Example: ["a", ""] shows Glaves1 with material a and hides
        // Glaves2.
        for (int i = 0; i < gearData.fileName.Count; i++) {
            var objName = "Glaves" + (i + 1);
            var objGlaves = transform.Find("wolfarms_skin_new").Find(objName).gameObject;
            if (gearData.fileName[i] == string.Empty) {
                objGlaves.SetActive(false);
            } else {
                objGlaves.SetActive(true);

                var rendererhand=objGlaves.GetComponent<SkinnedMeshRenderer>();
                string str_path = "prefeb/game/character/Materials/";
                str_path += gearData.fileName[i];
                rendererhand.material = Resources.Load(str_path, typeof(Material)) as Material;

            }
        }
    }
   
    
    /// <summary>
    /// Each call moves the draw one Time.deltaTime forward or back and writes the pose, built from
    /// the rest pose plus offsets scaled by dist, the fraction of a full draw, so nothing
    /// accumulates. The mouse button or a touch in the Moved phase draws; anything else, a still
    /// finger included, relaxes.
    /// </summary>
    public void DrawArrow() {
        if (!isArrowNew)
            return;

        var curArrowPos = initArrowPos;
        var curArrowEuler = initArrowEuler;
        var curBowstringPos = initBowstringPos;
        var curRightArmPos = initRightArmPos;
        var curRightElbowArmEuler = inityRightElbowArmEuler;
        var maxRightArmPosOffset = 9f;

        if (Input.GetMouseButton(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)) {
            if (!isDrawing) {
                isDrawing = true;
                MusicManager.PlaySound("sound/BowDraw");
            }
            curDrawtime += Time.deltaTime;
            var maxDrawTime = curDrawtime > timeDrawArrow ? timeDrawArrow : timeDrawArrow;
            // Example: timeDrawArrow 0.4 and curDrawtime 0.2 give dist 0.5; with drawDistance 0.5
            // the arrow, string and arm move back 0.25 and the elbow bends 4.5 degrees.
            var dist = curDrawtime / maxDrawTime;
            curArrowPos.z = initArrowPos.z - drawDistance * dist;
            curArrowEuler.z = initArrowEuler.z + maxRightArmPosOffset * dist;
            //弓弦向后拉
            curBowstringPos.z = initBowstringPos.z - drawDistance * dist;
            //右手向后拉
            curRightArmPos.z = initRightArmPos.z - drawDistance * dist;

            // 右肘 x 增加(弯曲小臂)
            curRightElbowArmEuler.x = inityRightElbowArmEuler.x + maxRightArmPosOffset * dist;

            // The pose for this call is already set at dist 1 or more; then progress resets,
            // GameControl switches to aiming, and train and mission modes hide the pause button.
            if (curDrawtime >= timeDrawArrow) {
                curDrawtime = 0;
                if (isDrawing) {
                    isDrawing = false;
                }
                // 只用在主角身上有关系
                gameControl.setShootStatus(ShootStatus.aiming);

                if (GameDataManager.gameMode == GameMode.train || GameDataManager.gameMode == GameMode.mission) {
                    gameUiManager.btnPauseGame.gameObject.SetActive(false);
                }
            }
        } else {
            if (isDrawing) {
                isDrawing = false;
                MusicManager.StopSound();
            }
            // Releasing unwinds at twice the draw rate, e.g. 0.2 s drops to 0.16 with deltaTime
            // 0.02, and stops at zero so the pose never passes rest.
            curDrawtime -= 2 * Time.deltaTime;
            if (curDrawtime < 0f) {
                curDrawtime = 0f;
            }
            var dist = curDrawtime / timeDrawArrow;
            curArrowPos.z = initArrowPos.z - drawDistance * dist;
            curArrowEuler.z = initArrowEuler.z + maxRightArmPosOffset * dist;
            //弓弦向后拉
            curBowstringPos.z = initBowstringPos.z - drawDistance * dist;
            //右手向后拉
            curRightArmPos.z = initRightArmPos.z - drawDistance * dist;

            // 右肘 x 增加(弯曲小臂)
            curRightElbowArmEuler.x = inityRightElbowArmEuler.x + maxRightArmPosOffset * dist;

            if (curArrowPos.z > initArrowPos.z) {
                curArrowPos.z = initArrowPos.z;
            }
        }
        arrow.transform.localPosition = curArrowPos;
        arrow.transform.localRotation = Quaternion.Euler(curArrowEuler);

        bowString.transform.localPosition = curBowstringPos;

        rightArm.transform.localPosition = curRightArmPos;
        rightElbow.transform.localRotation = Quaternion.Euler(curRightElbowArmEuler);
    }

    public GameObject GetCurArrow() {
        return arrow;
    }

    /// <summary>
    /// Aims near the bridle center with a random offset of length 0.75 plus up to 0.5. Example:
    /// (0.3, 0.4) normalises and scales by 0.75 to (0.45, 0.6), plus itself gives (0.75, 1.0), so
    /// the point moves 0.75 in x and 0.5 in y; y uses half its absolute value and never lowers the
    /// point.
    /// </summary>
    public void ResetMoveShootRotation() {
        var direct2d = Random.insideUnitCircle / 2;
        var direct3d = new Vector3(direct2d.x, direct2d.y);
        direct3d = direct3d.normalized * 0.75f;
        direct3d.x += direct2d.x;
        direct3d.y += direct2d.y;

        var curCenterPos = gameControl.bridleManager.GetBridleCenterPos();
        curCenterPos.x += direct3d.x;
        curCenterPos.y += Mathf.Abs(direct3d.y) * 0.5f;
        gameControl.LookatPoint(gameObject, curCenterPos, 2000f);
    }

    //收着弓弦
    public void ResetBowString() {
        //弓弦
        bowString.transform.localPosition = initBowstringPos;
    }

    /// <summary>
    /// The bowstring is not touched here; ResetBowString returns it.
    /// </summary>
    public void NewRoundPrepare(int shooterIdx = 0) {
        CreateNewArrow(shooterIdx);
        rightArm.transform.localPosition = initRightArmPos;
    }

    /// <summary>
    /// AI draw with no input check: each call adds Time.deltaTime, poses as DrawArrow does, and at
    /// a full draw resets progress and switches GameControl to otherAim.
    /// </summary>
    public void OtherDrawArrow() {
        var curArrowPos = initArrowPos;
        var curArrowEuler = initArrowEuler;
        var curBowstringPos = initBowstringPos;
        var curRightArmPos = initRightArmPos;
        var curRightElbowArmEuler = inityRightElbowArmEuler;
        var maxRightArmPosOffset = 9f;

        if (!isDrawing) {
            isDrawing = true;
            MusicManager.PlaySound("sound/BowDraw");
        }
        curDrawtime += Time.deltaTime;
        curArrowPos.z = initArrowPos.z - drawDistance * curDrawtime / timeDrawArrow;
        curArrowEuler.z = initArrowEuler.z + maxRightArmPosOffset * curDrawtime / timeDrawArrow;
        //弓弦向后拉
        curBowstringPos.z = initBowstringPos.z - drawDistance * curDrawtime / timeDrawArrow;
        //右手向后拉
        curRightArmPos.z = initRightArmPos.z - drawDistance * curDrawtime / timeDrawArrow;

        // 右肘 x 增加(弯曲小臂)
        curRightElbowArmEuler.x = inityRightElbowArmEuler.x + maxRightArmPosOffset * curDrawtime / timeDrawArrow;

        if (curDrawtime >= timeDrawArrow) {
            curDrawtime = 0;
            gameControl.setShootStatus(ShootStatus.otherAim);
        }

        arrow.transform.localPosition = curArrowPos;
        arrow.transform.localRotation = Quaternion.Euler(curArrowEuler);

        bowString.transform.localPosition = curBowstringPos;

        rightArm.transform.localPosition = curRightArmPos;
        rightElbow.transform.localRotation = Quaternion.Euler(curRightElbowArmEuler);
    }

    public void HideArrowEffect(GameObject headffect, GameObject taileffect) {
        if (headffect!=null) {
            headffect.SetActive(false);
        }
        if (taileffect!=null) {
            taileffect.SetActive(false);
        }
    }

    public void HideArrowEffect() {
        var gameObjecterraweffect =arrow.transform.Find("erraweffect") ;
        if (gameObjecterraweffect!=null) {
            gameObjecterraweffect.gameObject.SetActive(false);
        }

        var gameObjecttaileffect = arrow.transform.Find("taileffect");
        if (gameObjecttaileffect!=null) {
            gameObjecttaileffect.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// The arrow passed in is held by the coroutine, so its effects are hidden 0.2 s later even if
    /// a new arrow has been spawned.
    /// </summary>
    public void HideArrowEffectDlay(GameObject curarrow) {
        StartCoroutine(HideArrowEffectDlay(0.2F, curarrow));
    }

    IEnumerator HideArrowEffectDlay(float delay, GameObject curarrow) {
        yield return new WaitForSeconds(delay);
        HideArrowEffect(curarrow);
    }

    public void HideArrowEffect(GameObject curarrow) {
        var gameObjecterraweffect = curarrow.transform.Find("erraweffect");
        if (gameObjecterraweffect!=null){
            gameObjecterraweffect.gameObject.SetActive(false);
        }

        var gameObjecttaileffect = curarrow.transform.Find("taileffect");
        if (gameObjecttaileffect!=null){
            gameObjecttaileffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the current arrow's effects at once; no delay is involved.
    /// </summary>
    public void HideArrowEffectDlay() {
        GameObject ggerraweffect=null;
        var gameObjecterraweffect = arrow.transform.Find("erraweffect");
        if (gameObjecterraweffect!=null){
            ggerraweffect = gameObjecterraweffect.gameObject;
            ggerraweffect.SetActive(false);
        }

        GameObject ggtaileffect=null;
        var gameObjecttaileffect = arrow.transform.Find("taileffect");
        if (gameObjecttaileffect!=null){
            ggtaileffect = gameObjecttaileffect.gameObject;
            ggtaileffect.SetActive(false);
        }
    }

    /// <summary>
    /// Detaches the current arrow's head and tail effects so they stay where they are in the world,
    /// then hides them after 0.2 s.
    /// </summary>
    public void HideArrowEffectDlay1() {
        GameObject ggerraweffect=null;
        var gameObjecterraweffect = arrow.transform.Find("erraweffect");
        if (gameObjecterraweffect!=null){
            ggerraweffect = gameObjecterraweffect.gameObject;
            ggerraweffect.transform.SetParent(null);
        }

        GameObject ggtaileffect=null;
        var gameObjecttaileffect = arrow.transform.Find("taileffect");
        if (gameObjecttaileffect!=null){
            ggtaileffect = gameObjecttaileffect.gameObject;
            ggtaileffect.transform.SetParent(null);
        }
        
        StartCoroutine(HideArrowEffectDlay(0.2F, ggerraweffect, ggtaileffect));
    }

    /// <summary>
    /// Hides the effects of whatever the arrow field holds when the wait ends.
    /// </summary>
    IEnumerator HideArrowEffectDlay(float delay) {
        yield return new WaitForSeconds(delay);
        HideArrowEffect();
    }

    IEnumerator HideArrowEffectDlay(float delay,GameObject headffect,GameObject taileffect) {
        yield return new WaitForSeconds(delay);
        HideArrowEffect(headffect,taileffect);
    }

    public void ShowArrowEffect() {
        var gameObjecterraweffect = arrow.transform.Find("erraweffect");
        if (gameObjecterraweffect!=null){
            gameObjecterraweffect.gameObject.SetActive(true);
        }

        var gameObjecttaileffect = arrow.transform.Find("taileffect");
        if (gameObjecttaileffect!=null) {
            gameObjecttaileffect.gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Callers must start this with StartCoroutine.
    /// </summary>
    public IEnumerator ShowArrowEffectDelay(float delay) {
        yield return new WaitForSeconds(delay);
        ShowArrowEffect();
    }
}
