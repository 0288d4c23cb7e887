/*
 * Shows a row of daily reward items with the days before the current bonus index flagged as passed
 * and the current day marked specially, then adds that day's coins to PlayerCoin when collected
 * and fades the panel out.
 */
using UnityEngine;

public class DailyBonusUI : MonoBehaviour
{
    int[] listPrize = new int[] { 250, 500, 750, 1000, 1250, 1500 };

    public ItemDaily[] itemList;

    private int bonus;

    public BoxCollider CollectButton;

    public void Show(int bonus)
    {
        this.bonus = bonus;

        for (int i = 0; i < itemList.Length; i++)
        {
            if (i == bonus)
            {
                // Today's slot gets -1 in place of its day number. For example, bonus 2 flags
                // slots 0 and 1 as passed, gives slot 2 the -1, and shows 4, 5 and 6 on slots 3 to
                // 5. itemList must not be longer than listPrize's six entries.
                itemList[i].SetItem(-1, listPrize[i], i < bonus);
            }
            else
            {
                itemList[i].SetItem(i + 1, listPrize[i], i < bonus);
            }
        }

        gameObject.SetActive(true);
    }

    public void StartHide()
    {
        // bonus must lie in 0 to 5, the range of listPrize. The button's collider is then switched
        // off so it can't be pressed again during the fade.
        GameData.instance.PlayerCoin += listPrize[bonus];
        CollectButton.enabled = false;
        GetComponent<TweenAlpha>().ResetToBeginning();
        GetComponent<TweenAlpha>().PlayForward();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
