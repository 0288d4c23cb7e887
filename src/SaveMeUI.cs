/*
 * Runs a three-second save-me countdown that drains a fill sprite; if it runs out, it hides the
 * panel and asks the gameplay UI to show the done-jump screen. Accepting queues an action on a
 * static queue, and Update drains that queue under a lock. The action therefore runs inside
 * Unity's frame loop, where it stops the countdown, plays a video, starts a new game and hides the
 * panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SaveMeUI : MonoBehaviour {
	public UI2DSprite sprthanhchay ;
	public static SaveMeUI Instance;
	public static System.Collections.Generic.Queue<System.Action> ExecuteOnMainThread = new System.Collections.Generic.Queue<System.Action>();
	private float savemetime = 3f;

	public void ShowSaveMe () 
	{
		gameObject.SetActive(true);		
		StopCoroutine ("SaveMeRunning");
		StartCoroutine ("SaveMeRunning");
	}

	public void HideSaveMe () 
	{		
		gameObject.SetActive(false);
		GameplayController.instance.IngameUI.ShowDoneJump();
	}

	public void SaveMe()
	{
		Debug.Log ("qq  save me");
		callsuccesssaveme ();
	}	
	public void callsuccesssaveme(){
		Debug.Log ("qq  callsuccesssaveme");

		System.Action saveMe = () => {
			StopCoroutine("SaveMeRunning");
			FindObjectOfType<VideoPlayAddCoins>().PlayVideo(0);
			GameplayController.instance.StartNewGame();
			gameObject.SetActive(false);

			return;
		};

		lock (ExecuteOnMainThread) {
			ExecuteOnMainThread.Enqueue( saveMe );
		}

	}

	IEnumerator SaveMeRunning()
	{
		float timerun = savemetime;

		while (timerun > 0)
		{
			timerun -= Time.deltaTime;
			// Fill falls from 1 toward 0 as time runs down; with 1.5 s left it is 0.5.
			sprthanhchay.fillAmount = timerun/savemetime;
			yield return new WaitForFixedUpdate();
		}

		HideSaveMe();
		yield return null;
	}
	void Update() {
		lock (ExecuteOnMainThread) {
			while( ExecuteOnMainThread.Count > 0 ) {
				ExecuteOnMainThread.Dequeue().Invoke();
			}
		}
	}
	public void Start() {
		Instance = this;
	}
}
