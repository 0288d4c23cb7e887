/*
 * Holds per-map data: an id, camera targets, ball positions and player spawn points.
 */
using UnityEngine;

public class Map : MonoBehaviour {

    public int mapID;
    public Vector3[] CameraLookAt;
    public float[] BallPosition;
    public Transform[] PlayerSpawnPos;
}
