/*
 * Sets the main menu's play-mode, map-select and random-reward labels to one language by indexing
 * MultiLanguage tables with the given number, which must be in range for each table.
 */
using UnityEngine;

public class MenuUILang : MonoBehaviour 
{
	public UILabel lb1Play;
	public UILabel lb2Play;
	public UILabel lbSelectMap;
	public UILabel lbRandomReward;
	public UILabel lbRandomOK;

	public void ShowLabel(int language)
	{
		lb1Play.text = MultiLanguage.MENU_1PLAYER[language];
		lb2Play.text = MultiLanguage.MENU_2PLAYERS[language];
		lbSelectMap.text = MultiLanguage.MENU_SELECT_MAP[language];

		lbRandomReward.text = MultiLanguage.MENU_REWARD[language];
		lbRandomOK.text = MultiLanguage.MENU_OK[language];
	}
}
