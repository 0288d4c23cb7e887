/*
 * Shows the single-player result screen and credits the run's coins. Show scales the flip coins by
 * the current tuck's bonus, adds them and the collected coins to the saved total, and fills the
 * labels. When the run beats a best, it saves the new best, marks it and launches fireworks. The
 * video reward is queued on a static action queue that Update drains under a lock. The remaining
 * methods forward navigation to IngameUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class UIDoneJump : MonoBehaviour
{		
	public IngameUI ingameUI;
	public UILabel LabelNumJump;
	public UILabel LabelBestJump;
	public UILabel LabelNumFlip;
	public UILabel LabelBestFlip;
	public UILabel LabelCoinsCollected;	
	public UILabel LabelCoinsFlip;
	public UILabel LabelCoinsForVideo;
	public UILabel LabelOtherMode;

	int nextVideoCoin;
	public GameObject RJump;
	public GameObject RFlips;
	public GameObject ViewVideoButton;
	public static UIDoneJump Instance;
	public static System.Collections.Generic.Queue<System.Action> ExecuteOnMainThread = new System.Collections.Generic.Queue<System.Action>();

	public void Show ( int numJump, int bestJump, float numFlip, float bestFlip, int coinsCollected, int coinsFlip, int videoCoin)
	{
		RateUsPanel.instance.ShowRate();

		// For example, 20 flip coins with a bonus of 1.5 become 30; the scaled value is both shown
		// and credited.
		coinsFlip = Mathf.RoundToInt(coinsFlip * GameplayController.instance.ControlStickman.currentTuck.coinBonusTuck);		
		LabelNumJump.text = numJump + "";
		LabelBestJump.text = bestJump + "";
		LabelNumFlip.text = numFlip + "";
		LabelBestFlip.text = bestFlip + "";
		LabelCoinsCollected.text = "+ " + coinsCollected;		
		LabelCoinsFlip.text = "+ " + coinsFlip;
		GameData.instance.PlayerCoin += (coinsFlip + coinsCollected);
		LabelCoinsForVideo.text = "+ " + videoCoin;
		nextVideoCoin = videoCoin;

		LabelOtherMode.text = MultiLanguage.MENU_2PLAY[GameConfig.instance.Language];

		RJump.SetActive(false);
		RFlips.SetActive(false);
		ViewVideoButton.SetActive(true);

		// The object is activated before the coroutine starts, since a coroutine cannot start on
		// an inactive object.
		gameObject.SetActive(true);

		// Bests compare against the values passed in, so equalling a record does not count.
		if (numJump > bestJump || numFlip > bestFlip) {
			StartCoroutine(ShowFireWorks());	
			SoundManager.instance.Best();	

			if (numJump > bestJump) {			
				GameData.instance.PlayerBestJumps = numJump;
				RJump.SetActive(true);
			}

			if (numFlip > bestFlip) {			
				GameData.instance.PlayerBestFlips = numFlip;
				RFlips.SetActive(true);
			}
		}
	}

	IEnumerator ShowFireWorks()
	{
		Debug.Log("show fireworks");
		// Launches 7 to 11 bursts half a second apart, since the int Random.Range excludes its
		// upper bound. Each burst lands within one ortho size left or right of the camera centre
		// and 0.5 to 1.25 ortho sizes above it.
		int rd = Random.Range(7, 12);
		float camOrtho = GameplayController.instance.camera.GetComponent<Camera>().orthographicSize;
		Vector2 camPos = GameplayController.instance.camera.transform.position;

		for (int i = 0; i < rd; i++)
		{
			GameplayController.instance.ShowFireworks(new Vector3(camPos.x + Random.Range(-camOrtho, camOrtho), camPos.y + Random.Range(camOrtho * 0.5f, camOrtho * 1.25f), 0));
			SoundManager.instance.Fireworks();
			yield return new WaitForSeconds(0.5f);
		}
	}

	void OnDisable()
	{
		StopCoroutine("ShowFireWorks");
		GameplayController.instance.ClearFireworks();
	}

	public void callsuccessviewvideo()
	{
		Debug.Log("qq  callsuccessviewvideo");

		System.Action addVideoCoins = () => {
			
			FindObjectOfType<VideoPlayAddCoins>().PlayVideo(nextVideoCoin);
			ViewVideoButton.SetActive(false);
			return;
		};

		lock (ExecuteOnMainThread) {
			ExecuteOnMainThread.Enqueue( addVideoCoins );
		}

	}
	public void Replay()
	{
		GameplayController.instance.StartNewGame();
	}

	public void Play2PMode()
	{
		Debug.Log("show");
		ingameUI.BackToSelectMap2P();
	}

	public void BackToMenu()
	{
		ingameUI.ShowConfirmExit(0);
	}

	public void ShowListMap()
	{
		ingameUI.BackToSelectMap1P();
	}

	public void ShowEveryPlayPrevious()
	{
	}

	public void SelectNewStickman()
	{
		// Replay starts the new game before the stickman list opens.
		Replay();
		ingameUI.LoadSticksList();
	}

	void Update()
	{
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
