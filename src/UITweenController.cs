/*
 * Restarts this object's TweenPosition from the beginning each time the object is enabled.
 */
using UnityEngine;

public class UITweenController : MonoBehaviour {

	private TweenPosition tweener;

	void Awake()
	{
		tweener = GetComponent<TweenPosition>();
	}

	void OnEnable() {
		if (tweener == null) {
			tweener = GetComponent<TweenPosition>();
		}

		tweener.ResetToBeginning();
		tweener.PlayForward();
	}
}
