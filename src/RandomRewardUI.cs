/*
 * Runs a random-reward panel. Show raises it to panel depth 100, hides OK and flashes random
 * values from 100 to 500 for seven 0.05 s ticks before showing the real prize. OK adds that prize
 * to the coin total and drops the panel to depth -1.
 */
using UnityEngine;
using System.Collections;

public class RandomRewardUI : MonoBehaviour 
{
	int prize;
	public UILabel labelReward;
	public GameObject OKButton;

	void OnEnable()
	{
		labelReward.text = "--";
	}

	public void Show(int prize)
	{
		gameObject.GetComponent<UIPanel>().depth = 100;
		this.prize = prize;
		StopCoroutine("AnimationPrize");
		StartCoroutine("AnimationPrize", this.prize);
	}

	public void OK()
	{
		GameData.instance.PlayerCoin += prize;
		gameObject.GetComponent<UIPanel>().depth = -1;
	}

	IEnumerator AnimationPrize(int prize)
	{
		float t = 0;
		OKButton.SetActive(false);
		float step = 0.1f;

		while (t < 0.69f)
		{
			t += step;
			labelReward.text = Random.Range(100, 501).ToString("00");
			yield return new WaitForSeconds(0.05f);
		}

		labelReward.text = this.prize.ToString("00");
		OKButton.SetActive(true);
	}
}
