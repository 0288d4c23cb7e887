/*
 * Keeps the game's catalogues and the player's saved progress behind one object that survives
 * scene loads. On first creation it parses the trick, map and character JSON lists from Resources
 * and seeds default save values. Every player property reads and writes PlayerPrefs directly, so
 * nothing is cached and each get reflects the last set. Unlock lists are stored as colon-separated
 * id strings that StringToArray and ArrayToString convert to and from arrays. Goals are built once
 * in Start and then rebuilt by CheckDoneGoal, which needs the lists that Awake loaded.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

/// <summary>
/// Other scripts reach the shared copy through the static instance, which Awake sets to the first
/// copy and keeps alive across scenes.
/// </summary>
public class GameData : MonoBehaviour {
	public static GameData instance;
	public LoadType LoadType;
	public LoadType PrevLoad;

	//				   GAMEPLY VARIABLE
	public JSONArray listTuck { get; private set; }

	public JSONArray listMap { get; private set; }

	public JSONArray listStickman { get; private set; }

	//				   PLAYER DATA
	public Goal CurrentPlayerGoal { get; private set; }

	/// <summary>
	/// The coin total is stored as a float and cast to long on read; with no saved key it reads as
	/// 100.
	/// </summary>
	public long PlayerCoin {
		get {
			return (long)PlayerPrefs.GetFloat("Coin", 100f);
		}
		set {
			// The old total is read before the write so that every PlayerCoinShow in the scene
			// gets both values, for example 100 and 150 after adding 50.
			long old = PlayerCoin;
			PlayerPrefs.SetFloat("Coin", value);
			foreach (PlayerCoinShow p in FindObjectsOfType<PlayerCoinShow>()) {
				p.UpdatePlayerCoin(old, PlayerCoin);
			}
		}
	}

	public int PlayerBestJumps {
		get {
			return PlayerPrefs.GetInt("BestJump", 0);
		}
		set {
			PlayerPrefs.SetInt("BestJump", value);
		}
	}

	public float PlayerBestFlips {
		get {
			return PlayerPrefs.GetFloat("BestFlip", 0);
		}
		set {
			PlayerPrefs.SetFloat("BestFlip", value);
		}
	}

	/// <summary>
	/// The default string only applies when the key is absent; a stored empty string comes back as
	/// an empty array.
	/// </summary>
	public int[] UnlockedMapID {
		get {
			return StringToArray(
				PlayerPrefs.GetString("UnlockedMap",
					"0"));
		}
		set {
			PlayerPrefs.SetString("UnlockedMap", ArrayToString(value));
		}
	}

	public int[] UnlockedStickmanID {
		get {
			return StringToArray(
				PlayerPrefs.GetString("UnlockedStickman",
					"0:1:3"));
		}
		set {
			PlayerPrefs.SetString("UnlockedStickman", ArrayToString(value));
		}
	}

	public int[] UnlockedTuckID {
		get {
			return StringToArray(
				PlayerPrefs.GetString("UnlockedTuckID",
					"0:1"));
		}
		set {
			PlayerPrefs.SetString("UnlockedTuckID", ArrayToString(value));
		}
	}

	public int FirstTime {
		get {
			return PlayerPrefs.GetInt("FirstTime", 1);
		}
		set {
			PlayerPrefs.SetInt("FirstTime", value);
		}
	}

	public string DayWatchVideo {
		get {
			return PlayerPrefs.GetString("WatchVideo", "19:5:2017:0");
		}
		set {
			PlayerPrefs.SetString("WatchVideo", value);
		}
	}

	public string CurrentDailyBonus {
		get {
			return PlayerPrefs.GetString("DailyBonus", "19:5:2017:0");
		}
		set {
			PlayerPrefs.SetString("DailyBonus", value);
		}
	}

	//goal
	public int PlayerGoalLevel {
		get {
			return PlayerPrefs.GetInt("PlayerGoalLevel", 0);
		}
		set {
			PlayerPrefs.SetInt("PlayerGoalLevel", value);
		}
	}

	public int PlayerGoalProgress {
		get {
			return PlayerPrefs.GetInt("PlayerGoalProgress", 0);
		}
		set {
			PlayerPrefs.SetInt("PlayerGoalProgress", value);
		}
	}

	public int PlayerGoalCharacter {
		get {
			return PlayerPrefs.GetInt("PlayerGoalCharacter", -1);
		}
		set {
			PlayerPrefs.SetInt("PlayerGoalCharacter", value);
		}
	}

	public int PlayerGoalTrick {
		get {
			return PlayerPrefs.GetInt("PlayerGoalTrick", -1);
		}
		set {
			PlayerPrefs.SetInt("PlayerGoalTrick", value);
		}
	}

	/// <summary>
	/// The flag is stored as an int, 1 for true and 0 for false, and reads as true when the key is
	/// missing.
	/// </summary>
	public bool PlayerGoalIsOneJump {
		get {
			return PlayerPrefs.GetInt("PlayerGoalIsOneJump", 1) == 1;
		}
		set {
			PlayerPrefs.SetInt("PlayerGoalIsOneJump", value ? 1 : 0);
		}
	}

	/// <summary>
	/// A second copy destroys itself and returns before loading, so the lists are loaded and
	/// defaults are seeded only once.
	/// </summary>
	void Awake () {
		if (instance == null) {
			DontDestroyOnLoad (gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
			return;
		}

		LoadTuckData ();
		LoadMapData ();
		LoadStickData ();
		LoadPlayerData ();
	}

	/// <summary>
	/// The goal is set up in Start, after Awake has loaded the character and trick lists that
	/// CreateGoal draws from. A missing PlayerGoalLevel key means no goal was ever saved.
	/// </summary>
	void Start() {
		if (!PlayerPrefs.HasKey("PlayerGoalLevel")) {
			CreateGoal();
		} else {
			LoadGoal();
		}
	}

	/// <summary>
	/// The null check makes repeat calls do nothing. If the TuckData resource is missing, listTuck
	/// stays null.
	/// </summary>
	void LoadTuckData () {
		if (listTuck != null)
			return;

		TextAsset gameData = Resources.Load ("TuckData") as TextAsset;
		if (gameData != null)
			listTuck = JSON.Parse (gameData.text).AsArray;
	}

	void LoadMapData () {
		if (listMap != null)
			return;

		TextAsset mapData = Resources.Load ("MapData") as TextAsset;
		if (mapData != null)
			listMap = JSON.Parse (mapData.text).AsArray;
	}

	void LoadStickData () {
		if (listStickman != null)
			return;

		TextAsset gameData = Resources.Load ("StickmanData") as TextAsset;
		if (gameData != null)
			listStickman = JSON.Parse (gameData.text).AsArray;
	}

	/// <summary>
	/// This is a linear search by the "id" field. It returns the first node that matches, or null
	/// when no node does.
	/// </summary>
	public JSONNode LoadPlayerTuck (int tuckid) {
		foreach (JSONNode node in listTuck) {
			if (node["id"].AsInt == tuckid) {
				return node;
			}
		}
		return null;
	}

	/// <summary>
	/// Splits on ':' and parses each part, so "0:1:3" gives {0, 1, 3}; null or empty input gives an
	/// empty array. int.Parse throws on any part that is not a number.
	/// </summary>
	static int[] StringToArray(string input) {
		if (string.IsNullOrEmpty(input)) {
			return new int[0];
		}

		string[] splitted = input.Split(':');
		int[] arr = new int[splitted.Length];

		for (int i = 0; i < splitted.Length; ++i) {
			arr[i] = int.Parse(splitted[i]);
		}

		return arr;
	}

	/// <summary>
	/// This is the inverse of StringToArray: {0, 1, 3} becomes "0:1:3", and an empty array becomes
	/// an empty string, which reads back as an empty array.
	/// </summary>
	static string ArrayToString(int[] array) {
		if (array.Length == 0) {
			return string.Empty;
		}

		string[] splitted = new string[array.Length];

		for (int i = 0; i < array.Length; ++i) {
			splitted[i] = array[i].ToString();
		}

		return string.Join(":", splitted);
	}

	/// <summary>
	/// Each call parses the saved string again through UnlockedMapID, so the result follows the
	/// latest PlayerPrefs value.
	/// </summary>
	public bool CheckHasMap(int find) {
		foreach (int i in UnlockedMapID) {
			if (i == find) {
				return true;
			}
		}
		return false;
	}

	public bool CheckHasStickman(int find) {
		foreach (int i in UnlockedStickmanID) {
			if (i == find) {
				return true;
			}
		}
		return false;
	}

	public bool CheckHasTuck(int find) {
		foreach (int i in UnlockedTuckID) {
			if (i == find) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Ids map to MultiLanguage tables indexed by the current GameConfig language. An id with no
	/// case returns an empty string.
	/// </summary>
	public string GetTuckName(int id) {
		switch (id) {
		case 0:
			return MultiLanguage.FRONTFLIP_NAME [GameConfig.instance.Language];
		case 1:
			return MultiLanguage.FRONTFLIP_PIKE_NAME [GameConfig.instance.Language];
		case 2:
			return MultiLanguage.RESERVE_FRONTFLIP_NAME [GameConfig.instance.Language];
		case 3:
			return MultiLanguage.RESERVE_FRONTFLIP_PIKE_NAME [GameConfig.instance.Language];
		case 4:
			return MultiLanguage.BACKFLIP_NAME [GameConfig.instance.Language];
		case 5:
			return MultiLanguage.BACKFLIP_PIKE_NAME [GameConfig.instance.Language];
		case 6:
			return MultiLanguage.LAYOUT_BACKFLIP_NAME [GameConfig.instance.Language];
		case 7:
			return MultiLanguage.RESERVE_BACKFLIP_NAME [GameConfig.instance.Language];
		case 8:
			return MultiLanguage.RESERVE_BACKFLIP_PIKE_NAME [GameConfig.instance.Language];
		case 9:
			return MultiLanguage.BACKFLIP_XOUT_NAME [GameConfig.instance.Language];
		case 10:
			return MultiLanguage.BACKFLIP_GRAB_NAME [GameConfig.instance.Language];
		case 11:
			return MultiLanguage.CANDLE_NAME [GameConfig.instance.Language];
		case 12:
			return MultiLanguage.STRAIGHT_DIVE_NAME [GameConfig.instance.Language];
		case 13:
			return MultiLanguage.BOMB_NAME [GameConfig.instance.Language];
		case 14:
			return MultiLanguage.GAINER_BACKFLIP_NAME [GameConfig.instance.Language];
		case 15:
			return MultiLanguage.GAINER_BACKFLIP_PIKE_NAME [GameConfig.instance.Language];
		case 16:
			return MultiLanguage.RESERVE_GAINER_NAME [GameConfig.instance.Language];
		case 17:
			return MultiLanguage.RESERVE_GAINER_PIKE_NAME [GameConfig.instance.Language];
		case 18:
			return MultiLanguage.RUSSIAN_FRONTFLIP_NAME [GameConfig.instance.Language];
		case 19:
			return MultiLanguage.RUSSIAN_FRONTFLIP_PIKE_NAME [GameConfig.instance.Language];
		case 20:
			return MultiLanguage.RESERVE_RUSSIAN_NAME [GameConfig.instance.Language];
		case 21:
			return MultiLanguage.RESERVE_RUSSIAN_PIKE_NAME [GameConfig.instance.Language];
		default:
			return string.Empty;
		}
	}

	public string GetTuckDesc(int id) {
		switch (id) {
		case 0:
			return MultiLanguage.FRONTFLIP_DESC [GameConfig.instance.Language];
		case 1:
			return MultiLanguage.FRONTFLIP_PIKE_DESC [GameConfig.instance.Language];
		case 2:
			return MultiLanguage.RESERVE_FRONTFLIP_DESC [GameConfig.instance.Language];
		case 3:
			return MultiLanguage.RESERVE_FRONTFLIP_PIKE_DESC [GameConfig.instance.Language];
		case 4:
			return MultiLanguage.BACKFLIP_DESC [GameConfig.instance.Language];
		case 5:
			return MultiLanguage.BACKFLIP_PIKE_DESC [GameConfig.instance.Language];
		case 6:
			return MultiLanguage.LAYOUT_BACKFLIP_DESC [GameConfig.instance.Language];
		case 7:
			return MultiLanguage.RESERVE_BACKFLIP_DESC [GameConfig.instance.Language];
		case 8:
			return MultiLanguage.RESERVE_BACKFLIP_PIKE_DESC [GameConfig.instance.Language];
		case 9:
			return MultiLanguage.BACKFLIP_XOUT_DESC [GameConfig.instance.Language];
		case 10:
			return MultiLanguage.BACKFLIP_GRAB_DESC [GameConfig.instance.Language];
		case 11:
			return MultiLanguage.CANDLE_DESC [GameConfig.instance.Language];
		case 12:
			return MultiLanguage.STRAIGHT_DIVE_DESC [GameConfig.instance.Language];
		case 13:
			return MultiLanguage.BOMB_DESC [GameConfig.instance.Language];
		case 14:
			return MultiLanguage.GAINER_BACKFLIP_DESC [GameConfig.instance.Language];
		case 15:
			return MultiLanguage.GAINER_BACKFLIP_PIKE_DESC [GameConfig.instance.Language];
		case 16:
			return MultiLanguage.RESERVE_GAINER_DESC [GameConfig.instance.Language];
		case 17:
			return MultiLanguage.RESERVE_GAINER_PIKE_DESC [GameConfig.instance.Language];
		case 18:
			return MultiLanguage.RUSSIAN_FRONTFLIP_DESC [GameConfig.instance.Language];
		case 19:
			return MultiLanguage.RUSSIAN_FRONTFLIP_PIKE_DESC [GameConfig.instance.Language];
		case 20:
			return MultiLanguage.RESERVE_RUSSIAN_DESC [GameConfig.instance.Language];
		case 21:
			return MultiLanguage.RESERVE_RUSSIAN_PIKE_DESC [GameConfig.instance.Language];
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// The price is read as a double and cast to long, which drops any fraction. An id not in the
	/// list gives 0.
	/// </summary>
	public long GetTuckPrice(int id) {
		foreach (JSONNode node in listTuck) {
			if (node["id"].AsInt == id) {
				return (long)node["price"].AsDouble;
			}
		}
		return 0;
	}

	public string GetStickmanName(int id) {
		switch (id) {
		case 0:
			return MultiLanguage.SIMPLE_STICKMAN_NAME [GameConfig.instance.Language];
		case 1:
			return MultiLanguage.FAT_STICKMAN_NAME [GameConfig.instance.Language];
		case 2:
			return MultiLanguage.ZOMBIE_STICKMAN_NAME [GameConfig.instance.Language];
		case 3:
			return MultiLanguage.FEMALE_STICKMAN_NAME [GameConfig.instance.Language];
		case 4:
			return MultiLanguage.BODYBUILDER_STICKMAN_NAME [GameConfig.instance.Language];
		case 5:
			return MultiLanguage.BUSSINESS_STICKMAN_NAME [GameConfig.instance.Language];
		case 6:
			return MultiLanguage.WORKER_STICKMAN_NAME [GameConfig.instance.Language];
		case 7:
			return MultiLanguage.FIREFIGHTER_STICKMAN_NAME [GameConfig.instance.Language];
		case 8:
			return MultiLanguage.MUMMY_STICKMAN_NAME [GameConfig.instance.Language];
		case 9:
			return MultiLanguage.SANTA_STICKMAN_NAME [GameConfig.instance.Language];
		case 10:
			return MultiLanguage.FARMER_STICKMAN_NAME [GameConfig.instance.Language];
		case 11:
			return MultiLanguage.STUDENT_STICKMAN_NAME [GameConfig.instance.Language];
		default:
			return string.Empty;
		}
	}

	public string GetStickmanDesc(int id) {
		switch (id) {
		case 0:
			return MultiLanguage.SIMPLE_STICKMAN_DESC [GameConfig.instance.Language];
		case 1:
			return MultiLanguage.FAT_STICKMAN_DESC [GameConfig.instance.Language];
		case 2:
			return MultiLanguage.ZOMBIE_STICKMAN_DESC [GameConfig.instance.Language];
		default:
			return string.Empty;
		}
	}

	public long GetStickmanPrice(int id) {
		foreach (JSONNode node in listStickman) {
			if (node["id"].AsInt == id) {
				return (long)node["price"].AsDouble;
			}
		}
		return 0;
	}

	public string GetMapName(int id) {
		switch (id) {
		case 0:
			return MultiLanguage.MAP_01 [GameConfig.instance.Language];
		case 1:
			return MultiLanguage.MAP_02 [GameConfig.instance.Language];
		case 2:
			return MultiLanguage.MAP_03 [GameConfig.instance.Language];
		case 3:
			return MultiLanguage.MAP_04 [GameConfig.instance.Language];
		case 4:
			return MultiLanguage.MAP_05 [GameConfig.instance.Language];
		case 5:
			return MultiLanguage.MAP_06 [GameConfig.instance.Language];
		case 6:
			return MultiLanguage.MAP_07 [GameConfig.instance.Language];
		case 7:
			return MultiLanguage.MAP_08 [GameConfig.instance.Language];
		case 8:
			return MultiLanguage.MAP_09 [GameConfig.instance.Language];
		case 9:
			return MultiLanguage.MAP_10 [GameConfig.instance.Language];
		default:
			return string.Empty;
		}
	}

	public long GetMapPrice(int id) {
		foreach (JSONNode node in listMap) {
			if (node["id"].AsInt == id) {
				return (long)node["price"].AsDouble;
			}
		}
		return 0;
	}

	/// <summary>
	/// The map counts as two-player only when its "is2p" field is exactly 1. An unknown id gives
	/// false.
	/// </summary>
	public bool GetMapIs2P(int id) {
		foreach (JSONNode node in listMap) {
			if (node["id"].AsInt == id) {
				return node["is2p"].AsInt == 1;
			}
		}
		return false;
	}

	/// <summary>
	/// The absence of the "Coin" key is taken to mean a fresh install.
	/// </summary>
	void LoadPlayerData () {

		if (!PlayerPrefs.HasKey ("Coin")) {
			PlayerFirstTimeLoad ();
		}
	}

	/// <summary>
	/// These writes go through the property setters, so PlayerCoin also notifies every
	/// PlayerCoinShow. The starting maps written here, 0 to 2, differ from the getter's default of
	/// "0".
	/// </summary>
	void PlayerFirstTimeLoad () {
		Debug.Log ("1st time load");
		PlayerCoin = 100;
		UnlockedMapID = new int[]{ 0, 1, 2 };
		UnlockedStickmanID = new int[]{ 0, 1, 3 };
		UnlockedTuckID = new int[]{ 0, 1 };
		PlayerBestJumps = 0;
		PlayerBestFlips = 0;
	}

	/// <summary>
	/// The membership check comes first, so the stored list never gains a duplicate id.
	/// </summary>
	public void UnlockMap (int id) {
		if (CheckHasMap (id))
			return;
		UnlockedMapID = extendArray (id, UnlockedMapID);
	}



	public void UnlockStickman (int id) {
		if (CheckHasStickman (id))
			return;
		UnlockedStickmanID = extendArray (id, UnlockedStickmanID);
	}

	public void UnlockTuck (int id) {
		if (CheckHasTuck (id))
			return;
		UnlockedTuckID = extendArray (id, UnlockedTuckID);

	}

	/// <summary>
	/// The new id is appended at the end after copying the old entries, so {0, 1} with 5 becomes
	/// {0, 1, 5}.
	/// </summary>
	int[] extendArray (int newid, int[] oldarr) {
		int[] newarr = new int[oldarr.Length + 1];
		for (int i = 0; i < oldarr.Length; i++) {
			newarr [i] = oldarr [i];
		}
		newarr [newarr.Length - 1] = newid;

		return newarr;
	}


	#region CheckInternetConnection
	/// <summary>
	/// The coroutine waits for a request to a fixed URL. Any error reports false and a completed
	/// request reports true.
	/// </summary>
	IEnumerator checkInternetConnection(System.Action<bool> action){
		WWW www = new WWW("http://google.com");
		yield return www;
		if (www.error != null) {
			action (false);
		} else {
			action (true);
		}
	}

	/// <summary>
	/// The coroutine runs on this persistent object, and the button is shown or hidden only when
	/// the request finishes.
	/// </summary>
	public void CheckInternet (GameObject viewVideoButton) {
		StartCoroutine (checkInternetConnection ((isConnected) => {
			// handle connection status here
			if (isConnected) {
				viewVideoButton.SetActive (true);
			} else {
				viewVideoButton.SetActive (false);
			}
		}));

	}
	#endregion

	//GOAL
	public void CreateGoal () {
		// Even levels give a jump-count goal and odd levels a flip-count goal, so level 3 asks for
		// flips.
		int level = PlayerGoalLevel;

		GoalType t = GoalType.JumpCount;

		if (level % 2 == 0) {
			t = GoalType.JumpCount;
		} else {
			t = GoalType.FlipCount;
		}
			
		// The int overload of Random.Range excludes its maximum, so the id falls in 0 to Count-1.
		// An id the player has not unlocked becomes -1.
		int charid = Random.Range (0, listStickman.Count);
		if (!CheckHasStickman (charid))
			charid = -1;

		int tuckid = Random.Range (0, listTuck.Count);
		if (!CheckHasTuck (tuckid))
			tuckid = -1;

		Debug.Log ("create goal");
		// The last argument is true about half the time, because Random.Range(0, 2) returns 0 or
		// 1.
		CurrentPlayerGoal = new Goal (t, charid, tuckid, level, Random.Range (0, 2)==0);
	}

	/// <summary>
	/// The goal is rebuilt from the saved character, trick and flag, and its type comes from the
	/// same level parity as in CreateGoal.
	/// </summary>
	void LoadGoal () {
		int level = PlayerGoalLevel;

		GoalType t = GoalType.JumpCount;

		if (level % 2 == 0) {
			t = GoalType.JumpCount;
		} else {
			t = GoalType.FlipCount;
		}


		Debug.Log ("load goal");
		CurrentPlayerGoal = new Goal (t, PlayerGoalCharacter, PlayerGoalTrick, PlayerGoalLevel, PlayerGoalIsOneJump);
	}

	/// <summary>
	/// A goal field of -1 matches any value. For example, a goal with charid -1 and tuckid 4 counts
	/// a jump made with character 2 and trick 4, but not one made with trick 5.
	/// </summary>
	public void AddGoalProgress (int amount, int charid, int tuckid) {
		if (CurrentPlayerGoal.charid == -1 && CurrentPlayerGoal.tuckid == -1 ||
		    CurrentPlayerGoal.charid == -1 && CurrentPlayerGoal.tuckid == tuckid ||
		    CurrentPlayerGoal.charid == charid && CurrentPlayerGoal.tuckid == -1 ||
			CurrentPlayerGoal.charid == charid && CurrentPlayerGoal.tuckid == tuckid) {
			PlayerGoalProgress += amount;
		}

	}

	/// <summary>
	/// On completion the level rises by one, progress resets to 0, and a new goal is created, so
	/// the goal type alternates between jumps and flips.
	/// </summary>
	public void CheckDoneGoal () {
		if (CurrentPlayerGoal.CheckForComplete (PlayerGoalProgress)) {
			PlayerGoalLevel++;
			PlayerGoalProgress = 0;
			CreateGoal ();
		}
	}
}
