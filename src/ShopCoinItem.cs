/*
 * Shows one coin pack's amount and price. When tapped, it registers itself as the purchase
 * handler's listener and requests the pack's product id. The success callback only sets a flag,
 * which Update consumes on a later frame to play a thank-you sound.
 */
using UnityEngine;

public class ShopCoinItem : MonoBehaviour
  ,listener.shopcoinsListener
{
	public ShopCoin shopCoin;
	public int numCoin;
	public float price;
	public UILabel LabelNumCoin;
	public UILabel LabelPrice;
	public string skuname;
	private bool ispurchasesucess;
	// Use this for initialization
	void Start () 
	{
		ispurchasesucess = false;
		LabelNumCoin.text = numCoin + "";
		LabelPrice.text = price + "$";
	}

	// Update is called once per frame
	void Update () {
		if(ispurchasesucess){
			ispurchasesucess = false;
			SoundManager.instance.ThanksPurchase();
		}
	}
	public void Buy()
	{
		PurchaseInappHandler.Instance.setShopcoinListner(this);
		PurchaseInappHandler.Instance.Purchase(skuname);
	}

	public void onSuccessPurchase(){
		ispurchasesucess = true;
	}
		
}
