/*
 * Floats a stickman part. While it is in Water and its stickman has at least twelve water hits,
 * the part's velocity is zeroed and it is pushed up on each physics step. Force drops to 2000 on
 * leaving a trigger, and resets to 4000 unless the stickman is in DONEJUMP.
 */
using UnityEngine;
public class StickmanHeadFloat : MonoBehaviour
{
	private StickmanPart thisStickManPart;
	private float force = 4000f;

	// Use this for initialization
	void Start()
	{
		thisStickManPart = this.GetComponent<StickmanPart> ();
	}

	void OnTriggerStay(Collider other)
	{
		if (thisStickManPart.Stickman.stickState != StickmanState.DONEJUMP) 
		{
			force = 4000f;
		}

		if (other.gameObject.tag == "Water" && thisStickManPart.Stickman.OnWaterCount >= 12) 
		{
			thisStickManPart.RBody.velocity = new Vector3 (0f,0f,0f);
			thisStickManPart.RBody.AddForce(Vector3.up * force);
		}
	}

	void OnTriggerExit(Collider other)
	{
		force = 2000f;
		thisStickManPart.Stickman.ZeroVelocity ();
	}
}
