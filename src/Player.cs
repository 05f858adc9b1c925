/// <summary>
/// The local player as a whole.
/// </summary>
public static class Player
{
	/// <summary>
	/// Knocks the player out as an obstacle does, for the reason given.
	/// </summary>
	public static void ForceKnockout(string reason)
	{
		EventManager.FireKnockout();
		EventManager.FireKnockoutDetailed(new KnockoutEventArgs(reason));
	}
}
