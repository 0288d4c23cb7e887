/*
 * Starts a bike driving away, with sound if sound is enabled, once a stickman part leaves contact
 * with it after a jump whose start angle exceeds the inherited threshold. Reset parks the bike and
 * mutes it.
 */
using UnityEngine;

public class MotorBike : InteracObjects {
    private bool isMove;

    public override void Reset()
    {
        base.Reset();
        isMove = false;
        GetComponent<AudioSource>().mute = true;
    }

    void OnCollisionExit(Collision other)
    {
        StickmanPart stickmanpart = other.gameObject.GetComponent<StickmanPart>();
        if(stickmanpart != null && stickmanpart.Stickman.StartJumpZAngle > interactForce)
        {
            if(GameConfig.instance.isSound)
            {
                GetComponent<AudioSource>().mute = false;
            }
            isMove = true;
        }
    }

    void Update()
    {
        if(isMove)
        {
            // Moves 10 units per second along the bike's own left axis, since Translate works in
            // local space by default.
            transform.Translate(Vector3.left * Time.deltaTime * 10);
        }
    }
}
