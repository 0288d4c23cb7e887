/*
 * Serializes the stickman's current joint angles and a few pose settings into one JSON object and
 * writes it to the Unity log. It then sets every joint's local rotation to zero, so the rig
 * returns to its rest pose. Every JSON value is a string, and the eleven angles are packed into
 * one colon-separated field.
 */
using SimpleJSON;
using UnityEngine;

public class PoseGenerator : MonoBehaviour
{
    public int id;
    public Stickman stickman;
    public bool isBackWards;
    public float rotSpeedMultiply;
    public float coinBonusTuck;
    public float rotSide = 1;

    public void GeneratePose() {
        JSONClass json = new JSONClass();
        json.Add("id", id+string.Empty);

        // This order (head, right arm, left arm, right leg and foot, left leg and foot) is the
        // layout of jointPose. Anything that parses it must split on ":" and keep this order, so
        // "0:15:30:..." gives the head 0, ArmRU 15 and ArmRL 30.
        string[] val = new[]
        {
            stickman.Head.ZAngle+string.Empty,
            stickman.ArmRU.ZAngle+string.Empty,
            stickman.ArmRL.ZAngle+string.Empty,
            stickman.ArmLU.ZAngle+string.Empty,
            stickman.ArmLL.ZAngle+string.Empty,
            stickman.LegRU.ZAngle+string.Empty,
            stickman.LegRL.ZAngle+string.Empty,
            stickman.FootR.ZAngle+string.Empty,
            stickman.LegLU.ZAngle+string.Empty,
            stickman.LegLL.ZAngle+string.Empty,
            stickman.FootL.ZAngle+string.Empty
        };
        json.Add("jointPose", string.Join(":", val));
        // The flag is stored as the string "1" or "0", not as a JSON boolean.
        json.Add("isBackWards", isBackWards? "1" : "0");
        json.Add("rotSpeedMultiply", rotSpeedMultiply+string.Empty);
        json.Add("coinBonusTuck", coinBonusTuck+string.Empty);
        json.Add("rotSide", rotSide+string.Empty);
        
        Debug.Log(json.ToString());

        // The reset runs after logging so the log holds the posed angles; doing it first would log
        // all zeros.
        stickman.Head.transform.localEulerAngles = Vector3.zero;
        stickman.ArmRU.transform.localEulerAngles = Vector3.zero;
        stickman.ArmRL.transform.localEulerAngles = Vector3.zero;
        stickman.ArmLU.transform.localEulerAngles = Vector3.zero;
        stickman.ArmLL.transform.localEulerAngles = Vector3.zero;
        stickman.LegLU.transform.localEulerAngles = Vector3.zero;
        stickman.LegLL.transform.localEulerAngles = Vector3.zero;
        stickman.FootL.transform.localEulerAngles = Vector3.zero;
        stickman.LegRU.transform.localEulerAngles = Vector3.zero;
        stickman.LegRL.transform.localEulerAngles = Vector3.zero;
        stickman.FootR.transform.localEulerAngles = Vector3.zero;
    }
}
