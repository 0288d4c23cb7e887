/*
 * Main menu controller that does its setup on scene load. Awake restores the sound button, reopens
 * the main menu or a map list from GameConfig.MenuLoadStage, resets the daily video count on a new
 * day, and offers the daily bonus once per calendar day. Play sends a chosen map to the one-player
 * or two-player scene. Actions queued on ExecuteOnMainThread, such as the video reward, run later
 * from Update.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MenuUI : MonoBehaviour
{
    public UISprite soundSpr;
    private GameConfig gConfig;
    private GameData gData;
    public MenuUILang menuLang;
    public MapUI MapUI;
    public DailyBonusUI dbonusUI;
    private int coinCount;
    private bool isFull;
    /// <summary>
    /// Static reference set in Awake to the most recently woken instance.
    /// </summary>
    public static MenuUI Instance;

    void Awake()
    {
        MenuUI.Instance = this;
        gConfig = GameConfig.instance;
        gData = GameData.instance;

        ShowAdmob.Instance.showBanner();
        if (gConfig.isSound)
        {
            soundSpr.spriteName = "button-sound";
        }
        else
        {
            soundSpr.spriteName = "button-sound-1";
        }
        menuLang.ShowLabel(gConfig.Language);
        switch (gConfig.MenuLoadStage)
        {
            case 0:
                SoundManager.instance.ReadTitle();
                break;
            case 1:
                MapUI.ShowMapUI1P();
                break;
            case 2:
                MapUI.ShowMapUI2P();
                break;
        }
        SoundManager.instance.OnBGMusic();

        // DayWatchVideo is stored as day:month:year:count, and each part is parsed separately.
        int d = int.Parse(gData.DayWatchVideo.Split(':')[0]);
        int m = int.Parse(gData.DayWatchVideo.Split(':')[1]);
        int y = int.Parse(gData.DayWatchVideo.Split(':')[2]);
        int c = int.Parse(gData.DayWatchVideo.Split(':')[3]);

        // Only the date is kept, at midnight, so the comparisons below work by calendar day.
        DateTime currentDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        DateTime oldDate = new DateTime(y, m, d);
        // On a later day the watch count resets to 0; otherwise the stored count is kept. The
        // stored date is always rewritten as today.
        gData.DayWatchVideo = currentDate.Day + ":" + currentDate.Month + ":" + currentDate.Year + ":" + (currentDate > oldDate ? 0 : c);

        // SOUND
        if (gConfig.isSound)
        {
            Debug.Log("sound on");
            gConfig.isSound = true;
            soundSpr.spriteName = "button-sound";
            SoundManager.instance.OnBGMusic();
        }
        else
        {
            Debug.Log("sound off");
            gConfig.isSound = false;
            soundSpr.spriteName = "button-sound-1";
            SoundManager.instance.source.Stop();
            SoundManager.instance.OffBGMusic();
        }

        // Replay
        if (gConfig.isReplay == true)
        {
            gConfig.isReplay = true;
        }
        else
        {
            gConfig.isReplay = false;
        }

        // CurrentDailyBonus uses the same day:month:year layout, with the last part being the next
        // reward slot.
        int days = int.Parse(gData.CurrentDailyBonus.Split(':')[0]);
        int months = int.Parse(gData.CurrentDailyBonus.Split(':')[1]);
        int years = int.Parse(gData.CurrentDailyBonus.Split(':')[2]);
        int currentDay = int.Parse(gData.CurrentDailyBonus.Split(':')[3]);

        DateTime _oldDate = new DateTime(years, months, days);

        Debug.Log(currentDate.ToString());
        Debug.Log(_oldDate.ToString());

        // The bonus UI gets the current slot, then the slot advances and wraps after 5 back to 0,
        // so slots 0 to 5 repeat. Saving today's date stops a second showing on the same day.
        if (currentDate > _oldDate)
        {
            dbonusUI.Show(currentDay);
            currentDay = currentDay + 1;
            if (currentDay > 5)
                currentDay = 0;
            gData.CurrentDailyBonus = currentDate.Day + ":" + currentDate.Month + ":" + currentDate.Year + ":" + currentDay;
        }

    }

    public void Play(int id)
    {
        SoundManager.instance.ButtonPlayer();
        gConfig.currentMapID = id;
        // PrevLoad MenuGame marks a fresh start from the menu. Stage 1 or 2 chooses the scene; any
        // other stage only stores the map id.
        GameData.instance.PrevLoad = LoadType.MenuGame;
        if (gConfig.MenuLoadStage == 1)
        {
            Play1P();
        }
        else if (gConfig.MenuLoadStage == 2)
        {
            Play2P();
        }

    }

    public void Play1P()
    {
        SoundManager.instance.OffBGMusic();
        // timeScale is reset to 1 before the gameplay scene loads.
        Time.timeScale = 1f;
        GameData.instance.LoadType = LoadType.OnePlayer;
        AutoFade.LoadLevel("StickManDiving", .5f, 0, Color.clear);
    }

    public void Play2P()
    {
        SoundManager.instance.OffBGMusic();
        Time.timeScale = 1f;
        GameData.instance.LoadType = LoadType.TwoPlayers;
        AutoFade.LoadLevel("StickManDiving2P", .5f, 0, Color.clear);
    }

    public void Replay()
    {
    }

    /// <summary>
    /// Shared by all instances. Callers lock it, so other threads can enqueue work while Update
    /// drains it on Unity's main thread.
    /// </summary>
    public static Queue<Action> ExecuteOnMainThread = new Queue<Action>();

    public void callsuccesswatchvideo()
    {
        Debug.Log("qq  callsuccesswatchvideo");
        lock (ExecuteOnMainThread)
        {
            // The reward work runs later in Update rather than on the calling thread, so
            // FindObjectOfType and the video call happen on the main thread. The count goes up by
            // one and the stored date becomes today.
            ExecuteOnMainThread.Enqueue(() =>
            {
                int count = int.Parse(gData.DayWatchVideo.Split(':')[3]);
                DateTime currentDate = DateTime.Now;
                count = count + 1;

                FindObjectOfType<VideoPlayAddCoins>().PlayVideo(0);

                gData.DayWatchVideo = currentDate.Day + ":" + currentDate.Month + ":" + currentDate.Year + ":" + count;
            });
        }

    }

    public void Sound()
    {
        // Toggles sound; turning it off also stops SoundManager's source as well as the background
        // music.
        if (gConfig.isSound)
        {

            gConfig.isSound = false;
            soundSpr.spriteName = "button-sound-1";
            SoundManager.instance.source.Stop();
            SoundManager.instance.OffBGMusic();
        }
        else
        {
            gConfig.isSound = true;
            soundSpr.spriteName = "button-sound";
            SoundManager.instance.OnBGMusic();
        }

    }

    public void ReplayButton()
    {
        if (gConfig.isReplay == true)
        {
            gConfig.isReplay = false;
        }
        else
        {

            gConfig.isReplay = true;
        }

    }

    public void MoreGames()
    {

    }

    public void Exit()
    {
        Application.Quit();
    }

    public void ButtonSetting()
    {

    }

    private void Update()
    {
        // Holding the lock while draining makes other threads wait until every queued action has
        // run.
        lock (ExecuteOnMainThread)
        {
            while (ExecuteOnMainThread.Count > 0)
            {
                ExecuteOnMainThread.Dequeue().Invoke();
            }
        }
    }
}
