/*
 * Shows a crate reward panel with the coin amount and localized texts, and credits that amount to
 * the player when hidden. The video path doubles the amount before crediting.
 */
using UnityEngine;

public class CrateUI : MonoBehaviour
{
    public UILabel labelTitle;

    public UILabel labelDoubleup;

    public UILabel labelNumCoin;

    public UILabel labelDescCoin;

    public GameObject viewVideoButton;

    int currNumCoin;

    public void Show(int numCoin)
    {
        // Kept so Hide can credit it. For example, Show(50) followed by ViewClipDouble credits
        // 100.
        this.currNumCoin = numCoin;
        GameData.instance.CheckInternet(viewVideoButton);
        labelNumCoin.text = $"+ {numCoin}";
        labelDescCoin.text = string.Format(MultiLanguage.INGAME_CONTENT_CRATE[GameConfig.instance.Language],currNumCoin);
        labelTitle.text = MultiLanguage.CRATE_TITLE[GameConfig.instance.Language];
        labelDoubleup.text = MultiLanguage.CRATE_DOUBLEUP[GameConfig.instance.Language];

        gameObject.SetActive(true);
    }
    public void Hide()
    {
        GameData.instance.PlayerCoin += currNumCoin;
        gameObject.SetActive(false);
    }
    public void ViewClipDouble()
    {
        // Doubling has to come before Hide, because Hide adds currNumCoin.
        currNumCoin *= 2;
        FindObjectOfType<VideoPlayAddCoins>().PlayVideo(0);
        Hide();
    }
}
