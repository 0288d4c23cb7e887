/*
 * Drives the in-game NGUI panels for one-player and two-player play, reading state from the
 * GameplayController, GameplayController2P and GameData singletons and turning panels on or off. A
 * single-player round goes through the prepare panel, then a win or fail banner from
 * ShowTextDoneJump, then either the save-me offer or the done-jump summary, both reached by
 * delayed Invoke calls. The trick and stickman lists hide the prepare panel and touch input while
 * open and rebuild their grid every time they open. Exiting writes GameConfig.MenuLoadStage before
 * the menu scene loads, and MenuUI reads that value on load to reopen the main menu or a map list.
 */
using UnityEngine;
using SimpleJSON;

public class IngameUI : MonoBehaviour
{
    public UIPrepare PanelPrepare;
    public UIDoneJump PanelDoneJump;
    public GameObject TextDoneJump, PanelConfirmExit, HelpTuckFirstTime;
    public CrateUI CrateUI;
    public SaveMeUI SaveMeUI;
    public GoalUI GoalUI;

    public GameObject viewVideoButton;
    /// <summary>
    /// Picks the exit target in ButtonExit: 0 is the main menu, 1 the one-player map list, 2 the
    /// two-player map list, and -1 resolves to 1 or 2 from the current LoadType.
    /// </summary>
    int confirmExitId = 0;
    public GameObject PanelTricks, PanelSticks;
    public UIGrid gridTricks;
    public TrickItem trickItem;
    public UIGrid gridStickman;
    public StickmanItem stickmanItem;
    public UIPlaying2P UI2P;
    public UIDoneJump2P DoneJump2P;
    public MenuSelect2PUI MenuSelect2P;
    public void ShowPrepare()
    {
        PanelPrepare.gameObject.SetActive(true);
        PanelDoneJump.gameObject.SetActive(false);
        TextDoneJump.gameObject.SetActive(false);
        // The level is shown one-based, so CurrentLevel 0 displays as level 1.
        PanelPrepare.ShowMapInfo(GameData.instance.GetMapName(GameplayController.instance.currentMap.mapID),
        GameplayController.instance.CurrentLevel+1);
        // Jump height is scaled by 0.1 and rounded, so a height of 237 becomes 23.7 and shows as
        // 24.
        PanelPrepare.ShowGameProgressInfo(GameplayController.instance.JumpCount,Mathf.RoundToInt(GameplayController.instance.GetJumpHeight()*0.1f),GameplayController.instance.FlipCount);
    }
    public void HidePrepare()
    {
        PanelPrepare.gameObject.SetActive(false);
    }
    public void ShowDoneJump()
    {
        GameData.instance.CheckInternet(viewVideoButton);
        PanelPrepare.gameObject.SetActive(false);
        // Flips are halved and truncated for one argument, so 7 flips give 3, and Random.Range on
        // ints excludes its upper bound, so the last argument is 7 to 11. ClearLevelProgress runs
        // only after Show has read the counts.
        PanelDoneJump.Show(GameplayController.instance.JumpCount,GameData.instance.PlayerBestJumps,GameplayController.instance.FlipCount,GameData.instance.PlayerBestFlips,GameplayController.instance.CoinsCollected,(int)(GameplayController.instance.FlipCount * 0.5f),Random.Range(7,12));
        TextDoneJump.gameObject.SetActive(false);
        GameplayController.instance.ClearLevelProgress();
        this.GoalUI.ShowGoal();
        GameData.instance.CheckDoneGoal();
        ShowAdmob.Instance.ShowInterstitial();
    }
    public void ShowTextDoneJump(string text, bool isWin,string desc)
    {

        // Expects TextDoneJump's child 0 to hold the icon sprite and child 1 the main label, with
        // the description label as child 0 of that label; reordering these children in the scene
        // breaks the lookups.
        UILabel lbText = TextDoneJump.transform.GetChild(1).GetComponent<UILabel>();
        UILabel lbDesc = TextDoneJump.transform.GetChild(1).GetChild(0).GetComponent<UILabel>();
        lbText.text = text;
        lbDesc.text = desc;
        TextDoneJump.gameObject.SetActive(true);
        if (isWin)
        {
            // On a win the text turns green with the "v" icon, and this method starts no follow-up
            // panel.
            lbText.color = new Color32(22, 167, 14, 255);
            TextDoneJump.transform.GetChild(0).GetComponent<UISprite>().spriteName = "v";
            TextDoneJump.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
        }
        else
        {
            // On a fail the text turns red with the "x" icon, and after MakePixelPerfect the
            // icon's transform is scaled by 0.6.
            lbText.color = new Color32(229, 3, 3, 255);
            TextDoneJump.transform.GetChild(0).GetComponent<UISprite>().spriteName = "x";
            TextDoneJump.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            
            TextDoneJump.transform.GetChild(0).localScale *= 0.6f;
            PanelPrepare.gameObject.SetActive(false);
            PanelDoneJump.gameObject.SetActive(false);
            TextDoneJump.gameObject.SetActive(true);
            // Save-me is offered only past the first level and only while isSaveMeShow is set.
            // Clearing the flag sends a later fail straight to the summary until the flag is set
            // again.
            if (GameplayController.instance.CurrentLevel > 0 && GameplayController.instance.isSaveMeShow)
            {
                // Invoke finds methods by their name string, so renaming ShowSaveMe or
                // ShowDoneJump silently stops these delayed calls.
                Invoke("ShowSaveMe", 1f);
                GameplayController.instance.isSaveMeShow = false;
            }
            else
            {
                Invoke("ShowDoneJump", 2f);
            }
        }
    }
    void ShowSaveMe()
    {
        // Reaches the save-me panel through GameplayController's IngameUI reference, then hides
        // the fail banner once that panel is up.
        GameplayController.instance.IngameUI.SaveMeUI.ShowSaveMe();
        TextDoneJump.gameObject.SetActive(false);
    }
    public void ExitOnPrepare()
    {
            ShowConfirmExit(0);
    }

