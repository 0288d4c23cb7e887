/*
 * Fills one stickman entry in the character list and handles taps on it. SetItem writes the name,
 * translated stat captions and price, picks the icon by id, and maps the numeric difficulty, jump
 * and rotation values to text. SelectItem either buys a locked stickman or spawns the owned one
 * and closes the list.
 */
using UnityEngine;

public class StickmanItem : ShopItem 
{
	public int connectedID;
	public UISprite stickIconBG;
	public UISprite stickNameBG;
	public UISprite stickIcon;
	public UILabel stickName;
	public UILabel stickDesc;
	public UILabel Difficulty;
	public UILabel Jump;
	public UILabel Rotate;
	public UILabel stickPrice;

	public UILabel lbDiff;
	public UILabel lbJump;
	public UILabel lbRotate;

	public GameObject Lock;

	public void SetItem(int connectedID, string name, int diff, int jump, int rot, string desc)
	{
		this.connectedID = connectedID;
		stickName.text = name;
		// The desc parameter is not used; the description label is cleared on every call.
		stickDesc.text =  string.Empty;

		int Language = GameplayController.instance.gConfig.Language;

		lbDiff.text = MultiLanguage.INGAME_DIFFICULTY[Language] + ":";
		lbJump.text = MultiLanguage.INGAME_JUMPTYPE[Language] + ":";
		lbRotate.text = MultiLanguage.INGAME_ROTATE[Language] + ":";

		price = GameData.instance.GetStickmanPrice(this.connectedID);
		stickPrice.text = price + "";

		// Ids 0 to 11 have icons; any other id keeps whatever sprite the icon already had.
		switch (this.connectedID) {
		case 0: stickIcon.spriteName = "simple" ; break;
		case 1: stickIcon.spriteName = "fat"; break;
		case 2: stickIcon.spriteName = "zombie"; break;
		case 3: stickIcon.spriteName = "female"; break;
		case 4: stickIcon.spriteName = "bodybuilder"; break;
		case 5: stickIcon.spriteName = "bussinessman"; break;
		case 6: stickIcon.spriteName = "worker"; break;
		case 7: stickIcon.spriteName = "firefighter"; break;
		case 8: stickIcon.spriteName = "mummy"; break;
		case 9: stickIcon.spriteName = "santa"; break;
		case 10: stickIcon.spriteName = "farmer"; break;
		case 11: stickIcon.spriteName = "student"; break;
		}

		stickIcon.MakePixelPerfect();

		// A diff outside 0 to 2 leaves the previous difficulty text in place.
		switch (diff) {
		case 0: Difficulty.text = MultiLanguage.DIFFICULTY_EASY[Language]; break;
		case 1: Difficulty.text = MultiLanguage.DIFFICULTY_MEDIUM[Language]; break;
		case 2: Difficulty.text = MultiLanguage.DIFFICULTY_HARD[Language]; break;
		}
		// Jump and rotation use the same bands: below 4, 4 to 6, above 6. For example, jump 5
		// gives JUMP_LEAPING and rot 7 gives ROTATE_BLOODYFAST.
		if (jump < 4) {
			Jump.text = MultiLanguage.JUMP_UNSTABLE[Language];
		} else if (jump > 6) {
			Jump.text = MultiLanguage.JUMP_ATHLETIC[Language];
		} else {
			Jump.text = MultiLanguage.JUMP_LEAPING[Language];
		}
		if (rot < 4) {
			Rotate.text = MultiLanguage.ROTATE_SLUGGISH[Language];
		} else if (rot > 6) {
			Rotate.text = MultiLanguage.ROTATE_BLOODYFAST[Language];
		} else {
			Rotate.text = MultiLanguage.ROTATE_NORMAL[Language];
		}

		// Locked stickmen and owned but unselected ones share the plain frames; only the owned one
		// matching the current stickman id gets the highlighted frames.
		if (!GameData.instance.CheckHasStickman(this.connectedID)) {
			stickIconBG.spriteName = "khung-nv";
			stickNameBG.spriteName = "ten-trick";
			Lock.gameObject.SetActive(true);
		} else {
			Lock.gameObject.SetActive(false);
			if (GameConfig.instance.currentStickmanID == this.connectedID) {
				stickIconBG.spriteName = "chonnv1";
				stickNameBG.spriteName = "chonnv";
			} else {
				stickIconBG.spriteName = "khung-nv";
				stickNameBG.spriteName = "ten-trick";
			}
		}
	}

	public void SelectItem()
	{
		if (!GameData.instance.CheckHasStickman(connectedID)) {
			BuyItem();
		} else {
			GameplayController.instance.SpawnNewStickman (connectedID);
			GameplayController.instance.IngameUI.HideSticksList ();
		}
	}

	/// <summary>
	/// Buys only when the balance covers price, and otherwise does nothing. After a purchase only
	/// the lock is hidden; the frame sprites wait for the next SetItem.
	/// </summary>
	public void BuyItem()
	{
		if (GameData.instance.PlayerCoin >= price) {				
			GameData.instance.PlayerCoin -= price;
			GameData.instance.UnlockStickman(connectedID);
			Lock.gameObject.SetActive(false);
		}
	}
}
