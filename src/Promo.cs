using System;
using UnityEngine;

/// <summary>
/// The promoted items' definitions, from Resources/Promos.
/// </summary>
public static class Promo
{
	public static PromoDef[] Defs
	{
		get
		{
			return Array.ConvertAll((PromoItem[])Enum.GetValues(typeof(PromoItem)), item => Resources.Load<PromoDef>("Promos/" + item));
		}
	}

	public static int GetUnrewardedCount()
	{
		return Array.FindAll(Defs, d => d.GetReward() > 0 && !d.ComingSoon).Length;
	}

	/// <summary>
	/// Some promo still has a reward to pay.
	/// </summary>
	public static bool IsReady()
	{
		return GetUnrewardedCount() > 0;
	}
}