    public void ShowConfirmExit(int id)
    {
        // Stored before ButtonExit runs, because ButtonExit reads it.
        confirmExitId = id;
        // Both controllers are null-checked because this component serves the one-player and the
        // two-player scenes, and only one of them may exist.
        if (GameplayController.instance != null)
        {
            GameplayController.instance.HideTouchCanvas();
        }
        if (GameplayController2P.instance != null)
        {
            GameplayController2P.instance.HideAllTouch();
        }

        // ShowConfirmExit calls ButtonExit directly, so the chosen exit runs at once.
        ButtonExit();
    }

    public void HideConfirmExit()
    {
        // Restores touch input for whichever controllers exist, matching what ShowConfirmExit hid.
        PanelConfirmExit.SetActive(false);
        if (GameplayController.instance != null)
        {
            GameplayController.instance.ShowTouchCanvas();
        }

        if (GameplayController2P.instance != null)
        {
            GameplayController2P.instance.ShowAllTouch();
        }
    }

    public void ButtonExit()
    {
        // -1 resolves to the map list of the mode being played: OnePlayer gives 1 and any other
        // LoadType gives 2. Ids outside 0 to 2 match no case and do nothing.
        if (confirmExitId == -1)
        {
            if (GameData.instance.LoadType == LoadType.OnePlayer)
            {
                confirmExitId = 1;
            }
            else
            {
                confirmExitId = 2;
            }
        }

        switch (confirmExitId)
        {
            case 0:
                BackToMenu();
                break;
            case 1:
                BackToSelectMap1P();
                break;
            case 2:
                BackToSelectMap2P();
                break;
        }
    }

    public void BackToMenu()
    {
        Debug.Log("Back menu");
        // PrevLoad keeps the mode being left, which MapUI.HideMapUI later uses to go straight back
        // into that mode. MenuLoadStage 0 makes MenuUI.Awake open the main menu, and timeScale is
        // reset to 1 so the menu does not load with time slowed or stopped.
        GameData.instance.PrevLoad = GameData.instance.LoadType;
        GameData.instance.LoadType = LoadType.MenuGame;
        GameConfig.instance.MenuLoadStage = 0;
        AutoFade.LoadLevel("MenuGame", .5f, 0, Color.clear);
        Time.timeScale = 1f;
        ShowAdmob.Instance.ShowInterstitial();
    }

