/// <summary>
/// Obstacles, by their resource names under Obstacles/.
/// </summary>
public enum ObstacleRsc
{
	Default,
	BigBall,
	Crate,
	Wall
}
