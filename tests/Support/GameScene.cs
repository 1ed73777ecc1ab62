using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the engine's part for the game scene: the prefabs the controllers load (equipment, targets, a mode's
// controller and HUD) and the objects the scene holds; then plays the player's and physics' part of a shot.
// Use: Host.Start(); choose mode and level as the select screen does; GameScene.Load() (training and mission).
// Other modes: MakeAssets(); MakeController(...) + MakeHud(...) for their prefabs; Open().
public static class GameScene
{
	public static GameSenceInitor initor;
	public static GameObject ground;	// the scenery (OtherColliderManager)

	public static GameControl Control => initor.gameController.GetComponent<GameControl>();
	public static BridleManager Target => initor.GetCurBridle().GetComponent<BridleManager>();
	// The frame (TargetFrameCollider) around the current target face.
	public static GameObject Frame => initor.GetCurBridle().transform.parent.Find("frame").gameObject;

	// A training or mission level, as chosen in GameDataManager: its prefabs, the scene, started.
	public static GameControl Load(Action<GameSenceInitor> setup = null)
	{
		MakeAssets();
		MakeController("GameController", 1, typeof(GameControl), typeof(GameStateMachine), typeof(ShooterMoveControl));
		MakeHud("TrainUiController", typeof(GameUiManger), "txtLev:Text", "txtTarget:Text", "txtPassTarget:Text", "btnPauseGame:Button",
			"panelMask:Image", "palMission/imgTarget1:Image", "palMission/imgTarget2:Image", "palMission/imgTarget3:Image",
			"btmGameData/palTagetScore/txtTargetDesc1:Text", "btmGameData/palTagetScore/txtTargetDesc2:Text",
			"palExtraArrow/txtCost:Text", "palExtraArrow/txtGold:Text", "GameInfo/GameUiShow/txtArrowCount:Text").transform.Find("palExtraArrow").gameObject.SetActive(false);
		MakeController("MissionController", 1, typeof(MissionController), typeof(GameStateMachine), typeof(ShooterMoveControl));
		var specs = new List<string> { "txtLev:Text", "txtTarget:Text", "txtCutdown:Text", "txtArrowCount:Text",
			"imgTimeOutFade:Image", "btnPauseGame:Button", "panelMask:Image", "cvsPause/palPause", "cvsPause/palFinish/txtResult:Text",
			"cvsPause/palFinish/palTargetInFinish:Image", "btmGameData/palTagetScore:Image", "btmGameData/palTagetScore/txtTargetDesc1:Text",
			"btmGameData/palTagetScore/txtTargetDesc2:Text", "btmGameData/imghead:Image" };
		for (int i = 1; i <= 3; i++)
			specs.AddRange(new[] { "palMission/imgTarget" + i + ":Image", "cvsPause/palFinish/palTargetInFinish/imgBtmTarget" + i + ":Image",
				"cvsPause/palFinish/palTargetInFinish/imgBtmTarget" + i + "/txtTarget:Text", "cvsPause/palFinish/palTargetInFinish/imgBtmTarget" + i + "/txtTargetData:Text",
				"cvsPause/palFinish/palTargetInFinish/imgBtmTarget" + i + "/imgTargetPass:Image" });
		MakeHud("MissionUiController", typeof(MissionUiControl), specs.ToArray());
		return Open(setup);
	}

	// Equipment models of the EquipData table, every target prefab and the score pop-up.
	public static void MakeAssets()
	{
		foreach (int id in EquipDataManager.GetEquipsByGrpType(EquipType.bow))
		{
			GameObject bow = Prefab(EquipDataManager.GetEquipData(id).fileName[0], "sight", "bowstring");
			bow.transform.Find("sight").localPosition = new Vector3(0, 0.05f, 0.3f);
			EngineHost.SetPrefab("prefeb/game/equip/" + bow.name, bow);
		}
		foreach (int id in EquipDataManager.GetEquipsByGrpType(EquipType.arrow))
		{
			GameObject arrow = Prefab(EquipDataManager.GetEquipData(id).fileName[0], "erraweffect", "taileffect");
			arrow.tag = "Arrow";
			arrow.AddComponent<Rigidbody>();
			arrow.AddComponent<CapsuleCollider>().height = 0.8f;
			arrow.AddComponent<ArrowObj>();
			EngineHost.SetPrefab("prefeb/game/equip/" + arrow.name, arrow);
		}
		GameObject points = Prefab("txtPoints");	// the score pop-up
		points.AddComponent<UnityEngine.UI.Text>();
		EngineHost.SetPrefab("prefeb/UI/txtPoints", points);
		foreach (string name in new[] { "StandBridle", "LineMoveBridle", "OlympicBridle", "CircularMoveBridle", "VerticalLineMoveBridle" })
			MakeTarget(name, typeof(TargetMovement));
		foreach (string name in new[] { "DiamondMoveTarget", "SArcMoveTarget", "HeartMoveTarget", "PeachMoveTarget" })
			MakeTarget(name, typeof(SplineTargetMovement));
	}

