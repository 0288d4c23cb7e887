/*
 * Runs a timed two-player round. Start loads the saved map, aims the camera at its first view and
 * shows stickman selection. StartNewGame resets each PlayerController, gives each a distinct
 * stage, spawns their stickmen and starts a one-second countdown. Players query it for the map,
 * free stages and camera framing, and it spawns water splash effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameplayController2P : MonoBehaviour 
{
	public static GameplayController2P instance;
	public PlayerController[] pController;
	public int duration;

	public Map currentMap { get; set; }
	[HideInInspector]
	public GameData gData;
	[HideInInspector]
	public GameConfig gConfig;

	public Stickman[] PrefabsStickman;
	public Map[] PrefabsMap;
	public Transform waterSurface;
	public CameraFollow camera;
	public Transform ConePlace;
	public IngameUI ingameUI;
	public Ingame2PUILang ingame2plang;
	public int totalCoinCollected = 0;
	private int timeCount = 0;
	public GameObject WaterSplashSuccess;
	public GameObject WaterSplashFail;
	public GameObject Fireworks;
	public GameObject viewVideoButton;

	/// <summary>
	/// The static instance is set here so PlayerController can reach it. The GameData and
	/// GameConfig singletons must already exist.
	/// </summary>
	void Awake()
	{
		instance = this;
		gData = GameData.instance;
		gConfig = GameConfig.instance;
		ingame2plang.ShowLabel (gConfig.Language);
		Application.targetFrameRate = 90;
		ShowAdmob.Instance.hideBanner ();
		gData.CheckInternet (viewVideoButton);
	}
	// Use this for initialization
	void Start () 
	{
		LoadMap (gConfig.currentMapID);
		ConePlace.localPosition = new Vector3 (currentMap.BallPosition[0], 0.0f, 0.0f);
		camera.CameraTo (new Vector2(currentMap.CameraLookAt[0].x,currentMap.CameraLookAt[0].y),currentMap.CameraLookAt[0].z);
		HideAllTouch ();
		ingameUI.ShowMenuSelectStickmans2P ();
	}

	public void StartNewGame()
	{
		StartCoroutine (StartPingpongDelay ());

		int runningIndex = 0;
		foreach (var player in pController) 
		{
			player.Reset ();
			// Stages are handed out in array order (0, 1, ...), so players begin on different
			// spawn points.
			player.CurrentStage = runningIndex++;
			player.SpawnNewStickman ();
			player.ShowTouchCanvas ();
		}

		ExecuteCamera ();
		PlayCount ();

		ingameUI.ShowPrepare2P ();
	}

	/// <summary>
	/// Frames the highest stage any player holds, using that CameraLookAt entry's x and y as
	/// position and its z as zoom.
	/// </summary>
	public void ExecuteCamera()
	{
		int maxStage = 0;
		foreach (var pControl in pController) {
			if (maxStage < pControl.CurrentStage) {
				maxStage = pControl.CurrentStage;
			}
		}

		camera.CameraTo (new Vector2 (currentMap.CameraLookAt [maxStage].x, currentMap.CameraLookAt [maxStage].y), currentMap.CameraLookAt [maxStage].z);
	}

	public void HideAllTouch()
	{
		foreach (var item in pController) 
		{
			item.HideTouchCanvas ();
		}
	}

	public void ShowAllTouch()
	{
		foreach (var item in pController) 
		{
			item.ShowTouchCanvas ();
		}
	}

	IEnumerator StartPingpongDelay()
	{
		// Rotators start one by one, with a random 0–0.2 s wait after each.
		ITweenRotatePingpong[] iRotates = FindObjectsOfType<ITweenRotatePingpong> ();
		foreach (var iRot in iRotates) 
		{
			iRot.StartPingPongRotate (0);
			yield return new WaitForSeconds (Random.Range (0.0f, 0.2f));
		}
		yield return null;
	}

	/// <summary>
	/// Returns the lowest spawn index that no player holds, or -1 when all are taken.
	/// </summary>
	public int DecideNextStage()
	{
		for (int i = 0; i < currentMap.PlayerSpawnPos.Length; i++)
		{
			if (CanTakeStage (i))
			{
				return i;
			}
		}
		return -1;

	}

	private bool CanTakeStage(int i)
	{
		foreach (var pc in pController) 
		{
			if (pc.CurrentStage == i) 
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Instantiates every prefab whose mapID matches the id. With no match, currentMap stays unset.
	/// </summary>
	protected void LoadMap(int id)
	{
		foreach (var item in PrefabsMap) 
		{
			if (item.mapID == id)
			{
				gConfig.currentMapID = id;
				currentMap = Instantiate (item);
				currentMap.transform.localScale = Vector3.one;
			}
		}
	}

	private void PlayCount()
	{
		timeCount = duration;
		ingameUI.UI2P.ShowTimeRun (timeCount);
		// Count fires every second after one second. For example, duration 60 shows 60, then 59,
		// and so on down to 0, when the done screen appears and the repeat is cancelled.
		InvokeRepeating("Count",1.0f,1.0f);
	}

	private void Count()
	{
		timeCount--;
		ingameUI.UI2P.ShowTimeRun (timeCount);
		if (timeCount <= 0) 
		{
			ingameUI.ShowDone2P ();
			CancelInvoke ("Count");
		}
	}

	public void ShowSplashSuccess(Vector3 position)
	{
		var go = Instantiate (WaterSplashSuccess);
		// Splashes sit at the water line, y = -53, and are removed after three seconds.
		go.transform.position = new Vector3 (position.x, -53.0f, 100.0f);
		go.SetActive (true);
		SoundManager.instance.WaterSplashSound ();
		Destroy (go,3.0f);
	}

	public void ShowSplashFail(Vector3 position)
	{
		var go = Instantiate (WaterSplashFail);
		go.transform.position = new Vector3 (position.x, -53.0f, 0.0f);
		go.SetActive (true);
		SoundManager.instance.WaterSplashSound ();
		Destroy (go,3.0f);
	}


}
