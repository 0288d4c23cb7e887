/*
 * Tells a stickman to start a push when one of its body parts enters this object's trigger or
 * collides with it. Both handlers act identically.
 */
using UnityEngine;

public class BoosterJump : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		var otherPart = other.gameObject.GetComponent<StickmanPart> ();
		if (otherPart != null) 
		{
			Debug.Log ("add force");
			otherPart.Stickman.StartPush ();
		}
	}

	void OnCollisionEnter(Collision other)
	{
		var otherPart = other.gameObject.GetComponent<StickmanPart> ();
		if (otherPart != null) 
		{
			Debug.Log ("add force");
			otherPart.Stickman.StartPush ();
		}
	}
}
