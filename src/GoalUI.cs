/*
 * Fills the goal panel from the current goal and the stored progress, toggles the completion tick,
 * and slides the panel in. TweenBackGoal slides it back out by reversing the same tween.
 */
using UnityEngine;

public class GoalUI : MonoBehaviour
{
    public TweenPosition goaltweener;
    public UILabel goalReward;
    public UILabel goalDesc;
    public GameObject tickIcon;

    public void ShowGoal()
    {
        Goal cGoal = GameData.instance.CurrentPlayerGoal;
        goalReward.text = cGoal.Reward + "";
        goalDesc.text = cGoal.Description + "\n" + cGoal.GetAmountDescription(GameData.instance.PlayerGoalProgress);
        if (cGoal.CheckForComplete(GameData.instance.PlayerGoalProgress))
        {
            tickIcon.SetActive(true);
        }
        else
        {
            tickIcon.SetActive(false);
        }

        // Resetting first makes the slide replay from the start even if the tween had already
        // finished.
        goaltweener.ResetToBeginning();
        goaltweener.PlayForward();
    }

    public void TweenBackGoal()
    {
        goaltweener.PlayReverse();
    }
}
