/// <summary>
/// Actions a player trigger applies.
/// </summary>
public enum PlayerAction
{
	Idle,
	IdleUneasy,
	Run,
	Sidestep,
	Jump,
	Cheer,
	CheerFireworks,
	Climb,
	DiveRoll
}
