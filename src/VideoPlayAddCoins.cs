/*
 * Keeps one scene-independent instance that credits coins to the shared game data and, if a reward
 * panel exists, shows it.
 */
using UnityEngine;
using System;


public class VideoPlayAddCoins : MonoBehaviour
{
    public static VideoPlayAddCoins instance;

    void Awake()
    {
        // The first instance survives scene loads, and any later copy destroys itself.
        if(instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else
        {
            if(instance != this)
            {
                Destroy(this.gameObject);
            }
        }
    }

    public void PlayVideo(int gold)
    {

        GameData.instance.PlayerCoin += gold;

        if (FindObjectOfType<RandomRewardUI>() != null)
        {
            // The integer Range excludes its upper bound, so the shown amount is 100 to 199,
            // whatever gold was.
            FindObjectOfType<RandomRewardUI>().Show(UnityEngine.Random.Range(100, 200));
        }
    }
   
}
