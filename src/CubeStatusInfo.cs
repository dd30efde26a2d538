/// <summary>
/// Plain data holder of four boolean flags for a cube's abilities.
/// </summary>
public class CubeStatusInfo
{
	public bool canMove;

	public bool canPush;

	public bool canRoll;

	public bool canSleep;
}
