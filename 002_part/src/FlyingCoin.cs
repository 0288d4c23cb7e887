using UnityEngine;

public class FlyingCoin : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent<StickmanPart> ()) 
		{
			SoundManager.instance.CoinPickUp ();
			GameplayController.instance.CoinsCollected += 1;
			Destroy (this.gameObject);
		}
	}
}
