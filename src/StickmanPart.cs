/*
 * Ties one stickman limb to its rigidbody and hinge, records water and ground contacts on the
 * owning Stickman, and drives the hinge spring toward target angles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StickmanPart : MonoBehaviour
{
	private HingeJoint _hingeJoint;
	public bool CanGetHit = true;
	private bool isOnWater = false;
	private Vector3 _basePosition;


	public HingeJoint HingeJoint
	{
		get 
		{
			return _hingeJoint;
		}
		set 
		{
			_hingeJoint = value;
		}
	}
	public Rigidbody RBody {get;set;}

	public Stickman Stickman {get;set;}

	public string ZAngle {
		// The angle is returned as text by appending an empty string.
		get {return this.transform.localEulerAngles.z + string.Empty;}
	}

	private void Awake()
	{
		_hingeJoint = GetComponent<HingeJoint> ();
		RBody = GetComponent<Rigidbody> ();
		_basePosition = transform.localPosition;
	}

	/// <summary>
	/// Holds the joint at its current angle with a very stiff, undamped spring.
	/// </summary>
	public void SetSpring()
	{
		_hingeJoint.spring = new JointSpring()
		{
			spring = 500000.0f,
			damper = 0.0f,
			targetPosition = _hingeJoint.angle
		};
	}

	public void SetSpring(float springF, float damperF, float targetPositionF)
	{
		// Stops any earlier smoother or spring cycle so it cannot overwrite this target.
		this.StopAllCoroutines ();
		// Targets above 180 move into the signed range, so 270 becomes -90. If the gap still
		// exceeds 180, the spring first aims 90 degrees short for 0.25 s, then at the target. For
		// example, current 100 and target -90 aim first at 0.
		if (targetPositionF > 180.0f)
		{
			targetPositionF -= 360.0f;
		}

		float currentAngle = _hingeJoint.angle;
		if (Mathf.Abs (currentAngle - targetPositionF) > 180.0f) 
		{
			if (targetPositionF < currentAngle) {
				StartCoroutine (SpringSmoother (springF, damperF, targetPositionF + 90.0f, targetPositionF));
			} else {
				StartCoroutine (SpringSmoother (springF, damperF, targetPositionF - 90.0f, targetPositionF));
			}
		} else {
			_hingeJoint.spring = new JointSpring () {
				spring = springF,
				damper = damperF,
				targetPosition = targetPositionF
			};
		}
	}

	IEnumerator SpringSmoother(float springF, float damperF, float targetPositionF1, float targetPositionF2)
	{
		_hingeJoint.spring = new JointSpring () { spring = springF, damper = damperF, targetPosition = targetPositionF1 };
		yield return new WaitForSeconds (0.25f);
		_hingeJoint.spring = new JointSpring () { spring = springF, damper = damperF, targetPosition = targetPositionF2 };
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Ground") 
		{
			if (this.Stickman.EnableSoundHit) 
			{
				SoundManager.instance.PlayerHit ();
			}

			// Ground contact also raises OnWaterCount, but only while CanGetHit is set.
			if (CanGetHit) 
			{
				this.Stickman.IsHit = true;
				this.Stickman.OnWaterCount++;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Water") 
		{
			// The first part to reach water is named on the stickman before the counter rises.
			if (this.Stickman.OnWaterCount == 0) 
			{
				this.Stickman.FirstPartHitWater = this.gameObject.name;
			}
			this.Stickman.OnWaterCount++;
		}
	}

	public void ResetPose()
	{
		this.transform.localPosition = _basePosition;
		if (HingeJoint != null) {
			SetSpring (500000, this.Stickman.DamperForce, HingeJoint.angle);
		}
		StopAllCoroutines ();
	}

	public void SetSpring(JointSpring[] arraySpring)
	{
		StopAllCoroutines ();
		StartCoroutine (SetSpringArray (arraySpring));
	}

	/// <summary>
	/// Cycles through the springs every half second, wrapping around, until StopAllCoroutines ends
	/// it. An empty array throws on the first step.
	/// </summary>
	IEnumerator SetSpringArray(JointSpring[] arraySpring)
	{
		int i = 0;
		while(true)
		{
			this._hingeJoint.spring = arraySpring[i];
			i++;
			if (i >= arraySpring.Length) {
				i = 0;
			}
			yield return new WaitForSeconds (0.5f);
		}
	}

}
