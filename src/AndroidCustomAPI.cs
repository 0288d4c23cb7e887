/*
 * Receives rewarded-ad results as a type string and passes each recognised type to the success
 * method of a matching UI singleton. Awake stores the component in the static instance, renames
 * its GameObject to the type name and keeps it across scene loads.
 */
using UnityEngine;
using System;

public class AndroidCustomAPI : MonoBehaviour
{
    public static AndroidCustomAPI instance;

    private void Awake()
    {
        instance = this;
        gameObject.name = this.GetType().ToString();
        GameObject.DontDestroyOnLoad(this);
    }

    public void OnRewardCall(string adtype)
    {
        Debug.Log("qq  AndroidCustomAPI.OnRewardCallback(), adtype is " + adtype);
        // Matching is exact and case-sensitive. An unknown type, or "Golden", only logs, and a
        // null adtype throws at Equals.
        if (adtype.Equals("WatchVideo"))
        {
            Debug.Log("");
            MenuUI.Instance.callsuccesswatchvideo();

        }
        if (adtype.Equals("SaveMe"))
        {
            Debug.Log("");
            SaveMeUI.Instance.callsuccesssaveme();

        }
        if (adtype.Equals("ViewVideo"))
        {
            Debug.Log("");
            UIDoneJump.Instance.callsuccessviewvideo();
        }
        if (adtype.Equals("Golden"))
            Debug.Log("");
    }

    public void OnTestCall(string str)
    {
    }

}
