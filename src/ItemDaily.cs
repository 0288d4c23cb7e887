/*
 * Fills one daily-bonus cell with a day label, a prize label and a tick that shows whether that
 * reward was taken.
 */
using UnityEngine;

public class ItemDaily : MonoBehaviour
{
    public UILabel labelDay;
    public UILabel labelPrize;
    public GameObject tickIcon;

    public void SetItem(int day, int prize, bool rewarded)
    {
        var lang = GameConfig.instance.Language;

        // Day -1 marks today's cell, with the today text in green and a darker prize label; any
        // other value shows the day text followed by the number.
        if (day == -1)
        {
            labelDay.color = new Color32(22, 167, 14, 255);
            labelDay.text = MultiLanguage.MENU_TODAY[lang];
            labelPrize.color = new Color32(50, 50, 50, 255);
        }
        else
        {
            labelDay.color = new Color32(50, 50, 50, 255);
            labelDay.text = MultiLanguage.MENU_DAY[lang] + string.Empty + day;
            labelPrize.color = new Color32(100, 100, 100, 255);
        }
        labelPrize.text = string.Empty + prize;

        if (rewarded)
        {
            tickIcon.SetActive(true);
        }
        else
        {
            tickIcon.SetActive(false);
        }
    }
}
