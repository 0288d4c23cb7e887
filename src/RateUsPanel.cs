/*
 * Shows a rate prompt with a scale tween on every second ShowRate call while the stored flag
 * allows it. Rate opens the store page, stores 2 and grants 1000 coins, while Never stores 1. The
 * single instance persists across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;


public class RateUsPanel : MonoBehaviour
{
    public static RateUsPanel instance;
    public GameObject group;
    public TweenScale tweener;
    /// <summary>
    /// Lives only for the session and resets to 0 each time the prompt is shown.
    /// </summary>
    int rateCount;
    public int RateInt
    {
        get
        {
            return PlayerPrefs.GetInt("RateInt", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RateInt", value);
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
	
    public void ShowRate() {
        Debug.Log("qq  rate");
        // Only the default 0 lets the call count toward showing the prompt; after Never (1) or
        // Rate (2) it returns here.
        if (RateInt != 0) {
            return;
        }
        rateCount++;
        Debug.Log("qq  ++");
        if (rateCount >= 2) {
            rateCount = 0;
            group.SetActive(true);
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }
    }

    public void Rate() {
        Application.OpenURL("http://app.mi.com/details?id=com.jdigamestudio.stickmanflipdiving.km");       
        RateInt = 2;
        GameData.instance.PlayerCoin += 1000;
        group.SetActive(false);
    }

    public void Never() {
        RateInt = 1;
        group.SetActive(false);
    }

    public void HideRate() {
        group.SetActive(false);
    }
}
