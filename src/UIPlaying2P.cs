/*
 * Drives the two-player in-play overlay: a countdown label, a result popup for each jump and a
 * short tutorial naming both players. Popups close through Invoke, and each new popup cancels the
 * pending hide so its own timer decides: one second after success, two after failure.
 */
using UnityEngine;

public class UIPlaying2P : MonoBehaviour {
	
	public GameObject ResultOK;
	public GameObject ResultFail;
	public UILabel lbTimeRun;
	public UILabel lbFlips;
	public UILabel lbEntry;

	public GameObject BackButton;

	public GameObject Tutorial;

	public UILabel lbP1Name;
	public UILabel lbP2Name;

	public void ShowNotiOK(float flips, float entry)
	{
		lbFlips.text = flips.ToString("0.0");
		lbEntry.text = entry.ToString("0.0");

		ResultOK.SetActive(true);
		ResultFail.SetActive(false);
		CancelInvoke("HideNoti");
		Invoke("HideNoti", 1);
	}

	public void ShowNotiFail()
	{
		ResultOK.SetActive(false);
		ResultFail.SetActive(true);
		CancelInvoke("HideNoti");
		Invoke("HideNoti", 2);
	}

	public void ShowTimeRun(int timeLeft)
	{
		lbTimeRun.text = timeLeft.ToString("00");
	}

	void HideNoti()
	{
		ResultOK.SetActive(false);
		ResultFail.SetActive(false);
	}

	public void Show()
	{
		BackButton.SetActive(true);
		gameObject.SetActive(true);

		ShowTutorial(GameplayController2P.instance.pController[0].stickName,
			GameplayController2P.instance.pController[1].stickName);

		HideNoti();
	}

	public void ShowTutorial(string p1Name, string p2Name)
	{
		lbP1Name.text = p1Name;
		lbP2Name.text = p2Name;
		Tutorial.SetActive(true);

		// Show calls this, so the tutorial appears for 3 s each time the overlay opens.
		Invoke("HideTutorial", 3);
	}

	void HideTutorial()
	{
		Tutorial.SetActive(false);
	}
}
