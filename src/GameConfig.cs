/*
 * Keeps one settings object alive across scene loads. Its properties read and write PlayerPrefs
 * directly, so saved preferences outlast restarts.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour 
{
	public static GameConfig instance;
	public int MenuLoadStage;

	/// <summary>
	/// The first instance persists. Any later copy, such as one from a reloaded scene, destroys
	/// itself.
	/// </summary>
	void Awake()
	{
		if (instance == null) 
		{
			DontDestroyOnLoad (gameObject);
			instance = this;
		} 
		else if (instance != this)
		{
			Destroy (gameObject);
		}
	}

	public int Language
	{
		get 
		{
			// Each getter supplies its default when the key is unset: index 0 for IDs and
			// language.
			return PlayerPrefs.GetInt ("Language",0);
		}
		set 
		{
			PlayerPrefs.SetInt ("Language", value);
		}
	}

	/// <summary>
	/// Booleans are stored as 1 or 0, and sound and replay default to on.
	/// </summary>
	public bool isSound
	{
		get 
		{
			return PlayerPrefs.GetInt ("Sound", 1) == 1;
		}
		set 
		{
			PlayerPrefs.SetInt ("Sound", value ? 1 : 0);
		}
	}

	public bool isReplay
	{
		get 
		{
			return PlayerPrefs.GetInt ("Replay", 1) == 1;
		}
		set 
		{
			PlayerPrefs.SetInt ("Replay", value ? 1 : 0);
		}
	}

	public int currentStickmanID
	{
		get 
		{
			return PlayerPrefs.GetInt ("StickmanUsing",0);
		}
		set 
		{
			PlayerPrefs.SetInt ("StickmanUsing", value);
		}
	}

	public int currentTuckID
	{
		get 
		{
			return PlayerPrefs.GetInt ("TuckUsing",0);
		}
		set 
		{
			PlayerPrefs.SetInt ("TuckUsing", value);
		}
	}

	public int currentMapID
	{
		get 
		{
			return PlayerPrefs.GetInt ("MapUsing",0);
		}
		set 
		{
			PlayerPrefs.SetInt ("MapUsing", value);
		}
	}
}
