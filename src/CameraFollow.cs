/*
 * Moves an orthographic camera after a stickman part in each late update while following is on. It
 * steps by the body's velocity, scaled by a speed factor that ramps up when the target drifts
 * off-centre, and eases the zoom toward the jump height. CameraTo instead tweens position and zoom
 * with iTween. Its per-frame callback keeps the first child camera's size matched to the main
 * camera.
 */
using System.Collections;
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	public Transform target;
	private Camera cameraMain;
	private bool _isFollowTarget;
	private float minOrtho = 25.0f;
	private float _time = 0.1f;
	private float _orthoVelocity;
	private float multiSpeed = 0.5f;
	public bool IsFollowTarget
	{
		get
		{
			return _isFollowTarget; 
		}
		set 
		{
			_isFollowTarget = value;
		}
	}

	void Awake()
	{
		this.cameraMain = GetComponent<Camera> ();
	}

	// Use this for initialization
	void Start () 
	{
		IsFollowTarget = false;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if (target == null) 
		{
			return;
		}

		if (!IsFollowTarget) 
		{
			return;
		}

		float x = 0.0f;
		float y = 0.0f;
		float ortho = cameraMain.orthographicSize;

		var height = GameplayController.instance.GetJumpHeight ();

		if (height <= 0.0f) 
		{
			return;
		}

		// Within a quarter of the view's half-height horizontally, the factor resets to 0.5.
		// Otherwise it eases 10% toward 2 each frame (0.5 becomes 0.65) and takes the sign of the
		// target's side.
		if (Mathf.Abs(target.position.x - transform.position.x) < cameraMain.orthographicSize * 0.25f) 
		{
			multiSpeed = 0.5f;
		} 
		else 
		{
			multiSpeed = Mathf.Lerp (Mathf.Abs (multiSpeed), 2.0f, 0.1f);
			if (target.position.x > transform.position.x) 
			{
				multiSpeed *= 1.0f;
			} 
			else 
			{
				multiSpeed *= -1.0f;
			}
		}

		x = transform.position.x + target.GetComponent<StickmanPart> ().Stickman.Body.RBody.velocity.x * Time.deltaTime * multiSpeed;

		// Vertical tracking stops once the camera sits at or below y = -40.
		if (transform.position.y > -40.0f) 
		{
			y = transform.position.y + target.GetComponent<StickmanPart> ().Stickman.Body.RBody.velocity.y * Time.deltaTime * Mathf.Abs(multiSpeed);
		} 
		else 
		{
			y = transform.position.y;
		}

		// Zoom changes only above 25 units of height, and then only inward: the target is height +
		// 5, capped at the current size.
		if (height > minOrtho) 
		{
			ortho = height + 5.0f;
			if (ortho >= cameraMain.orthographicSize) 
			{
				ortho = cameraMain.orthographicSize;
			}
		}

		transform.position = new Vector3 (x, y, transform.position.z); 
		cameraMain.orthographicSize = Mathf.SmoothDamp (cameraMain.orthographicSize, ortho, ref _orthoVelocity, _time);
		this.transform.GetChild (0).GetComponent<Camera> ().orthographicSize = this.cameraMain.orthographicSize;
	}

	public void CameraTo(Vector2 position, float orthoSize)
	{
		iTween.MoveTo (this.gameObject, new Vector3 (position.x, position.y, this.transform.position.z), 1.0f);
		var ht = new Hashtable ();
		ht.Add ("from",cameraMain.orthographicSize);
		ht.Add("to",orthoSize);
		ht.Add("time",0.5f);
		ht.Add("easetype",iTween.EaseType.easeInOutQuad);
		// onupdate names a method that iTween calls by message with each interpolated value.
		ht.Add ("onupdate","OnCameraMoving");
		iTween.ValueTo (this.gameObject, ht);

	}

	private void OnCameraMoving(float updatingValue)
	{
		cameraMain.orthographicSize = updatingValue;
		this.transform.GetChild (0).GetComponent<Camera> ().orthographicSize = this.cameraMain.orthographicSize;
	}

}
