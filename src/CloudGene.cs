/*
 * Scatters every child to a random integer local position, with x in [-150, 150) and y in [-45,
 * 150), at start or on demand.
 */
using UnityEngine;

public class CloudGene : MonoBehaviour {
	// Use this for initialization
	void Start () {
		RePosition ();
	}

	public void RePosition()
	{
		for (int i = 0; i < this.transform.childCount; i++) 
		{
			this.transform.GetChild (i).localPosition = new Vector3 (Random.Range (-150, 150), Random.Range (-45, 150), 0.0f);
		}
	}
}
