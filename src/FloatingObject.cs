/*
 * Buoyancy inside a Water trigger. Below the fixed surface at y = -50, the body is pushed up with
 * 40 force per unit of depth. At or above it, the velocity is set to a slow sink.
 */
using UnityEngine;

public class FloatingObject : MonoBehaviour 
{
	private Rigidbody rBody;
	private float waterSurfacePos;
	private float force = 40.0f;

	// Use this for initialization
	void Start () 
	{
		rBody = GetComponent<Rigidbody>();
		waterSurfacePos = -50.0f;
	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Water") 
		{
			float diff =  waterSurfacePos - transform.position.y;
			if (diff <= 0.0f) 
			{
				rBody.velocity = new Vector3 (0.0f, -0.1f, 0.0f);
			}
			else 
			{
				rBody.AddForce (Vector3.up * force * diff);
			}
		}

	}
}
