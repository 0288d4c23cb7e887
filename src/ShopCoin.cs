/*
 * Keeps one coin-shop panel across scene loads: the first instance to wake becomes the static
 * instance, and later copies destroy themselves. Show and Hide toggle the panel and hide or
 * restore the touch input of whichever gameplay controller exists. Buy adds coins to the saved
 * total.
 */
using UnityEngine;

public class ShopCoin : MonoBehaviour {

	public static ShopCoin instance;
	public UILabel LabelTitle;

	private GameData gData;

	void Awake()
	{
		if (instance == null) {
			DontDestroyOnLoad(gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}

		gData = GameData.instance;
		gameObject.SetActive(false);
		gameObject.GetComponent<UIPanel>().depth = 100;

		LabelTitle.text = MultiLanguage.MENU_SHOP_COIN[GameConfig.instance.Language];
	}

	public void Show()
	{
		gameObject.SetActive(true);

		// tạm thời ẩn Touch Canvas
		if (GameplayController.instance != null) {
			GameplayController.instance.HideTouchCanvas();
		} else if (GameplayController2P.instance != null) {
			GameplayController2P.instance.HideAllTouch();
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);

		// hiện lại Touch Canvas
		if (GameplayController.instance != null) {
			GameplayController.instance.ShowTouchCanvas();
		} else if (GameplayController2P.instance != null) {
			GameplayController2P.instance.ShowAllTouch();
		}
	}

	/// <summary>
	/// Price is only logged; nothing is charged here. The call does nothing if GameData had no
	/// instance at Awake.
	/// </summary>
	public void Buy(int numCoin, float price)
	{
		Debug.Log("qq  Buy");
		if (gData == null) {
			return;
		}
		Debug.Log("Buy: " + numCoin + " Price: " + price);
		gData.PlayerCoin += numCoin;
	}
}
