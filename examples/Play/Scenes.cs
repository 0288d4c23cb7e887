/*
 * Builds each of the three scenes in code and registers the builders with Engine under their scene
 * names. Every builder starts with Begin, which empties the list of made components and creates a
 * fresh inactive holder for prefabs; Make records each new component that is not put straight
 * under that holder. Fill reads that list when a field wants a game behaviour, so order matters:
 * whatever a later Fill should share, such as a controller, the in-game UI or a language object,
 * is made before that Fill runs. Labels that Fill creates under a language object are afterwards
 * moved with Under into the panels that show them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// Builds in code what the three scene files would hold. Fill gives every empty public field of a
// behaviour a new child object of that type, named after the field, or points it at the scene's
// own behaviour of that type where there is one; arrays, values and the structures that the code
// reaches into are set by hand. Art is left out: sprites and clips are names only.
public static class Scenes
{
    /// <summary>
    /// Components made since the last Begin, in creation order; Fill takes the first one of a
    /// wanted type from here, so the earliest one made wins.
    /// </summary>
    static readonly List<Component> made = new List<Component>();
    /// <summary>
    /// Holder for this scene's prefabs; Begin replaces it with a new inactive object on every
    /// build.
    /// </summary>
    static Transform prefabs;

    // What the last scene built holds, prefabs left out.
    public static IEnumerable<Component> Made
    {
        // Entries that now compare equal to null, such as a persistent object's duplicate that
        // destroyed itself, are skipped here, although the list itself keeps them.
        get { return made.Where(c => c != null); }
    }

    public static void Register()
    {
        // Program registers these before loading MenuGame, so the first scene is built by Menu.
        Engine.RegisterScene("MenuGame", Menu);
        Engine.RegisterScene("StickManDiving", OnePlayer);
        Engine.RegisterScene("StickManDiving2P", TwoPlayers);
    }

    // ---- MenuGame ----

    static void Menu()
    {
        // Begin must come first: it empties made, so no Fill in this scene can hand out a
        // component from the scene before.
        Begin();
        Persistent();
        // The reward panel is kept so that two menu labels can be moved under it once lang has
        // been filled.
        RandomRewardUI reward = Everywhere();
        MenuUI menu = Make<MenuUI>("MenuUI");
        MenuUILang lang = Make<MenuUILang>("MenuUILang", menu.transform);
        MapUI mapUI = Make<MapUI>("MapUI");
        // Set before Fill, so Fill finds the field non-null and keeps this Grid inside its
        // ScrollView instead of making a bare one.
        mapUI.Grid = Make<UIGrid>("Grid", Make<UIScrollView>("ScrollView", mapUI.transform).transform);
        mapUI.MapPrefabItem = Prefab<MapItem>("MapItem");
        mapUI.MapCount = 10;
        DailyBonusUI daily = Make<DailyBonusUI>("DailyBonusUI");
        // Six children named Day1 to Day6, since Range(1, 6) counts from 1; each is filled before
        // the array is stored.
        daily.itemList = Enumerable.Range(1, 6).Select(day => Fill(Make<ItemDaily>("Day" + day, daily.transform))).ToArray();
        TweenAlpha fade = daily.gameObject.AddComponent<TweenAlpha>();
        fade.to = 0f;
        // The fade runs toward alpha 0 and, when it finishes, calls the panel's Hide.
        fade.onFinished = daily.Hide;
        // Filling starts only after all four behaviours exist, so a field among them typed as
        // another of them gets the existing object.
        Fill(menu);
        Fill(lang);
        Fill(mapUI);
        Fill(daily);
        // Labels are never shared, so Fill gave lang new labels as its own children; these lines
        // move them under the panels they belong to, so they hide and show with them.
        Under(mapUI, lang.lbSelectMap);
        Under(reward, lang.lbRandomReward, lang.lbRandomOK);
        // Hidden only after filling; Commands can still reach them through Made, because no active
        // one exists.
        mapUI.gameObject.SetActive(false);
        daily.gameObject.SetActive(false);
    }

    // Kept on load; each destroys its own duplicate when the menu loads again.
    static void Persistent()
    {
        // GameConfig and GameData are left unfilled; the SoundManager gets a named empty clip for
        // every clip field and a new child AudioSource for each source field.
        Make<GameConfig>("GameConfig");
        Make<GameData>("GameData");
        Fill(Make<SoundManager>("SoundManager"));
        Make<ShowAdmob>("ShowAdmob");
        Make<PurchaseInappHandler>("PurchaseInappHandler");
        // Fill returns the panel, so its group object, which Fill created, can be hidden at once.
        Fill(Make<RateUsPanel>("RateUsPanel")).group.SetActive(false);
        Make<VideoPlayAddCoins>("VideoPlayAddCoins");
        ShopCoin shop = Make<ShopCoin>("ShopCoin");
        shop.gameObject.AddComponent<UIPanel>();
        Fill(shop);
        // Each pack string is both the product id suffix and the price in cents, so "099" gives
        // 0.99 and "2999" gives 29.99; coins pairs with packs by index, so both arrays must keep
        // the same length.
        string[] packs = { "099", "299", "599", "999", "2999", "4999" };
        int[] coins = { 5000, 18000, 40000, 62000, 190000, 350000 };
        for (int i = 0; i < packs.Length; i++)
        {
            ShopCoinItem item = Make<ShopCoinItem>("ShopCoinItem" + i, shop.transform);
            item.skuname = "diving_product_pelsarex_" + packs[i];
            item.numCoin = coins[i];
            item.price = int.Parse(packs[i]) / 100f;
            Fill(item);
        }
    }

    static RandomRewardUI Everywhere()
    {
        // The coin display and the reward panel are built in every scene, the menu and the
        // gameplay scenes alike.
        Fill(Make<PlayerCoinShow>("PlayerCoinShow"));
        RandomRewardUI reward = Make<RandomRewardUI>("RandomRewardUI");
        reward.gameObject.AddComponent<UIPanel>().depth = -1;
        return Fill(reward);
    }

    // ---- StickManDiving ----

    static void OnePlayer()
    {
        Begin();
        // The controller is made before the UI and language objects but filled after them, so
        // Fill(gc) finds the existing ones instead of making new children.
        GameplayController gc = Make<GameplayController>("GameplayController");
        IngameUI ui = Arena(gc);
        IngameUILang lang = Make<IngameUILang>("IngameUILang");
        PauseGameUI pause = Make<PauseGameUI>("PauseGameUI");
        gc.FlyingCoinPrefab = Prefab<FlyingCoin>("FlyingCoin");
        // A trigger, so the coin reports overlaps without pushing anything.
        Box(gc.FlyingCoinPrefab, new Vector3(2f, 2f, 10f), true);
        Fill(gc);
        Fill(lang);
        Fill(pause);
        // Hidden only after Fill, because the popup object exists only once Fill has made it.
        pause.PopUp.SetActive(false);
        // Under must follow Fill(lang): before it these label fields are still null, and Under
        // would throw on them.
        Under(ui.PanelPrepare, lang.lbJumps, lang.lbTotalFlips, lang.lbTuckName);
        Under(ui.PanelPrepare.HelpFirstTime, lang.lbHelpJump);
        Under(ui.HelpTuckFirstTime, lang.lbHelpTuck);
        Under(ui.PanelTricks, lang.lbSelectTricks);
        Under(ui.PanelSticks, lang.lbSelectStickmans);
        Under(ui.PanelDoneJump, lang.lbJumpsDone, lang.lbTotalFlipsDone, lang.lbJumpsDoneB, lang.lbTotalFlipsDoneB, lang.lbCollected, lang.lbFromFlips);
        Under(ui.PanelDoneJump.ViewVideoButton, lang.lbViewVideo, ui.PanelDoneJump.LabelCoinsForVideo);
        Under(ui.CrateUI.viewVideoButton, ui.CrateUI.labelDoubleup);
        Under(ui.PanelDoneJump.RJump, lang.lbNewRecord1);
        Under(ui.PanelDoneJump.RFlips, lang.lbNewRecord2);
        Under(ui.PanelConfirmExit, lang.lbTitleExit, lang.lbContentExit, lang.lbConfirmExit, lang.lbContinue);
        Under(pause.PopUp, lang.lbPauseTitle, lang.lbPauseResume, lang.lbPauseMenu);
        Under(ui.SaveMeUI, lang.lbsavemeVideo, lang.lbtitleSaveme);

        // A tools corner: a posing rig of its own, far from the water and the platforms.
        PoseGenerator pose = Make<PoseGenerator>("PoseGenerator");
        // Unlike the prefab, the copy sits at the root, outside the inactive holder, so it is
        // active, and without the kinematic flag set below its bodies would fall under gravity.
        pose.stickman = Object.Instantiate(gc.PrefabsStickman[0]);
        // At (-1000, 1000) it is far from the water at y = -50 and from the platforms near x =
        // -100.
        pose.stickman.transform.position = new Vector3(-1000f, 1000f, 0f);
        foreach (Rigidbody rb in Bodies(pose.stickman.transform))
        {
            rb.isKinematic = true;
        }
    }

    static IEnumerable<Rigidbody> Bodies(Transform t)
    {
        // Depth first: a transform's own bodies, then each child's subtree in child order.
        return t.GetComponents<Rigidbody>().Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Bodies(t.GetChild(i))));
    }

    // ---- StickManDiving2P ----

    static void TwoPlayers()
    {
        Begin();
        GameplayController2P gc = Make<GameplayController2P>("GameplayController2P");
        IngameUI ui = Arena(gc);
        Ingame2PUILang lang = Make<Ingame2PUILang>("Ingame2PUILang");
        // Both players are made and filled here, so their touchCanvas fields exist for the Under
        // calls below.
        gc.pController = new[] { Fill(Make<PlayerController>("Player 1")), Fill(Make<PlayerController>("Player 2")) };
        gc.pController[0].stickName = "Player 1";
        gc.pController[1].stickName = "Player 2";
        gc.duration = 60;
        PauseGameUI pause = Make<PauseGameUI>("PauseGameUI");
        // Taken from the in-game UI before Fill(gc), so the controller and the two-player results
        // panel share one button instead of Fill making a second.
        gc.viewVideoButton = ui.DoneJump2P.viewVideoButton;
        Fill(gc);
        Fill(lang);
        Fill(pause).PopUp.SetActive(false);
        Under(gc.pController[0].touchCanvas, lang.lbTouchSide1);
        Under(gc.pController[1].touchCanvas, lang.lbTouchSide2);
        Under(ui.UI2P, lang.lbTimeLeft, lang.lbSec);
        Under(ui.DoneJump2P, lang.lb1Flip, lang.lb1Entry, lang.lb1Total, lang.lb2Flip, lang.lb2Entry, lang.lb2Total, lang.lbCollected, lang.lb1p);
        Under(ui.DoneJump2P.viewVideoButton, lang.lbViewVideo);
        Under(ui.MenuSelect2P, lang.lbTitle2p);
        Under(ui.UI2P.ResultOK, ui.UI2P.lbFlips, ui.UI2P.lbEntry);
        // ResultFail is an empty object made by Fill; it gets a sprite named fail, which Show
        // lists while it is active.
        ui.UI2P.ResultFail.AddComponent<UISprite>().spriteName = "fail";
        // In this scene these two start hidden, unlike in OnePlayer.
        ui.PanelPrepare.gameObject.SetActive(false);
        ui.GoalUI.gameObject.SetActive(false);
    }

    // ---- parts of the gameplay scenes ----

    // What both gameplay scenes hold beside their controller: the camera, the in-game panels, the
    // stickman and map prefabs, the cone, the water and the effects.
    static IngameUI Arena(MonoBehaviour controller)
    {
        // Everything here is made before the caller fills its controller, so that Fill finds the
        // camera and UI instead of making new ones.
        Everywhere();
        MakeCamera();
        IngameUI ui = Ingame();
        Dictionary<string, object> fields = new Dictionary<string, object>
        {
            { "PrefabsStickman", Stickmen() },
            { "PrefabsMap", Maps() },
            { "ConePlace", new GameObject("Cone").transform },
            { "waterSurface", Water() },
            { "WaterSplashSuccess", Inactive("WaterSplashSuccess") },
            { "WaterSplashFail", Inactive("WaterSplashFail") },
            { "Fireworks", Inactive("Fireworks") }
        };
        foreach (KeyValuePair<string, object> field in fields)
        {
            // GetField sees only public fields, so both controller types must declare each key as
            // a public field of a fitting type: a missing name gives a null FieldInfo, on which
            // SetValue throws, and a wrong type makes SetValue throw ArgumentException.
            controller.GetType().GetField(field.Key).SetValue(controller, field.Value);
        }
        return ui;
    }

    static IngameUI Ingame()
    {
        IngameUI ui = Make<IngameUI>("IngameUI");
        // Built by hand, because Fill would leave this GameObject empty: an Icon sprite and a Text
        // label with a Desc label under it.
        GameObject text = Child(ui, "TextDoneJump");
        Make<UISprite>("Icon", text.transform);
        Make<UILabel>("Desc", Make<UILabel>("Text", text.transform).transform);
        ui.TextDoneJump = text;
        ui.PanelTricks = Child(ui, "PanelTricks");
        // Each list gets a Grid inside a ScrollView, set before Fill so that Fill keeps it.
        ui.gridTricks = Make<UIGrid>("Grid", Make<UIScrollView>("ScrollView", ui.PanelTricks.transform).transform);
        ui.PanelSticks = Child(ui, "PanelSticks");
        ui.gridStickman = Make<UIGrid>("Grid", Make<UIScrollView>("ScrollView", ui.PanelSticks.transform).transform);
        ui.trickItem = Prefab<TrickItem>("TrickItem");
        ui.stickmanItem = Prefab<StickmanItem>("StickmanItem");
        Fill(ui);
        // PanelDoneJump exists only after Fill, so this field is set afterwards and replaces
        // whatever Fill put in it.
        ui.viewVideoButton = ui.PanelDoneJump.ViewVideoButton;
        TweenPosition slide = ui.PanelDoneJump.gameObject.AddComponent<TweenPosition>();
        // The slide starts at y = -800; its end is left at the tween's default.
        slide.from = new Vector3(0f, -800f, 0f);
        ui.PanelDoneJump.gameObject.AddComponent<UITweenController>();
        // Every panel that opens later is hidden now, after all Fill calls; an inactive parent
        // also hides the labels moved under it.
        foreach (GameObject panel in new[] { ui.PanelDoneJump.gameObject, text, ui.PanelConfirmExit, ui.HelpTuckFirstTime,
            ui.CrateUI.gameObject, ui.SaveMeUI.gameObject, ui.PanelTricks, ui.PanelSticks, ui.UI2P.gameObject,
            ui.DoneJump2P.gameObject, ui.MenuSelect2P.gameObject })
        {
            panel.SetActive(false);
        }
        return ui;
    }

    static void MakeCamera()
    {
        CameraFollow follow = Make<CameraFollow>("Camera");
        follow.gameObject.AddComponent<Camera>().orthographicSize = 40f;
        // At z = -10 the camera stands in front of the scene, which lies at z = 0.
        follow.transform.position = new Vector3(0f, 0f, -10f);
        new GameObject("UICamera").AddComponent<Camera>().transform.parent = follow.transform;
    }

    // A trigger box tagged Water whose top is the water surface, y = -50.
    static Transform Water()
    {
        GameObject water = new GameObject("Water") { tag = "Water" };
        water.transform.position = new Vector3(0f, -50f, 0f);
        BoxCollider box = Box(water, new Vector3(4000f, 100f, 100f), true);
        // The box spans y from -150 to -50: the object sits at -50, the box centre 50 lower, and
        // half of its 100 height reaches back up to -50.
        box.center = new Vector3(0f, -50f, 0f);
        return water.transform;
    }

    // A stickman: Body under the root, the other eleven parts under Body with arms and legs
    // chained, each with a Rigidbody, a HingeJoint and a BoxCollider. The feet stand at the root.
    static Stickman[] Stickmen()
    {
        // Indexed by stickid, so stickman 4 gets difficulty 2, mass 8 and acceleration 5; each
        // array needs 12 entries for Range(0, 12).
        int[] difficulty = { 0, 1, 1, 0, 2, 1, 1, 2, 2, 1, 0, 2 };
        int[] jump = { 5, 3, 4, 5, 8, 5, 6, 7, 3, 5, 6, 7 };
        int[] rotate = { 5, 3, 4, 6, 5, 7, 5, 2, 3, 8, 5, 6 };
        return Enumerable.Range(0, 12).Select(id =>
        {
            Stickman s = new GameObject("Stickman" + id).AddComponent<Stickman>();
            s.transform.parent = prefabs;
            s.stickid = id;
            s.difficulty = difficulty[id];
            s.mass = jump[id];
            s.acceleration = rotate[id];
            // Heights add up along the chain: Body at 3, an upper leg at 3 - 1 = 2, a lower leg at
            // 1 and a foot at 0, the root's height; arms join at 3.8 and bend down to 2.9.
            s.Body = Part(GlobalParam.BODY, s.transform, 3f);
            // The body is heavier than every other part, which each get 1.2 in Part.
            s.Body.GetComponent<Rigidbody>().mass = 2.8f;
            s.Head = Part(GlobalParam.HEAD, s.Body.transform, 1.5f);
            s.ArmRU = Part(GlobalParam.ARM_RIGHT_UP, s.Body.transform, 0.8f);
            s.ArmRL = Part(GlobalParam.ARM_RIGHT_LOW, s.ArmRU.transform, -0.9f);
            s.ArmLU = Part(GlobalParam.ARM_LEFT_UP, s.Body.transform, 0.8f);
            s.ArmLL = Part(GlobalParam.ARM_LEFT_LOW, s.ArmLU.transform, -0.9f);
            s.LegRU = Part(GlobalParam.LEG_RIGHT_UP, s.Body.transform, -1f);
            s.LegRL = Part(GlobalParam.LEG_RIGHT_LOW, s.LegRU.transform, -1f);
            s.FootR = Part(GlobalParam.FOOT_RIGHT, s.LegRL.transform, -1f);
            s.LegLU = Part(GlobalParam.LEG_LEFT_UP, s.Body.transform, -1f);
            s.LegLL = Part(GlobalParam.LEG_LEFT_LOW, s.LegLU.transform, -1f);
            s.FootL = Part(GlobalParam.FOOT_LEFT, s.LegLL.transform, -1f);
            s.arrowStart = new GameObject("ArrowStart").transform;
            s.arrowStart.parent = s.transform;
            s.arrowEnd = new GameObject("ArrowEnd").transform;
            s.arrowEnd.parent = s.arrowStart;
            s.arrowEnd.localPosition = new Vector3(0f, 3f, 0f);
            // The arrow, with its end 3 above its start, is hidden from the start.
            s.arrowStart.gameObject.SetActive(false);
            return s;
        }).ToArray();
    }

    // A part sits at its joint, the given height above (or below) its parent's.
    static StickmanPart Part(string name, Transform parent, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(0f, y, 0f);
        go.AddComponent<Rigidbody>().mass = 1.2f;
        // The joint is added with default settings and is connected to no other body here.
        go.AddComponent<HingeJoint>();
        Box(go, Vector3.one, false);
        return go.AddComponent<StickmanPart>();
    }

    // A map: three stages one above the other, each with a platform tagged Ground under its
    // spawn point, and the props.
    static Map[] Maps()
    {
        return Enumerable.Range(0, 10).Select(id =>
        {
            Map map = new GameObject("Map" + id).AddComponent<Map>();
            map.transform.parent = prefabs;
            map.mapID = id;
            // Stages rise 15 on maps 0, 3, 6 and 9, 17.5 on maps 1, 4 and 7, and 20 on maps 2, 5
            // and 8, so map 5's top stage stands at y = 10 + 2 × 20 = 50.
            float rise = 15f + id % 3 * 2.5f;
            map.PlayerSpawnPos = new Transform[3];
            map.CameraLookAt = new Vector3[3];
            map.BallPosition = new float[3];
            for (int stage = 0; stage < 3; stage++)
            {
                Transform spawn = new GameObject("Stage" + stage).transform;
                spawn.parent = map.transform;
                spawn.localPosition = new Vector3(-100f, 10f + stage * rise, 0f);
                GameObject platform = new GameObject("Platform") { tag = "Ground" };
                platform.transform.parent = spawn;
                // The platform's 2-high box is centred 1.5 below the spawn, so its top is 0.5
                // below the spawn point.
                platform.transform.localPosition = new Vector3(0f, -1.5f, 0f);
                Box(platform, new Vector3(6f, 2f, 10f), false);
                platform.AddComponent<Rigidbody>().isKinematic = true;
                map.PlayerSpawnPos[stage] = spawn;
                // The camera target climbs half as fast as the stages: map 5, stage 2 looks at
                // (20, 30, 110).
                map.CameraLookAt[stage] = new Vector3(20f, 10f + stage * rise * 0.5f, 90f + stage * 10f);
                // Gives 175, 200 and 225 for stages 0 to 2.
                map.BallPosition[stage] = 175f + stage * 25f;
            }
            Props(map, id);
            return map;
        }).ToArray();
    }

    static void Props(Map map, int id)
    {
        Transform stage0 = map.PlayerSpawnPos[0];
        // id % 3 picks the props: maps 0, 3, 6 and 9 get clouds and a swing, maps 1, 4 and 7 a
        // chair and a booster, and maps 2, 5 and 8 a motorbike and a crate.
        if (id % 3 == 0)
        {
            Transform clouds = Prop<CloudGene>(map, "Clouds", new Vector3(0f, 40f, 50f)).transform;
            for (int i = 0; i < 5; i++)
            {
                new GameObject("Cloud").transform.parent = clouds;
            }
            Prop<ITweenRotatePingpong>(map, "Swing", new Vector3(-60f, 30f, 0f));
        }
        else if (id % 3 == 1)
        {
            // Positions are world positions taken while the map still sits at the origin, so they
            // act as offsets within the map; the chair stands on stage 0 at (-99.5, 11.5, 0).
            Chair chair = Prop<Chair>(map, "Chair", stage0.position + new Vector3(0.5f, 1.5f, 0f));
            Box(chair, new Vector3(2f, 3f, 2f), false);
            chair.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            Box(Prop<BoosterJump>(map, "BoosterJump", new Vector3(-20f, 25f, 0f)), new Vector3(1f, 4f, 10f), true);
        }
        else
        {
            MotorBike bike = Prop<MotorBike>(map, "MotorBike", stage0.position + new Vector3(0f, 1f, 0f));
            Box(bike, new Vector3(3f, 3f, 2f), false);
            bike.gameObject.AddComponent<AudioSource>().mute = true;
            // Placed at y = -50, the height of the water's top, with a non-kinematic body.
            WoodenBox crate = Prop<WoodenBox>(map, "Crate", new Vector3(142f, -50f, 0f));
            Box(crate, new Vector3(3f, 3f, 3f), false);
            crate.gameObject.AddComponent<Rigidbody>();
        }
    }

    static T Prop<T>(Map map, string name, Vector3 position) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = map.transform;
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    // ---- helpers ----

    static void Begin()
    {
        made.Clear();
        // A new holder for every build; the one from the previous build is not reused.
        prefabs = Inactive("Prefabs").transform;
    }

    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(Component owner, string name)
    {
        // Child objects carry no component, so they are never recorded in made.
        GameObject go = new GameObject(name);
        go.transform.parent = owner.transform;
        return go;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return (T)Make(typeof(T), name, parent);
    }

    static Component Make(Type type, string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the scene root.
        go.transform.parent = parent;
        Component c = go.AddComponent(type);
        // Only components whose direct parent is the holder are kept out of made; the children
        // that Fill gives a prefab are recorded.
        if (parent != prefabs)
        {
            made.Add(c);
        }
        return c;
    }

    // A prefab is kept under an inactive holder, so that it is never found, updated or woken.
    static T Prefab<T>(string name) where T : Component
    {
        return Fill(Make<T>(name, prefabs));
    }

    static BoxCollider Box(Component owner, Vector3 size, bool trigger)
    {
        // Each call adds another collider, so calling this twice on one object gives it two boxes.
        BoxCollider box = owner.gameObject.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static BoxCollider Box(GameObject owner, Vector3 size, bool trigger)
    {
        return Box(owner.transform, size, trigger);
    }

    static void Under(Component parent, params Component[] children)
    {
        foreach (Component c in children)
        {
            // Unity's parent setter keeps each child's world position.
            c.transform.parent = parent.transform;
        }
    }

    static void Under(GameObject parent, params Component[] children)
    {
        Under(parent.transform, children);
    }

    // Game behaviours are looked up in the scene; widgets, tweeners and engine parts are new.
    static bool Shared(Type type)
    {
        // The game's behaviours sit in the global namespace and engine types in UnityEngine, but
        // the UI's widgets, tweeners, panels and grids are global too, so they are excluded by
        // hand.
        return type.Namespace == null && !typeof(UIWidget).IsAssignableFrom(type) && !typeof(UITweener).IsAssignableFrom(type)
            && type != typeof(UIPanel) && type != typeof(UIGrid);
    }

    static T Fill<T>(T behaviour) where T : Component
    {
        // Walks from the runtime type up to, but not including, MonoBehaviour, asking each class
        // only for its own public instance fields, so each field is met once; a component that is
        // not a MonoBehaviour comes back untouched.
        for (Type t = behaviour.GetType(); typeof(MonoBehaviour).IsAssignableFrom(t) && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                Type type = f.FieldType;
                // Only fields of UnityEngine.Object types are filled; numbers, strings and arrays
                // are left for the builders, as are fields already set and fields marked
                // HideInInspector.
                if (!typeof(Object).IsAssignableFrom(type) || f.GetValue(behaviour) != null || f.IsDefined(typeof(HideInInspector)))
                {
                    continue;
                }
                if (type == typeof(AudioClip))
                {
                    f.SetValue(behaviour, new AudioClip { name = f.Name });
                }
                else if (type == typeof(GameObject))
                {
                    // GameObject and Transform fields get an empty child named after the field,
                    // which is never shared.
                    f.SetValue(behaviour, Child(behaviour, f.Name));
                }
                else if (type == typeof(Transform))
                {
                    f.SetValue(behaviour, Child(behaviour, f.Name).transform);
                }
                else
                {
                    // A field typed SoundManager gets the one Persistent made, while a UILabel
                    // field always gets a new label; a newly made component is recorded by Make,
                    // so later fields of its type reuse it.
                    Component existing = Shared(type) ? made.FirstOrDefault(type.IsInstanceOfType) : null;
                    // The new component is filled in turn, so whole trees of panels and labels
                    // grow from one Fill call.
                    f.SetValue(behaviour, existing ?? Fill(Make(type, f.Name, behaviour.transform)));
                }
            }
        }
        return behaviour;
    }
}
