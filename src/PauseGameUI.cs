using UnityEngine;

public class PauseGameUI : MonoBehaviour {
	public GameObject PopUp;
	public GameObject ButtonPause;

	public void Show()
	{
		// dừng thời gian
		Time.timeScale = 0;

		// tạm thời ẩn Touch Canvas cho khỏi bấm nhầm
		if (GameplayController.instance != null) {
			GameplayController.instance.HideTouchCanvas();
		} else if (GameplayController2P.instance != null) {
			GameplayController2P.instance.HideAllTouch();
		}

		PopUp.SetActive(true);
		ButtonPause.SetActive(false);
	}

	public void Hide()
	{
		PopUp.SetActive(false);
		ButtonPause.SetActive(true);

		// hiện lại Touch Canvas
		if (GameplayController.instance != null) {
			GameplayController.instance.ShowTouchCanvas();
		} else if (GameplayController2P.instance != null) {
			GameplayController2P.instance.ShowAllTouch();
		}

		// tiếp tục thời gian
		Time.timeScale = 1;
	}
}
