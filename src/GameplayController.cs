/*
 * Runs one play session inside a gameplay scene. Start loads the chosen map prefab, resets
 * progress and calls StartNewGame, which spawns the chosen stickman, aims the camera, places the
 * cone and scatters coins for the current stage. Screen presses move the stickman through its
 * IDLE, PREPARE, FLYING and TUCKING states. IncreaseLevelProgress steps CurrentStage through the
 * map's per-stage arrays and raises CurrentLevel after the last stage. The class relies on
 * GameData.instance and GameConfig.instance already existing when its Awake runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum ObstacleType {RING, BOX, FAKERING}

public class GameplayController : MonoBehaviour {

	//singleton
	public static GameplayController instance;

	[HideInInspector]
	public GameData gData;
	[HideInInspector]
	public GameConfig gConfig;

	//PREFAB
	public Stickman[] PrefabsStickman;
	public Map[] PrefabsMap;
	public GameObject WaterSplashSuccess;
	public GameObject WaterSplashFail;
	public GameObject Fireworks;

	//ANCHOR
	public GameObject touchCanvas;
	public CameraFollow camera;
	public int CurrentLevel;
	public int CurrentStage;
	public Transform ConePlace;
	public IngameUI IngameUI;
	public IngameUILang IngameLang;
	public Transform waterSurface;
	public Stickman ControlStickman {get; set;}
	public Map currentMap {get; set;}

	//RUNTIME VARIABLE
	[HideInInspector]
	public int JumpCount;
	[HideInInspector]
	public float FlipCount;
	[HideInInspector]
	public int CoinsCollected;
	public FlyingCoin FlyingCoinPrefab;

	private float LevelPositionPenalty = -5f;

	public bool isSaveMeShow = true;

	public AudioSource s_songbiendatdao;

	/// <summary>
	/// The static instance is overwritten with no duplicate check, so the most recently woken
	/// controller wins.
	/// </summary>
	public void Awake () {
		instance = this;
		gData = GameData.instance;
		gConfig = GameConfig.instance;

		if (GameConfig.instance.isSound) {
			s_songbiendatdao.Play ();
		} else {
			s_songbiendatdao.Stop ();
		}

		isSaveMeShow = true;
		Application.targetFrameRate = 90;

		ShowAdmob.Instance.hideBanner ();
	}

	/// <summary>
	/// LoadMap must run before StartNewGame, because spawning, the camera and the cone all index
	/// currentMap by CurrentStage.
	/// </summary>
	void Start () {
		LoadMap (gConfig.currentMapID);

		ClearLevelProgress ();
		StartNewGame ();
		ShowTouchCanvas ();
		IngameUI.ShowPrepare ();
		IngameLang.ShowLabel (instance.gConfig.Language);
		IngameUI.GoalUI.ShowGoal ();
	}

	/// <summary>
	/// The old stickman is destroyed first. The prefab is matched by stickid, placed at the current
	/// stage's spawn point, and given the camera; LoadPlayerTuck then applies the selected trick.
	/// If no prefab matches, nothing is spawned.
	/// </summary>
	public void SpawnNewStickman (int id) {

		//Destroy previous player gameobject if any
		if (ControlStickman != null && ControlStickman.gameObject != null) {
			Destroy (ControlStickman.gameObject);
		}

		foreach (Stickman stick in PrefabsStickman) {
			if (stick.stickid == id) {
				gConfig.currentStickmanID = id;
				ControlStickman = Instantiate (stick);
				ControlStickman.transform.localScale = Vector3.one;
				ControlStickman.transform.localPosition = currentMap.PlayerSpawnPos[CurrentStage].position;

				camera.target = ControlStickman.Body.transform;
				LoadPlayerTuck (gConfig.currentTuckID);
				return;
			}
		}
	}

	//start new level
	public void StartNewGame () {
		StartCoroutine (StartPingpongDelay ());

		SpawnNewStickman (gConfig.currentStickmanID);
		camera.CameraTo (new Vector2 (
			currentMap.CameraLookAt[CurrentStage].x,
			currentMap.CameraLookAt[CurrentStage].y),
						currentMap.CameraLookAt[CurrentStage].z);

		// The cone moves 5 units closer for each level, up to five levels. With a BallPosition of
		// 100, level 2 gives 90, and level 7 clamps to 5 and gives 75.
		ConePlace.localPosition = new Vector3(
			currentMap.BallPosition[CurrentStage] + LevelPositionPenalty * Mathf.Clamp(CurrentLevel, 0, 5),
			0,
			10
		);

		SpawnCoin ();

		// A JumpCount of zero means this is the first jump of a run.
		if (JumpCount == 0) {
			IngameUI.GoalUI.ShowGoal ();
		}
	}

	/// <summary>
	/// The rotators start one after another, each after a random wait of 0 to 0.2 seconds, so they
	/// do not swing in step.
	/// </summary>
	IEnumerator StartPingpongDelay () {
		foreach (ITweenRotatePingpong iRot in FindObjectsOfType<ITweenRotatePingpong> ()) {
			iRot.StartPingPongRotate (CurrentLevel);
			yield return new WaitForSeconds (Random.Range (0f, 0.2f));
		}
		yield return null;
	}

	private void SpawnCoin () {
		// The int Random.Range gives a value from 0 to CurrentLevel+1. The product is then divided
		// as integers before rounding, so level 3, stage 1 with a draw of 4 gives 4*2/3 = 2. The
		// result is capped at (stage+1)*2.
		int nOfCoinSpawn = Random.Range (0, CurrentLevel + 2);
		nOfCoinSpawn = Mathf.RoundToInt (nOfCoinSpawn * (CurrentStage + 1) / 3);

		if (nOfCoinSpawn > (CurrentStage + 1) * 2) {
			nOfCoinSpawn = (CurrentStage + 1) * 2;
		}

		ClearListCoin ();

		for (int i = 0; i < nOfCoinSpawn; i++) {
			// Coins are placed between 5 units past the stickman and three quarters of the cone's
			// x, and at a height between the stickman's y and -50.
			float x = Random.Range (ControlStickman.transform.position.x + 5f, ConePlace.position.x * 0.75f);
			float y = Random.Range (ControlStickman.transform.position.y, -50f);

			FlyingCoin c = Instantiate (FlyingCoinPrefab, new Vector3 (x, y, 0), Quaternion.identity);
			listFlyingCoin.Add (c);
		}
	}

	List<FlyingCoin> listFlyingCoin = new List<FlyingCoin> ();

	void ClearListCoin () {
		foreach (FlyingCoin f in listFlyingCoin) {
			if (f != null && f.gameObject != null) {
				Destroy (f.gameObject);
			}
		}

		listFlyingCoin.Clear ();
	}

	/// <summary>
	/// The splash height is fixed at -53 whatever the y of the position passed in, and the effect
	/// destroys itself after 3 seconds.
	/// </summary>
	public void ShowSplashSuccess (Vector3 position) {
		GameObject go = Instantiate(WaterSplashSuccess);
		go.transform.position = new Vector3 (position.x, -53f, 100f);
		go.SetActive (true);
		SoundManager.instance.WaterSplashSound ();
		Destroy(go, 3f);
	}

	public void ShowSplashFail (Vector3 position) {
		GameObject go = Instantiate(WaterSplashFail);
		go.transform.position = new Vector3 (position.x, -53f, 0f);
		go.SetActive (true);
		SoundManager.instance.WaterSplashSound ();
		Destroy(go, 3f);
	}

	public void ShowFireworks (Vector3 position) {
		GameObject go = Instantiate(Fireworks);
		go.transform.position = new Vector3 (position.x, position.y, 0f);
		go.SetActive (true);
		SoundManager.instance.Fireworks ();
		// Each firework is also tracked in a list so that ClearFireworks can remove it before its
		// 3-second timer ends. The null check skips any that have already expired.
		fireworksList.Add (go);
		Destroy (go, 3f);
	}

	List<GameObject> fireworksList = new List<GameObject> ();

	public void ClearFireworks () {
		foreach (GameObject go in fireworksList) {
			if (go != null) {
				Destroy (go);
			}
		}
		fireworksList.Clear ();
	}

	//start game after delaying seconds; usually for play successful or fail animation from player
	public void StartNewGameDelay (float delay) {
		// Invoke looks the method up by name, so renaming StartNewGame would stop this call
		// without a compile error.
		Invoke ("StartNewGame", delay);
	}

	public void ClearLevelProgress () {
		CurrentLevel = 0;
		CurrentStage = 0;
		JumpCount = 0;
		FlipCount = 0f;
		CoinsCollected = 0;
		isSaveMeShow = true;
	}

	/// <summary>
	/// The stage count comes from CameraLookAt.Length. With 3 stages, stage 2 wraps back to 0 and
	/// CurrentLevel goes up by one.
	/// </summary>
	public void IncreaseLevelProgress () {
		//increase total jump count
		JumpCount++;
		if (CurrentStage >= currentMap.CameraLookAt.Length - 1) {
			CurrentStage = 0;
			CurrentLevel++;
		} else {
			CurrentStage++;
		}
	}
		
	/// <summary>
	/// The loop does not stop at the first match, so the last prefab with the id wins. If no prefab
	/// matches, currentMap stays null.
	/// </summary>
	protected void LoadMap (int id) {
		foreach (Map map in PrefabsMap) {
			if (map.mapID == id) {
				gConfig.currentMapID = id;
				currentMap = Instantiate (map);
				currentMap.transform.localScale = Vector3.one;
			}
		}
	}

	public float GetJumpHeight () {
		return ControlStickman.Body.transform.position.y - waterSurface.position.y;
	}

	public void ShowTouchCanvas () {
		touchCanvas.SetActive (true);
	}

	public void HideTouchCanvas () {
		touchCanvas.SetActive (false);
	}

	/// <summary>
	/// A press starts the run-up from IDLE, or starts the tuck while FLYING. Presses in any other
	/// state are ignored.
	/// </summary>
	public void OnPressDownScreen () {
		if (ControlStickman.stickState == StickmanState.IDLE) {
			ControlStickman.ChangeState (StickmanState.PREPARE);
		} else if (ControlStickman.stickState == StickmanState.FLYING) {
			ControlStickman.ChangeState (StickmanState.TUCKING);
		}
	}

	/// <summary>
	/// On release from PREPARE, the gainer tricks 14 to 17 call SetGainerPose instead of switching
	/// to FLYING. The second check is a separate if, but after PREPARE the state is no longer
	/// TUCKING, so one release never changes state twice.
	/// </summary>
	public void OnPressUpScreen () {
		if (ControlStickman.stickState == StickmanState.PREPARE) {
			if (ControlStickman.currentTuck.id == 14 || //gainer backflip
			    ControlStickman.currentTuck.id == 15 || //gainer backflip pike
			    ControlStickman.currentTuck.id == 16 || //reverse gainer
			    ControlStickman.currentTuck.id == 17//reverse gainer pike 
			) {
				ControlStickman.SetGainerPose ();
			} else {
				ControlStickman.ChangeState (StickmanState.FLYING);
			}
		}
		if (ControlStickman.stickState == StickmanState.TUCKING) {
			ControlStickman.ChangeState (StickmanState.FLYING);
		}

	}

	/// <summary>
	/// currentTuckID is saved before the lookup, so it keeps the new id even when no JSON is found
	/// and the method returns early.
	/// </summary>
	public void LoadPlayerTuck (int id) {
		gConfig.currentTuckID = id;
		SimpleJSON.JSONNode jsonTuck = gData.LoadPlayerTuck (id);
		if (jsonTuck == null) {
			Debug.Log ("no tuck data");
			return;
		}
		// jointPose is a colon-separated list of ints, parsed the same way as the save strings in
		// GameData.
		string[] stringJointPose = jsonTuck ["jointPose"].Value.Split (':');
		int[] intJointPose = new int[stringJointPose.Length];
		for (int i = 0; i < intJointPose.Length; i++) {
			intJointPose [i] = int.Parse (stringJointPose [i]);
		}

		ControlStickman.currentTuck = new StickmanTuckData (
			jsonTuck ["id"].AsInt,
			intJointPose,
			jsonTuck ["isBackWards"].AsInt == 1,
			jsonTuck ["rotSpeedMultiply"].AsFloat,
			jsonTuck ["coinBonusTuck"].AsFloat,
			jsonTuck["rotSide"].AsInt
		);

		// Changing trick removes the stickman's anchor, puts it back at the current stage's spawn
		// point and sets it FREE.
		ControlStickman.RemoveAnchor();
		ControlStickman.transform.localPosition = currentMap.PlayerSpawnPos[CurrentStage].position;
		ControlStickman.ChangeState (StickmanState.FREE);

		IngameLang.ChangeTuckName (gData.GetTuckName (id));
	}
}
