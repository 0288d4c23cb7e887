/*
 * Shows the two-player result screen. It fills each player's flips, entry and total, credits the
 * coins, checks connectivity for the video button and hides both players' touch input. Play1PMode
 * and ShowMap2P open the exit confirmation with modes 1 and 2.
 */
using UnityEngine;

public class UIDoneJump2P : MonoBehaviour {
	
	public UILabel lbP1Name;
	public UILabel lbP1Flips;
	public UILabel lbP1Entry;
	public UILabel lbP1Total;

	public UILabel lbP2Name;
	public UILabel lbP2Flips;
	public UILabel lbP2Entry;
	public UILabel lbP2Total;

	public UILabel lbCollected;

	public GameObject viewVideoButton;

	public void Show(string p1Name, float p1Flips, float p1Entry, string p2Name, float p2Flips, float p2Entry, int collected)
	{
		RateUsPanel.instance.ShowRate();

		GameData.instance.CheckInternet(viewVideoButton);

		GameplayController2P.instance.HideAllTouch();

		lbP1Name.text = p1Name;
		lbP1Flips.text = p1Flips + "";
		lbP1Entry.text = p1Entry + "";
		// The total is 30% of flips plus entry, e.g. 4 flips and 6 entry give 3.0. Both totals
		// plus collected are rounded once and credited.
		float p1Total = (p1Flips + p1Entry) * 0.3f;
		lbP1Total.text = "+" + p1Total.ToString("0.0");

		lbP2Name.text = p2Name;
		lbP2Flips.text = p2Flips + "";
		lbP2Entry.text = p2Entry + "";
		float p2Total = (p2Flips + p2Entry) * 0.3f;
		Debug.Log ("t1: " + p1Total + "t2: " + p2Total);
		GameData.instance.PlayerCoin += Mathf.RoundToInt (p1Total + p2Total + collected);
		lbP2Total.text = "+" + p2Total.ToString("0.0");

		lbCollected.text = "+" + collected;

		gameObject.SetActive(true);
	}

	public void Play1PMode()
	{
		GameplayController2P.instance.ingameUI.ShowConfirmExit(1);
	}

	public void ShowMap2P()
	{
		GameplayController2P.instance.ingameUI.ShowConfirmExit(2);
	}

	public void ShowEveryPlayPrevious()
	{
	}
}
