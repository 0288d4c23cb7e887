/*
 * Keeps this prop kinematic after Reset. When a stickman part leaves contact with a start-jump Z
 * angle above interactForce, the prop is released to physics with a leftward impulse of 25 at that
 * part.
 */
using UnityEngine;

public class Chair : InteracObjects 
{
	public override void Reset()
	{
		GetComponent<Rigidbody> ().isKinematic = true;
		base.Reset ();
	}

	void OnCollisionExit(Collision other)
	{
		var otherPart = other.gameObject.GetComponent<StickmanPart> ();
		if (otherPart != null && otherPart.Stickman.StartJumpZAngle > this.interactForce) 
		{
			Vector3 pos = other.transform.position;
			Debug.Log ("hey?");
			GetComponent<Rigidbody> ().isKinematic = false;
			GetComponent<Rigidbody> ().AddForceAtPosition (Vector3.left * 25.0f,pos, ForceMode.Impulse);
		}
	}
}
