using UnityEngine;

public class UITweenController : MonoBehaviour {

	private TweenPosition twner;

	void Awake()
	{
		twner = GetComponent<TweenPosition>();
	}

	void OnEnable() {
		if (twner == null) {
			twner = GetComponent<TweenPosition>();
		}

		twner.ResetToBeginning();
		twner.PlayForward();
	}
}
