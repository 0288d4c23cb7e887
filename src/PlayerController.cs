/*
 * Holds one player's round state and controlled stickman. It spawns the chosen stickman at its
 * current stage's spawn point, applies a tuck loaded as JSON, and turns screen presses and
 * releases into stickman state changes. The shared GameplayController2P supplies the map, prefabs
 * and data, and IncreaseLevelProgress advances the stage and level counters.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class PlayerController : MonoBehaviour
{
	private GameplayController2P gController;
	public GameObject touchCanvas;
	public string stickName;
	public int CurrentLevel;
	public int CurrentStage;
	public int currentTuckID = 0;
	public int currentStickID = 0;
	public int JumpCount;
	public float FlipCount;
	public int CoinsCollected;
	public float tempFlips = 0.0f;

	public int JumpSuccessful = 0;

	public Stickman ControlStickman
	{
		get;set;
	}

	public void Reset()
	{
		this.CurrentLevel = 0;
		this.CurrentStage = 0;
		this.JumpCount = 0;
		this.FlipCount = 0;
		this.CoinsCollected = 0;
		this.JumpSuccessful = 0;
	}

	public void SpawnNewStickman()
	{
		if (gController == null) 
		{
			gController = GameplayController2P.instance;
		}

		// The previous stickman is destroyed first, so each player controls one at a time.
		if ((ControlStickman != null) && (ControlStickman.gameObject != null)) 
		{
			Destroy (ControlStickman.gameObject);
		}

		tempFlips = 0.0f;
		foreach (Stickman stickman in gController.PrefabsStickman) 
		{
			if (stickman.stickid == currentStickID) 
			{
				this.ControlStickman = Instantiate(stickman);
				this.ControlStickman.transform.localScale = Vector3.one;
				// CurrentStage must be a valid index into PlayerSpawnPos. If no prefab matches
				// currentStickID, nothing spawns.
				this.ControlStickman.transform.localPosition = gController.currentMap.PlayerSpawnPos [this.CurrentStage].position;
				this.ControlStickman.controller = this;

				LoadPlayerTuck (currentTuckID);
				return;
			}
		}

	}

	public void InvokeSpawnStickMan()
	{
		// Respawns and reframes the camera after half a second.
		this.Invoke ("SpawnAndCamera", 0.5f);
	}

	private void SpawnAndCamera()
	{
		this.SpawnNewStickman ();
		GameplayController2P.instance.ExecuteCamera ();
	}

	public void ShowTouchCanvas()
	{
		this.touchCanvas.SetActive (true);
	}

	public void HideTouchCanvas()
	{
		this.touchCanvas.SetActive (false);
	}

	public void OnPressDownScreen()
	{
		GameplayController2P.instance.ingameUI.UI2P.BackButton.SetActive (false);
		// A press starts preparing from START, or starts tucking while FLYING. Other states ignore
		// it.
		if (ControlStickman.stickState == StickmanState.START) 
		{
			ControlStickman.ChangeState (StickmanState.PREPARE);
		}
		else if (ControlStickman.stickState == StickmanState.FLYING)
		{
			ControlStickman.ChangeState (StickmanState.TUCKING);
		}

	}

	public void OnPressUpScreen()
	{
		if (ControlStickman.stickState == StickmanState.PREPARE) 
		{
			// Tucks 14 to 17 take the gainer pose on release instead of flying at once.
			if (ControlStickman.currentTuck.id == 14 || ControlStickman.currentTuck.id == 15 ||
			    ControlStickman.currentTuck.id == 16 || ControlStickman.currentTuck.id == 17) 
			{
				ControlStickman.SetGainerPose ();
			} 
			else 
			{
				ControlStickman.ChangeState (StickmanState.FLYING);
			}
		}

		if (ControlStickman.stickState == StickmanState.TUCKING) 
		{
			ControlStickman.ChangeState (StickmanState.FLYING);
		}
	}

	public void ClearLevelProgress()
	{
		this.CurrentLevel = 0;
		this.CurrentStage = 0;
	}

	public void IncreaseLevelProgress()
	{
		this.JumpCount += 1;
		// Stages wrap after the last camera view. With 3 views they go 0, 1, 2, then back to 0
		// with the level raised by one.
		if (this.CurrentStage >= gController.currentMap.CameraLookAt.Length - 1) 
		{
			this.CurrentStage = 0;
			this.CurrentLevel += 1;
		} 
		else 
		{
			this.CurrentStage += 1;
		}
	}

	public float GetJumpHeight()
	{
		return ControlStickman.Body.transform.position.y - gController.waterSurface.position.y;
	}

	public void LoadPlayerTuck(int id)
	{	
		JSONNode tuckNode = gController.gData.LoadPlayerTuck (id);
		if (tuckNode == null) 
		{
			Debug.Log ("no tuck data");
			return;
		}

		// jointPose is a colon-separated integer list, so "10:-20:0" gives {10, -20, 0}. A
		// non-integer entry makes int.Parse throw.
		string[] strJointPose = tuckNode ["jointPose"].Value.Split (':');
		int[] jointPose = new int[strJointPose.Length];
		for (int i = 0; i < jointPose.Length; i++) 
		{
			jointPose [i] = int.Parse (strJointPose [i]);
		}
		ControlStickman.currentTuck = new StickmanTuckData (tuckNode ["id"].AsInt, jointPose, tuckNode ["isBackWards"].AsInt == 1, tuckNode ["rotSpeedMultiply"].AsFloat, tuckNode ["coinBonusTuck"].AsFloat, tuckNode ["rotSide"].AsInt);

		// Once the tuck is set, the anchor is removed and the stickman becomes FREE.
		ControlStickman.RemoveAnchor ();
		ControlStickman.ChangeState (StickmanState.FREE);
	}

}
