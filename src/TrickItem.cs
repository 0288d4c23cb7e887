/*
 * Fills one trick entry in the trick list and handles taps on it. SetItem writes name, description
 * and price, greys the description of locked tricks, and highlights the name background of the
 * owned trick that is currently selected. It then picks the icon by id. SelectItem buys a locked
 * trick when coins suffice, or loads the owned one and closes the list.
 */
using UnityEngine;

public class TrickItem : ShopItem {
	public int connectedID;
	public UILabel tuckName;
	public UILabel tuckDesc;
	public UISprite tuckIcon;
	public GameObject lockIcon;
	public UISprite tuckNameBG;
	public UILabel tuckPrice;

	public void SetItem(int connectedID, string name, string desc, byte state)
	{
		this.connectedID = connectedID;
		tuckName.text = name;
		tuckDesc.text = desc;

		price = GameData.instance.GetTuckPrice(this.connectedID);
		tuckPrice.text = price + "";

		//set state
		if (!GameData.instance.CheckHasTuck (this.connectedID)) {
			lockIcon.SetActive (true);
			// Locked descriptions use grey 148; owned ones use the darker 74, the same value
			// SelectItem applies after a purchase.
			tuckDesc.color = new Color32 (148, 148, 148, 255);
		} else {
			lockIcon.SetActive (false);
			tuckDesc.color = new Color32 (74, 74, 74, 255);

			if(GameConfig.instance.currentTuckID == connectedID) {
				tuckNameBG.spriteName = "chonnv";
			} else {
				tuckNameBG.spriteName = "ten-trick";
			}
		}

		string sprName = string.Empty;

		// Ids outside 0 to 21 leave sprName empty. Several pairs share one icon, e.g. 14 and 15.
		switch (connectedID) {
			case 0: sprName = "fontflip"; break;
			case 1: sprName = "Fontflip-Pike"; break;
			case 2: sprName = "Reverse-fontflip"; break;
			case 3: sprName = "Reverse fontflip pike"; break;
			case 4: sprName = "backflip"; break;
			case 5: sprName = "Backflip-Pike"; break;
			case 6: sprName = "layout-backflip"; break;
			case 7: sprName = "Reverse-backflip"; break;
			case 8: sprName = "Reverse-backflip-pike"; break;
			case 9: sprName = "xout"; break;
			case 10: sprName = "grab"; break;
			case 11: sprName = "candle"; break;
			case 12: sprName = "strainght-dive"; break;
			case 13: sprName = "bomb"; break;
			case 14: sprName = "gainer"; break;
			case 15: sprName = "gainer"; break;
			case 16: sprName = "reverse-gainer"; break;
			case 17: sprName = "reverse-gainer"; break;
			case 18: sprName = "rusian"; break;
			case 19: sprName = "rusian"; break;
			case 20: sprName = "reverse-rusian"; break;
			case 21: sprName = "reverse-rusian"; break;
		}

		tuckIcon.spriteName = sprName;
		tuckIcon.MakePixelPerfect();
	}

	public void SelectItem()
	{
		if (!GameData.instance.CheckHasTuck (connectedID)) {
			// The buy branch only unlocks; the trick is not loaded until a second tap.
			if (GameData.instance.PlayerCoin >= price) {
				GameData.instance.PlayerCoin -= price;
				GameData.instance.UnlockTuck (connectedID);
				lockIcon.SetActive (false);
				tuckDesc.color = new Color32 (74, 74, 74, 255);
			}
		} else {
			GameplayController.instance.LoadPlayerTuck (connectedID);
			GameplayController.instance.IngameUI.HideTrickList ();
		}
	}
}