    public void BackToSelectMap1P()
    {
        Debug.Log("Back 1p");
        // Same as BackToMenu except that MenuLoadStage 1 makes MenuUI.Awake reopen the one-player
        // map list.
        GameData.instance.PrevLoad = GameData.instance.LoadType;
        GameData.instance.LoadType = LoadType.MenuGame;
        GameConfig.instance.MenuLoadStage = 1;
        AutoFade.LoadLevel("MenuGame", .5f, 0, Color.clear);
        Time.timeScale = 1f;
        ShowAdmob.Instance.ShowInterstitial();
    }

    public void BackToSelectMap2P()
    {
        Debug.Log("Back 2p");
        // Same as BackToMenu except that MenuLoadStage 2 makes MenuUI.Awake reopen the two-player
        // map list.
        GameData.instance.PrevLoad = GameData.instance.LoadType;
        GameData.instance.LoadType = LoadType.MenuGame;
        GameConfig.instance.MenuLoadStage = 2;
        AutoFade.LoadLevel("MenuGame", .5f, 0, Color.clear);
        Time.timeScale = 1f;
        ShowAdmob.Instance.ShowInterstitial();
    }

    public void HideTrickList()
    {
        // Restores the prepare panel and touch input, then destroys the list items so the next
        // LoadTricksList starts from an empty grid.
        ShowPrepare();
        GameplayController.instance.ShowTouchCanvas();
        PanelTricks.SetActive(false);
        ClearChilds(gridTricks.transform);
        ShowAdmob.Instance.hideBanner();
    }

    public void LoadTricksList()
    {
        // Builds one TrickItem per entry of gData.listTuck and springs the scroll view so the
        // currently chosen tuck lands near the top.
        HidePrepare();
        Vector3 toPos = Vector3.zero;
        int total = 0;
        int currentPos = 0;

        GameplayController.instance.HideTouchCanvas();
        PanelTricks.SetActive(true);
        JSONArray tList = GameplayController.instance.gData.listTuck;
        foreach (JSONNode t in tList)
        {
            total++;
            TrickItem trick = Instantiate(trickItem);
            int id = t["id"].AsInt;
            // coinBonusTuck is a multiplier turned into a percentage, and the int cast truncates
            // it, so 1.25 shows as 25%.
            int bonus = (int)((t["coinBonusTuck"].AsFloat - 1f) * 100);
            string name = GameData.instance.GetTuckName(id);
            string des = GameData.instance.GetTuckDesc(id) + "\n" + MultiLanguage.FLIP_COIN_BONUS[GameplayController.instance.gConfig.Language] + ": " + bonus + "%";
            trick.SetItem(id, name, des, 2);

            gridTricks.AddChild(trick.transform);
            trick.transform.localScale = Vector3.one;

            // currentPos records the one-based position of the chosen tuck, and toPos shifts the
            // grid so that item sits at y 250. If no id matches, currentPos stays 0 and toPos
            // stays zero.
            if (id == GameConfig.instance.currentTuckID)
            {
                currentPos = total;
                toPos = new Vector3(0, 250f, 0) - trick.transform.localPosition;
            }
        }
        gridTricks.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        // When the chosen item is the last or second-to-last entry, the target becomes (total - 2)
        // * 325 instead. With 6 items and the 6th chosen, y is 4 * 325 = 1300.
        if (total - currentPos < 2)
        {
            toPos = new Vector3(0, (total - 2) * 325, 0);
            Debug.Log(toPos);
        }
        // Reuses an existing SpringPanel and adds one only when none exists, then enables it to
        // animate toward toPos.
        SpringPanel sPanel = gridTricks.transform.parent.gameObject.GetComponent<SpringPanel>();
        if (sPanel == null)
        {
            sPanel = gridTricks.transform.parent.gameObject.AddComponent<SpringPanel>();
        }
        sPanel.target = toPos;
        sPanel.enabled = true;
        SoundManager.instance.ChooseTuck();
        ShowAdmob.Instance.showBanner();
    }

    void OnDoneSpringToPosition()
    {
        SpringPanel sPanel = gridTricks.transform.parent.gameObject.AddComponent<SpringPanel>();
        if (sPanel != null)
        {
            Destroy(sPanel);
        }
    }

    public void HideSticksList()
    {
        // Mirror of HideTrickList for the stickman panel and grid.
        ShowPrepare();
        GameplayController.instance.ShowTouchCanvas();
        PanelSticks.SetActive(false);
        ClearChilds(gridStickman.transform);
        ShowAdmob.Instance.hideBanner();
    }

