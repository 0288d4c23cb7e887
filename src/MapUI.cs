/*
 * Shows the map list for one-player or two-player mode and records the mode in
 * GameConfig.MenuLoadStage. ShowMapList uses that value to filter the maps, and MenuUI.Play uses
 * it to pick the scene.
 */
using UnityEngine;

public class MapUI : MonoBehaviour {
    public MenuUI MenuUI;
    public int MapCount;
    public MapItem MapPrefabItem;
    public UIGrid Grid;
    public UILabel LabelMode;
    /// <summary>
    /// Stage the grid was last built for, so ShowMapList can skip rebuilding.
    /// </summary>
    private int listStage;

    public void ShowMapUI1P()
    {
        SoundManager.instance.ButtonPlayer();
        // PrevLoad is reset to MenuGame only when coming from the main menu. When the list is
        // reopened after a game, PrevLoad still holds that game's mode for HideMapUI.
        if (GameConfig.instance.MenuLoadStage == 0)
        {
            GameData.instance.PrevLoad = LoadType.MenuGame;
        }
        GameConfig.instance.MenuLoadStage = 1;
        LabelMode.text = MultiLanguage.MENU_1PLAY[GameConfig.instance.Language];
        this.gameObject.SetActive(true);
        ShowMapList();
        SoundManager.instance.ChooseMap();
        this.MenuUI.gameObject.SetActive(false);
    }

    public void ShowMapUI2P()
    {
        SoundManager.instance.ButtonPlayer();
        if (GameConfig.instance.MenuLoadStage == 0)
        {
            GameData.instance.PrevLoad = LoadType.MenuGame;
        }
        GameConfig.instance.MenuLoadStage = 2;
        LabelMode.text = MultiLanguage.MENU_2PLAY[GameConfig.instance.Language];
        this.gameObject.SetActive(true);
        ShowMapList();
        SoundManager.instance.ChooseMap();
        this.MenuUI.gameObject.SetActive(false);
    }

    public void HideMapUI()
    {
        // Going back from a list that was reopened after a game reloads that mode's scene
        // directly; otherwise it returns to the main menu.
        if (GameData.instance.PrevLoad == LoadType.OnePlayer)
        {
            MenuUI.Play1P();
        }
        else if (GameData.instance.PrevLoad == LoadType.TwoPlayers)
        {
            MenuUI.Play2P();
        }
        else 
        {
            GameConfig.instance.MenuLoadStage = 0;
            this.gameObject.SetActive(false);
            this.MenuUI.gameObject.SetActive(true);
        }
    }

    public void ShowMapList()
    {
        // Rebuilds only when the grid is empty or the mode has changed since the last build.
        if(Grid.transform.childCount != 0 && listStage == GameConfig.instance.MenuLoadStage) return;
        Grid.transform.DestroyChildren();
        listStage = GameConfig.instance.MenuLoadStage;

        for (int i = 0; i < GameData.instance.listMap.Count; i ++)
        {
            // Stage 1 lists every map, stage 2 lists only maps flagged for two players, and any
            // other stage lists none.
            if (((GameConfig.instance.MenuLoadStage == 2)&&(GameData.instance.GetMapIs2P(i))) ||((GameConfig.instance.MenuLoadStage == 1)))
            {
                MapItem m = Instantiate(MapPrefabItem);
                m.SetItem(i, this.MenuUI);	
                Grid.AddChild(m.transform);
                m.transform.localScale = Vector3.one;
            }
        }
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

} // MapUI
