/*
 * Remembers a scene object's starting position so Reset can put it back there with its rotation
 * zeroed.
 */
using UnityEngine;

public class InteracObjects : MonoBehaviour {
    private Vector3 originalPos;

    /// <summary>
    /// Subclasses compare against this threshold; MotorBike checks a jump angle against it.
    /// </summary>
    protected float interactForce = 40;

    void Awake()
    {
        originalPos = transform.position;
    }

    public virtual void Reset()
    {
        transform.position = originalPos;
        transform.eulerAngles = Vector3.zero;
    }
}
