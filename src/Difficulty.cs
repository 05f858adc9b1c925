using UnityEngine;

/// <summary>
/// Difficulty rises with the distance the player has run (in Challenge mode, it is the level table's
/// for the chunk last laid); draws lean towards the low or high end of their range, more strongly
/// the harder it gets.
/// </summary>
public static class Difficulty
{
	/// <summary>
	/// Distances at which Medium and Hard begin.
	/// </summary>
	private static readonly float[] Steps = { 150f, 400f };

	public static Diff Curr
	{
		get
		{
			if (Settings.Mode == GameMode.Challenge)
				return Challenge.ChunkDif;
			GameObject plr = GameObject.FindWithTag("Player");
			float x = plr == null ? 0f : plr.transform.position.x;
			return x >= Steps[1] ? Diff.Hard : x >= Steps[0] ? Diff.Medium : Diff.Easy;
		}
	}

	/// <summary>
	/// A fraction in [0, 1) leaning towards 0: a uniform draw to the power 2 when easy, 3, then 4.
	/// </summary>
	private static float Lean()
	{
		float u = Random.Range(0f, 0.9999f);
		float t = u;
		for (int i = 0; i <= (int)Curr; i++)
			t *= u;
		return t;
	}

	public static float RandLow(float min, float max)
	{
		return min + (max - min) * Lean();
	}

	/// <summary>
	/// Max is exclusive, as with Random.Range.
	/// </summary>
	public static int RandLow(int min, int max)
	{
		return max <= min ? min : min + (int)((max - min) * Lean());
	}

	public static int RandHigh(int min, int max)
	{
		return max <= min ? min : max - 1 - (int)((max - min) * Lean());
	}
}
