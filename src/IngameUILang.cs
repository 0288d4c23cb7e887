/*
 * Sets the single-player in-game labels to one language by indexing each MultiLanguage table with
 * the same number. These cover stats, results, the exit confirmation, pause menu, help hints,
 * new-record badges and the save-me prompt. The tuck-name label is the exception: ShowLabel leaves
 * it alone, and ChangeTuckName writes a caller-supplied string into it.
 */
using UnityEngine;

public class IngameUILang : MonoBehaviour 
{
	public UILabel lbJumps;
	public UILabel lbTotalFlips;
	public UILabel lbSelectTricks;
	public UILabel lbSelectStickmans;
	/// <summary>
	/// ShowLabel does not set this label; only ChangeTuckName does, so its text does not follow a
	/// language change.
	/// </summary>
	public UILabel lbTuckName;

	public UILabel lbJumpsDone;
	public UILabel lbTotalFlipsDone;
	public UILabel lbJumpsDoneB;
	public UILabel lbTotalFlipsDoneB;
	public UILabel lbCollected;
	public UILabel lbFromFlips;
	public UILabel lbViewVideo;

	public UILabel lbTitleExit;
	public UILabel lbContentExit;
	public UILabel lbConfirmExit;
	public UILabel lbContinue;

	public UILabel lbPauseTitle;
	public UILabel lbPauseResume;
	public UILabel lbPauseMenu;
	
	public UILabel lbHelpJump;
	public UILabel lbHelpTuck;

	public UILabel lbNewRecord1;
	public UILabel lbNewRecord2;
	
	public UILabel lbsavemeVideo;
	public UILabel lbtitleSaveme;

	public void ShowLabel(int language)
	{
		lbJumps.text = MultiLanguage.INGAME_JUMPS[language];
		lbTotalFlips.text = MultiLanguage.INGAME_TOTALFLIPS[language];
		lbSelectTricks.text = MultiLanguage.INGAME_SELECT_TRICK[language];
		lbSelectStickmans.text = MultiLanguage.INGAME_SELECT_STICKMAN[language];

		// The result screen reuses the jump, flip and best strings, so the count labels and both
		// best labels share text with other parts of the screen.
		lbJumpsDone.text = MultiLanguage.INGAME_JUMPS[language];
		lbTotalFlipsDone.text = MultiLanguage.INGAME_FLIPS[language];
		lbJumpsDoneB.text = MultiLanguage.INGAME_BEST[language];
		lbTotalFlipsDoneB.text = MultiLanguage.INGAME_BEST[language];
		lbCollected.text = MultiLanguage.INGAME_COLLECTED[language];
		lbFromFlips.text = MultiLanguage.INGAME_FROMFLIPS[language];
		lbViewVideo.text = MultiLanguage.INGAME_VIEW_VIDEO[language];

		lbTitleExit.text = MultiLanguage.INGAME_TITLE_EXIT[language];
		lbContentExit.text = MultiLanguage.INGAME_CONTENT_EXIT[language];
		lbConfirmExit.text = MultiLanguage.INGAME_EXIT[language];
		lbContinue.text = MultiLanguage.INGAME_CONTINUE[language];

		lbPauseTitle.text = MultiLanguage.MENU_PAUSETITLE[language];
		lbPauseResume.text = MultiLanguage.MENU_RESUME[language];
		lbPauseMenu.text = MultiLanguage.MENU_TOMENU[language];
		lbHelpJump.text = MultiLanguage.MENU_HELPJUMP[language];
		lbHelpTuck.text = MultiLanguage.MENU_HELPTUCK[language];

		lbNewRecord1.text = MultiLanguage.INGAME_NEWRECORD[language];
		lbNewRecord2.text = MultiLanguage.INGAME_NEWRECORD[language];
		
		// The save-me panel reuses the view-video string.
		lbsavemeVideo.text = MultiLanguage.INGAME_VIEW_VIDEO[language];
		lbtitleSaveme.text = MultiLanguage.INGAME_SAVEME[language];
	}

	/// <summary>
	/// Writes name as given, without any lookup in the language tables.
	/// </summary>
	public void ChangeTuckName(string name)
	{
		lbTuckName.text = name;
	}
}
