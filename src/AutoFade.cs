/*
 * Loads a scene after a delay through a throwaway object: LoadLevel creates it, sets its fields
 * and starts Fade, which waits fadeOutTime seconds, loads the scene, waits fadeInTime seconds and
 * then destroys the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class AutoFade : MonoBehaviour
{
	private string levelName;
	private float fadeOutTime;
	private float fadeInTime;
	private Color fadeColor;

	public static void LoadLevel(string level, float fadeOut, float fadeIn, Color color)
	{
		GameObject go = new GameObject("AutoFade");
		// Kept through the load so that Fade can finish.
		DontDestroyOnLoad(go);
		AutoFade fade = go.AddComponent<AutoFade>();
		fade.levelName = level;
		fade.fadeOutTime = fadeOut;
		fade.fadeInTime = fadeIn;
		fade.fadeColor = color;
		fade.StartCoroutine(fade.Fade());
	}

	IEnumerator Fade()
	{
		yield return new WaitForSeconds(fadeOutTime);
		SceneManager.LoadScene(levelName);
		yield return new WaitForSeconds(fadeInTime);
		Destroy(gameObject);
	}
}
