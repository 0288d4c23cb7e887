/*
 * Tilts the object to a starting angle that depends on the level, then rocks it back and forth
 * around z with iTween, swinging wider on higher levels.
 */
using UnityEngine;
using System.Collections;

public class ITweenRotatePingpong : MonoBehaviour {
    float rotateAmount = 2;

    float[] rotateList = new float[] {
        0.011f, 0.022f, 0.033f
    };

    public void StartPingPongRotate(int level)
    {
        // Stopping existing tweens first keeps repeated calls from stacking rotations on top of
        // each other.
        iTween.Stop(gameObject);
        StartCoroutine(StartItween(level));
    }

    IEnumerator StartItween(int level)
    {
        // For example, level 1 starts the tilt at -4 degrees.
        transform.eulerAngles = new Vector3(0, 0, -rotateAmount*(level+1));
        yield return new WaitForSeconds(0.1f);
        // Levels above 2 reuse the last entry. iTween's RotateBy treats the value as a fraction of
        // a full turn.
        iTween.RotateBy(gameObject, iTween.Hash("z", rotateList[Mathf.Min(level, rotateList.Length - 1)], "easeType", iTween.EaseType.easeInOutSine, "loopType", iTween.LoopType.pingPong, "time", 1f));

        yield return null;
    }
}
