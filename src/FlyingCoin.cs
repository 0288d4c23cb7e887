/*
 * Adds one coin and plays the pickup sound the first time a stickman part touches this coin, then
 * destroys it. The flag stops repeat triggers before removal.
 */
using UnityEngine;

public class FlyingCoin : MonoBehaviour {
	bool collected;

	void OnTriggerEnter(Collider other)
	{
		if (!collected && other.gameObject.GetComponent<StickmanPart> ()) 
		{
			collected = true;
			SoundManager.instance.CoinPickUp ();
			GameplayController.instance.CoinsCollected += 1;
			Destroy (this.gameObject);
		}
	}
}
