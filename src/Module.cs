/*
 * Static helpers for the game side of an Android Java class: they forward ad results into
 * AndroidCustomAPI, ask Java whether a rewarded ad is ready, report show outcomes and ad removal,
 * and map shop indices to coin amounts. InitAndroidCustomAPI has to run before isAdShow, because
 * isAdShow reads the static instance that the component's Awake sets.
 */
using System;
using UnityEngine;
class Module
{
    public static void isAdShow(string adtype)
    {
        // Throws NullReferenceException if no AndroidCustomAPI component has run Awake yet.
        AndroidCustomAPI.instance.OnRewardCall(adtype);
    }

    public static void isAdShowFailed()
    {
        Debug.Log("qq  isAdShowFailed");
        // Creates an instance of the Java class and then calls its static showFailed method
        // through it.
        AndroidJavaObject jc = new AndroidJavaObject("com.studio.shell.assist.SDKAssist");
        jc.CallStatic("showFailed");
    }

    public static void InitAndroidCustomAPI()
    {
        // Awake renames this object to the type name and also marks it persistent, so the
        // DontDestroyOnLoad below repeats that step.
        GameObject go = new GameObject("AndroidCustomAPI");
        go.AddComponent<AndroidCustomAPI>();
        GameObject.DontDestroyOnLoad(go);
    }

    public static void isAdShowWin()
    {
        Debug.Log("xxz, kyxShowWin");
        AndroidJavaObject jc = new AndroidJavaObject("com.studio.shell.assist.SDKAssist");
        jc.CallStatic("showWin");
    }

    public static string getCoinPriceStr(int index)
    {
        string coinStr = "";
        // Indices 0 to 5 give 10000 to 200000. For example, index 2 yields "40000Coins" with no
        // space, and any other index returns an empty string.
        switch (index)
        {
            case 0:
                coinStr = 10000 + "Coins";
                break;
            case 1:
                coinStr = 20000 + "Coins";
                break;
            case 2:
                coinStr = 40000 + "Coins";
                break;
            case 3:
                coinStr = 60000 + "Coins";
                break;
            case 4:
                coinStr = 100000 + "Coins";
                break;
            case 5:
                coinStr = 200000 + "Coins";
                break;
            default:
                break;
        }
        return coinStr;
    }

    public static int getCoinPriceInt(int index)
    {
        int coinInt = 0;
        // This table starts at 1, so index 1 gives 10000 and index 6 gives 200000, while
        // getCoinPriceStr(1) gives "20000Coins". Index 0 or any out-of-range index returns 0.
        switch (index)
        {
            case 1:
                coinInt = 10000;
                break;
            case 2:
                coinInt = 20000;
                break;
            case 3:
                coinInt = 40000;
                break;
            case 4:
                coinInt = 60000;
                break;
            case 5:
                coinInt = 100000;
                break;
            case 6:
                coinInt = 200000;
                break;
            default:
                break;
        }
        return coinInt;
    }
    public static bool isRewardLoaded(string tag)
    {
        Debug.Log("xxz, isAvailable");
        // On any platform other than Android it returns false without touching the Java bridge.
        if (Application.platform != RuntimePlatform.Android)
        {
            return false;
        }
        AndroidJNIHelper.debug = false;
        // The using block disposes the Java class handle after isIncentivizedAvailable returns its
        // boolean for the given tag.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.studio.shell.assist.SDKAssist"))
        {
            return jc.CallStatic<bool>("isIncentivizedAvailable", tag);
        }
    }

    public static void ThrowNull()
    {
        throw new NullReferenceException();
    }

    public static void isRemoveAds()
    {
        Debug.Log("xxz, RemoveAds");
        AndroidJavaObject jc = new AndroidJavaObject("com.studio.shell.assist.SDKAssist");
        jc.CallStatic("onNoAd");
    }
}
