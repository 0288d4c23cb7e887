/// <summary>
/// Plain data for one tuck. PlayerController.LoadPlayerTuck fills it from JSON and stores it as the
/// stickman's current tuck, keeping the parsed jointPose array as given.
/// </summary>
public class StickmanTuckData
{
	public int id;
	public int[] jointPose;
	public bool isBackWards = false;
	public float rotSpeedMultiply;
	public float coinBonusTuck;
	public int rotSide;

	public StickmanTuckData (int id, int[] jointPose, bool isBackWards, float rotSpeedMultiply, float coinBonusTuck, int rotSide)
	{
		this.id = id;
		this.jointPose = jointPose;
		this.isBackWards = isBackWards;
		this.rotSpeedMultiply = rotSpeedMultiply;
		this.coinBonusTuck = coinBonusTuck;
		this.rotSide = rotSide;
	}
}