    public void LoadSticksList()
    {
        HidePrepare();
        int total = 0;
        int currentPos = 0;
        Vector3 toPos = Vector3.zero;

        GameplayController.instance.HideTouchCanvas();
        PanelSticks.SetActive(true);

        foreach (Stickman stick in GameplayController.instance.PrefabsStickman)
        {
            total++;
            StickmanItem item = Instantiate(stickmanItem);
            int id = stick.stickid;
            int diff = stick.difficulty;
            int mass = stick.mass;
            int acc = stick.acceleration;
            string name = GameData.instance.GetStickmanName(id);
            string des = GameData.instance.GetStickmanDesc(id);

            item.SetItem(id, name, diff, mass, acc, des);

            gridStickman.AddChild(item.transform);
            item.transform.localScale = Vector3.one;

            if (id == GameConfig.instance.currentStickmanID)
            {
                currentPos = total;
                toPos = new Vector3(0, 250f, 0) - item.transform.localPosition;
            }
        }
        gridStickman.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        // Same end-of-list rule as the trick list: the last or second-to-last chosen item sets y
        // to (total - 2) * 325.
        if (total - currentPos < 2)
        {
            toPos = new Vector3(0, (total - 2) * 325, 0);
            Debug.Log(toPos);
        }
        SpringPanel sPanel = gridStickman.transform.parent.gameObject.GetComponent<SpringPanel>();
        if (sPanel == null)
        {
            sPanel = gridStickman.transform.parent.gameObject.AddComponent<SpringPanel>();
        }
        sPanel.target = toPos;
        sPanel.enabled = true;
        SoundManager.instance.ChooseStick();
        ShowAdmob.Instance.showBanner();
    }

    void ClearChilds(Transform parent)
    {
        // Walks from the last child down to index 0. Unity's Destroy takes effect at the end of
        // the frame, so the children are still attached for the rest of this frame.
        if (parent.childCount == 0) return;
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }

    #region 2 players UI

    public void ShowMenuSelectStickmans2P()
    {
        // Hides the play and result panels, then fills the selection menu with both players'
        // names, stickman ids and tuck ids and the match duration.
        GameplayController2P c = GameplayController2P.instance;
        UI2P.gameObject.SetActive(false);
        DoneJump2P.gameObject.SetActive(false);
        MenuSelect2P.Show(c.pController[0].stickName, c.pController[0].currentStickID,
            c.pController[0].currentTuckID, c.pController[1].stickName,
             c.pController[1].currentStickID,
            c.pController[1].currentTuckID, c.duration);
    }

    public void ShowPrepare2P()
    {
        DoneJump2P.gameObject.SetActive(false);
        MenuSelect2P.gameObject.SetActive(false);
        UI2P.Show();
    }

    public void ShowDone2P()
    {
        GameplayController2P c = GameplayController2P.instance;
        UI2P.gameObject.SetActive(false);
        MenuSelect2P.gameObject.SetActive(false);
        // Each player's ratio is JumpCount divided by JumpSuccessful, and 0 when no jump
        // succeeded; 6 jumps with 4 successful give 1.5.
        DoneJump2P.Show(c.pController[0].stickName, c.pController[0].FlipCount,
            (c.pController[0].JumpSuccessful == 0 ? 0 : ((float)c.pController[0].JumpCount / c.pController[0].JumpSuccessful)), c.pController[1].stickName,
            c.pController[1].FlipCount, (c.pController[1].JumpSuccessful == 0 ? 0 : ((float)c.pController[1].JumpCount / c.pController[1].JumpSuccessful)),
            c.totalCoinCollected);
    }

	public void ShowResultEachJump2P(bool isWin, float flips = 0, float entry = 0)
	{
		// flips and entry are passed on only for a successful jump.
		if(isWin)
			UI2P.ShowNotiOK(flips, entry);
		else 
			UI2P.ShowNotiFail();
	}

    #endregion

    public void ShowHelpTuck()
    {
        // The hint hides itself after 3 seconds through a by-name Invoke of HideHelpTuck.
        HelpTuckFirstTime.SetActive(true);
        Invoke("HideHelpTuck", 3f);
    }
    public void HideHelpTuck()
    {
        HelpTuckFirstTime.SetActive(false);
    }
}
