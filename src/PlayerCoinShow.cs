/*
 * Displays the coin total, setting it at once when unchanged and otherwise counting up to it in a
 * coroutine with a coin sound per step.
 */
using UnityEngine;
using System.Collections;

public class PlayerCoinShow : MonoBehaviour 
{
	public UILabel LabelPlayerCoin;

	void OnEnable()
	{
		UpdatePlayerCoin(GameData.instance.PlayerCoin, GameData.instance.PlayerCoin);
	}

	public void UpdatePlayerCoin(long oldCoin, long newCoin)
	{
		if (oldCoin == newCoin) {
			LabelPlayerCoin.text = newCoin + "";
			return;
		}

		StopAllCoroutines();
		StartCoroutine(CoinUpdateAnimation(oldCoin, newCoin));
	}

	IEnumerator CoinUpdateAnimation(long oldCoin, long newCoin) 
	{
		long space = newCoin - oldCoin;
		// Step is gap × frame time × 2, at least 1: a gap of 100 at 0.02 s steps by 4. A drop in
		// coins skips the loop and sets the final value directly.
		long step = Mathf.RoundToInt(space * Time.deltaTime * 2);

		if(step < 1) {
			step = 1;
		}

		while (oldCoin < newCoin) {
			oldCoin += step;
			SoundManager.instance.AnXu();
			LabelPlayerCoin.text = oldCoin + "";
			yield return new WaitForFixedUpdate ();
        }

		LabelPlayerCoin.text = newCoin + "";
		yield return null;
	}

	public void OpenShopCoin() {
		ShopCoin.instance.Show ();
	}

}