	// A target: the frame object moving it, its face "bridle" (BridleManager) and the "frame" around the face.
	static GameObject MakeTarget(string name, Type movement)
	{
		GameObject root = Prefab(name, "bridle:BoxCollider,BridleManager", "frame:TargetFrameCollider");
		Component move = root.AddComponent(movement);
		root.transform.position = new Vector3(0, 0.5f, 0);
		root.transform.Find("frame").GetComponent<TargetFrameCollider>().bridleManager = root.GetComponentInChildren<BridleManager>(true);
		if (move is SplineTargetMovement spline)
			spline.splineAnimator = Host.Make("path:AcherySpineAnimator", root.transform).GetComponent<AcherySpineAnimator>();
		EngineHost.SetPrefab("prefeb/game/bridle/" + name, root);
		return root;
	}

	// A controller prefab "prefeb/game/core/<name>": its components (each one's empty fields of a sibling's type set,
	// as the editor links them) and shooterCount "ShootPlayer" children.
	public static GameObject MakeController(string name, int shooterCount, params Type[] components)
	{
		GameObject root = Prefab(name);
		for (int i = 0; i < shooterCount; i++)
			MakeShooter(root);
		foreach (Type type in components)
			root.AddComponent(type);
		foreach (Component component in root.GetComponents<Component>())
			foreach (var field in component.GetType().GetFields())
			{
				object value = field.GetValue(component);
				if (value is AnimationCurve[] curves)
					for (int i = 0; i < curves.Length; i++)
						curves[i] ??= AnimationCurve.Linear(0, 0, 1, 1);
				else if (field.FieldType == typeof(AnimationCurve) && value == null)
					field.SetValue(component, AnimationCurve.Linear(0, 0.3f, 1, 1));	// slow motion starts at 0.3 of real time
				else if (typeof(Component).IsAssignableFrom(field.FieldType) && value as UnityEngine.Object == null && root.GetComponent(field.FieldType) != null)
					field.SetValue(component, root.GetComponent(field.FieldType));
			}
		EngineHost.SetPrefab("prefeb/game/core/" + name, root);
		return root;
	}

	// A "ShootPlayer" child of a controller: aim objects, the arm the draw moves and the gloves of every gear.
	public static GameObject MakeShooter(GameObject controller)
	{
		GameObject shooter = Host.Make("ShootPlayer", null);
		shooter.transform.SetParent(controller.transform, false);
		Host.Build(shooter, "AimOffsetObj", "AimCamera:Camera", "rightArm/rightElbow");
		int gloves = 0;
		foreach (int id in EquipDataManager.GetEquipsByGrpType(EquipType.gear))
			gloves = Math.Max(gloves, EquipDataManager.GetEquipData(id).fileName.Count);
		for (int i = 1; i <= gloves; i++)
			Host.Make("wolfarms_skin_new/Glaves" + i + ":SkinnedMeshRenderer", shooter.transform);
		Host.Add<ShooterManager>(shooter);
		return shooter;
	}

	// A HUD prefab "prefeb/game/core/<name>" with GameInfo/EnvmController and GameInfo/GameUiShow (wind, aim time,
	// arrows, rings), the given children and the HUD component, its fields linked to the children of their names.
	public static GameObject MakeHud(string name, Type hud, params string[] children)
	{
		GameObject root = Prefab(name, children);
		Host.Build(root, "GameInfo/EnvmController:EnvironmentManager", "GameInfo/GameUiShow:AimTimeManager,ArrowCountManager,RingsManager");
		Host.Wire(root.AddComponent(hud), root);
		EngineHost.SetPrefab("prefeb/game/core/" + name, root);
		return root;
	}

