/*
 * One entry of the map list. SetItem binds it to a map id, shows the price, name and icon, and
 * shows either a select or a buy button depending on ownership. Selecting hands the id to
 * MenuUI.Play, and buying spends coins and unlocks the map in GameData.
 */
using UnityEngine;

public class MapItem : ShopItem {
    public MenuUI menuUI;
    public int ConnectedID;
    public GameObject Select;
    public GameObject Buy;
    public UILabel LabelName;
    public UILabel LabelPrice;
    public UISprite mapIcon;

    public void SetItem(int id, MenuUI menuUI)
    {
        this.ConnectedID = id;
        this.price = GameData.instance.GetMapPrice(ConnectedID);
        this.LabelPrice.text = price + string.Empty;
        this.LabelName.text = GameData.instance.GetMapName(ConnectedID);
        // menuUI must be set here before SelectMap can run.
        this.menuUI = menuUI;

        if (GameData.instance.CheckHasMap(ConnectedID))
        {
            Select.SetActive(true);
            Buy.SetActive(false);
        }
        else
        {
            Select.SetActive(false);
            Buy.SetActive(true);
        }
        // Ids 0 to 9 each have an icon sprite; any other id keeps the sprite the prefab had.
        switch (ConnectedID)
        {
            case 0 :
                mapIcon.spriteName = "nhaybuc";
                break;
            case 1:
                mapIcon.spriteName = "haidang";
                break;
            case 2:
                mapIcon.spriteName = "kinhkhicau";
                break;
            case 3:
                mapIcon.spriteName = "tree";
                break;
            case 4:
                mapIcon.spriteName = "day";
                break;
            case 5:
                mapIcon.spriteName = "daydu";
                break;
            case 6:
                mapIcon.spriteName = "vachnui";
                break;
            case 7:
                mapIcon.spriteName = "cang";
                break;
            case 8:
                mapIcon.spriteName = "laudai";
                break;
            case 9:
                mapIcon.spriteName = "xe";
                break;
        }

        mapIcon.MakePixelPerfect();
    }

    public void SelectMap()
    {
        menuUI.Play(ConnectedID);
    }

    public void BuyMap()
    {
        // With too few coins nothing happens. Otherwise the coins are deducted, the map is
        // unlocked, and this item switches to its select button in place without rebuilding the
        // list.
        if (GameData.instance.PlayerCoin >= price)
        {
            GameData.instance.PlayerCoin -= price;
            GameData.instance.UnlockMap(ConnectedID);
            Select.SetActive(true);
            Buy.SetActive(false);
        }
    }
} // MapItem
