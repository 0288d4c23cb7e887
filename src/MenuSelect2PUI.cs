/*
 * Two-player setup screen that shows each player's name, stickman, tuck and the match duration.
 * Its buttons change those values directly on GameplayController2P's player controllers. Each
 * change button steps to the next id in a GameData list through NextIdInList and refreshes the
 * matching label. Play2P starts the match and hides the panel.
 */
using UnityEngine;

public class MenuSelect2PUI : MonoBehaviour {
	public UILabel lbP1Name, lbP2Name, lbP1Stickname, lbP2Stickname, lbP1TuckName, lbP2TuckName, lbTime;
    public UISprite sprIconP1, sprIconP2;
    
    public void Show(string p1Name, int p1StickID, int p1TuckID, string p2Name, int p2StickID, int p2TuckID, int duration)
    {
        lbP1Name.text = p1Name;
        lbP1Stickname.text = GameData.instance.GetStickmanName(p1StickID);
        lbP1TuckName.text = GameData.instance.GetTuckName(p1TuckID);

        lbP2Name.text = p2Name;
        lbP2Stickname.text = GameData.instance.GetStickmanName(p2StickID);
        lbP2TuckName.text = GameData.instance.GetTuckName(p2TuckID);

        // duration is in seconds, so 90 shows as "01:30".
        int min = duration / 60;
        int sec = duration % 60;
        lbTime.text = min.ToString("00") + ":" + sec.ToString("00");

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns the element after current, wrapping from the last element back to the first; with
    /// {30, 45, 60, 90}, 45 gives 60 and 90 gives 30. Returns -1 when current is not in the list or
    /// the list is empty.
    /// </summary>
    int NextIdInList(int[] list, int current)
    {
        for(int i = 0; i < list.Length; i++)
        {
            if(list[i] == current)
            {
                if(i == list.Length - 1)
                {
                    return list[0];
                }
                else
                {
                    return list[i + 1];
                }
            }
        }
        return -1;
    }

    public void ChangeDuration()
    {
        // Durations cycle through 30, 45, 60 and 90 seconds, and the label is rebuilt in the same
        // mm:ss form as Show.
        int[] listDuration = new int[]{30, 45, 60, 90};
        GameplayController2P.instance.duration = NextIdInList(listDuration, GameplayController2P.instance.duration);
        int min = GameplayController2P.instance.duration / 60;
        int sec = GameplayController2P.instance.duration % 60;
        lbTime.text = min.ToString("00") + ":" + sec.ToString("00");
    }

    public void Play2P()
    {
        // The match is started before the panel is hidden.
        GameplayController2P.instance.StartNewGame();
        this.gameObject.SetActive(false);
    }

    #region Player 1
    public void OnChangeP1NameField()
    {
        // The name label text is copied into player 0's stickName both on every change and on
        // submit.
        GameplayController2P.instance.pController[0].stickName = lbP1Name.text;
    }

    public void OnSubmitP1NameField()
    {
        GameplayController2P.instance.pController[0].stickName = lbP1Name.text;
    }

    public void ChangeP1Stickman()
    {
        // Cycles only through unlocked stickman ids; the new id then sets both the name label and
        // the icon.
        int[] list = GameData.instance.UnlockedStickmanID;
        int current = GameplayController2P.instance.pController[0].currentStickID;
        GameplayController2P.instance.pController[0].currentStickID = NextIdInList(list, 
            current);
        current = GameplayController2P.instance.pController[0].currentStickID;
        lbP1Stickname.text = GameData.instance.GetStickmanName(GameplayController2P.instance.pController[0].currentStickID);
            // Ids 0 to 11 map to icon sprites; any other id leaves the previous icon in place.
            switch (current)
        {
            case 0:
                sprIconP1.spriteName = "simple";
                break;
            case 1:
                sprIconP1.spriteName = "fat";
                break;
            case 2:
                sprIconP1.spriteName = "zombie";
                break;
            case 3:
                sprIconP1.spriteName = "female";
                break;
            case 4:
                sprIconP1.spriteName = "bodybuilder";
                break;
            case 5:
                sprIconP1.spriteName = "bussinessman";
                break;
            case 6:
                sprIconP1.spriteName = "worker";
                break;
            case 7:
                sprIconP1.spriteName = "firefighter";
                break;
            case 8:
                sprIconP1.spriteName = "mummy";
                break;
            case 9:
                sprIconP1.spriteName = "santa";
                break;
            case 10:
                sprIconP1.spriteName = "farmer";
                break;
            case 11:
                sprIconP1.spriteName = "student";
                break;
        }
            sprIconP1.MakePixelPerfect();
    }

    public void ChangeP1Tuck()
    {
        // Cycles through unlocked tuck ids and updates only the label, since tucks have no icon
        // here.
        int[] list = GameData.instance.UnlockedTuckID;
        int current = GameplayController2P.instance.pController[0].currentTuckID;
        GameplayController2P.instance.pController[0].currentTuckID = NextIdInList(list, 
            current);
        lbP1TuckName.text = GameData.instance.GetTuckName(GameplayController2P.instance.pController[0].currentTuckID);
    }
    #endregion

    #region Player 2
    public void OnChangeP2NameField()
    {
        // Player 2 mirrors player 1 using pController[1].
        GameplayController2P.instance.pController[1].stickName = lbP2Name.text;
    }

    public void OnSubmitP2NameField()
    {
        GameplayController2P.instance.pController[1].stickName = lbP2Name.text;
    }

    public void ChangeP2Stickman()
    {
        // Same as ChangeP1Stickman but for pController[1] and sprIconP2.
        int[] list = GameData.instance.UnlockedStickmanID;
        int current = GameplayController2P.instance.pController[1].currentStickID;
        GameplayController2P.instance.pController[1].currentStickID = NextIdInList(list, 
            current);
        current = GameplayController2P.instance.pController[1].currentStickID; 
        lbP2Stickname.text = GameData.instance.GetStickmanName(GameplayController2P.instance.pController[1].currentStickID);
        switch (current)
        {
            case 0:
                sprIconP2.spriteName = "simple";
                break;
            case 1:
                sprIconP2.spriteName = "fat";
                break;
            case 2:
                sprIconP2.spriteName = "zombie";
                break;
            case 3:
                sprIconP2.spriteName = "female";
                break;
            case 4:
                sprIconP2.spriteName = "bodybuilder";
                break;
            case 5:
                sprIconP2.spriteName = "bussinessman";
                break;
            case 6:
                sprIconP2.spriteName = "worker";
                break;
            case 7:
                sprIconP2.spriteName = "firefighter";
                break;
            case 8:
                sprIconP2.spriteName = "mummy";
                break;
            case 9:
                sprIconP2.spriteName = "santa";
                break;
            case 10:
                sprIconP2.spriteName = "farmer";
                break;
            case 11:
                sprIconP2.spriteName = "student";
                break;
        }
        sprIconP2.MakePixelPerfect();
    }

    public void ChangeP2Tuck()
    {
        int[] list = GameData.instance.UnlockedTuckID;
        int current = GameplayController2P.instance.pController[1].currentTuckID;
        GameplayController2P.instance.pController[1].currentTuckID = NextIdInList(list, 
            current);
        lbP2TuckName.text = GameData.instance.GetTuckName(GameplayController2P.instance.pController[1].currentTuckID);
    }
    #endregion
}
