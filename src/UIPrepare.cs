/*
 * Shows the pre-jump map name and round, and the live jump, distance and flip counts. The map name
 * hides after 1 s. The first-time help stays up for 5 s while the saved FirstTime counter is below
 * 10.
 */
using UnityEngine;

public class UIPrepare : MonoBehaviour 
{
	public UILabel LabelJumpCount;
	public UILabel LabelJumpMeter;
	public UILabel LabelFlipCount;
	public UILabel LabelFlipCoin;
	public UILabel LabelMapName;
	public UILabel LabelMapRound;
	public GameObject HelpFirstTime;

	public void ShowMapInfo(string mapName, int round)
	{
		LabelMapName.gameObject.SetActive(true);
		LabelMapName.text = mapName;
		LabelMapRound.text = MultiLanguage.INGAME_ROUND[GameConfig.instance.Language] + " " + round;

		if (GameData.instance.FirstTime < 10) {
			HelpFirstTime.SetActive(true);
			Invoke("HideHelpFirstTime", 5);
		} else {
			HideHelpFirstTime();
		}

		Invoke ("HideMapInfo", 1);
	}

	public void ShowGameProgressInfo(int jumpCounts, float meters, float flip)
	{
		LabelJumpCount.text = jumpCounts + "";
		LabelJumpMeter.text = meters + "m";

		LabelFlipCount.text = flip + "";
		// Flip coins are half the flips, truncated: 5 flips show 2.
		LabelFlipCoin.text = (int)(flip * 0.5f) + "";
	}

	void HideMapInfo()
	{
		LabelMapName.gameObject.SetActive(false);
	}

	void HideHelpFirstTime()
	{
		HelpFirstTime.SetActive(false);
	}
}