	// The game scene with its objects ("SenceInit", "CameraController", "cvsGame", the scenery), started: the
	// initor's Awake builds the controller, HUD and targets.
	public static GameControl Open(Action<GameSenceInitor> setup = null)
	{
		SceneManager.LoadScene(SceneOperator.GetGameSceneName());
		Host.Make("cvsGame/palPause");
		Host.Make("cvsGame/palFinish/txtResult:Text");
		ground = Host.Make("ground:BoxCollider,OtherColliderManager");
		GameObject camera = Host.Make("CameraController");
		camera.SetActive(false);
		Host.Make("TestCamera", camera.transform);
		GameObject init = Host.Make("SenceInit");
		init.SetActive(false);
		initor = init.AddComponent<GameSenceInitor>();
		initor.listBridleFrame = new List<GameObject>();
		initor.shooters = new List<GameObject>();
		CameraManager cameraManager = camera.AddComponent<CameraManager>();
		cameraManager.curveBack = AnimationCurve.Linear(0, 0, 1, 1);
		cameraManager.senceInitor = initor;
		camera.SetActive(true);
		setup?.Invoke(initor);	// the scene's own settings of the initor (e.g. its test switches)
		init.SetActive(true);
		EngineHost.RunFrame(Host.Frame);
		return Control;
	}

	static readonly ShootStatus[] readyStates = { ShootStatus.drawArrow, ShootStatus.waitContinue, ShootStatus.Sucess, ShootStatus.Fail, ShootStatus.gameOver };

	// One arrow: Draw, Release aimed at offset (metres from the target centre, in the face plane), then physics' part:
	// Hit there (the face, or struck: the Frame or the ground); runs until the next arrow can be drawn, the
	// extra-arrow offer or the end (or until done).
	public static void Shoot(Vector2 offset, GameObject struck = null, Func<bool> done = null)
	{
		GameControl game = Control;
		Draw();
		Release(offset);
		Hit(offset, struck);
		Host.RunUntil(done ?? (() => game == null || Array.IndexOf(readyStates, game.getShootStatus()) >= 0), 30);
	}

	// The mouse pressed (idle) and held through the draw until the shooter aims.
	public static void Draw()
	{
		GameControl game = Control;
		Host.RunUntil(() => game.getShootStatus() == ShootStatus.idle || game.getShootStatus() == ShootStatus.drawArrow, 30);
		EngineHost.SetMouseButton(0, true);
		Host.RunUntil(() => game.getShootStatus() == ShootStatus.aiming, 10);
	}

	// Aims at offset from the target centre and lets go: the arrow leaves.
	public static void Release(Vector2 offset)
	{
		GameControl game = Control;
		Aim(game, Target.GetBridleCenterPos() + (Vector3)offset);
		EngineHost.SetMouseButton(0, false);
		Host.RunUntil(() => game.getShootStatus() != ShootStatus.aiming, 5);
	}

	// The flying arrow strikes the target face at offset from its centre, or the struck object (Frame, ground).
	public static void Hit(Vector2 offset, GameObject struck = null)
	{
		GameObject arrow = Control.shooterManager.arrow;
		var hit = new Collision(arrow.GetComponent<CapsuleCollider>(), default, new ContactPoint { point = Target.GetBridleCenterPos() + (Vector3)offset });
		if (struck == null)
			Target.OnCollisionEnter(hit);
		else
			struck.SendMessage("OnCollisionEnter", hit);
	}

	// The player's stick: turns the shooter so that the shot lands on point, as GameControl predicts it (from the
	// sight, along the shooter's forward to the target's depth, plus the wind's drift).
	public static void Aim(GameControl game, Vector3 point)
	{
		ShooterManager shooter = game.shooterManager;
		Vector3 wind = game.environmentManager.AddWindOffset(shooter.arrow, game.GetBridleDesignDistance());
		for (int i = 0; i < 4; i++)
		{
			Vector3 to = point - wind - shooter.sight.transform.position;
			to.z = game.bridleManager.transform.position.z - shooter.arrow.transform.position.z;
			shooter.transform.rotation = Quaternion.LookRotation(to);
		}
	}

	// An inactive object "name" with children ("a/b:Type" specs).
	static GameObject Prefab(string name, params string[] children)
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		foreach (string spec in children)
			Host.Make(spec, root.transform);
		return root;
	}
}
