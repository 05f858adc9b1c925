/*
 * Gives the effect prefabs as static properties, each passing its path under the Vfx resource
 * folder to Util.LoadResourceGO; a property holds nothing itself, so each read makes that call
 * again.
 */
using Crystal;
using UnityEngine;

/// <summary>
/// The effect prefabs, from Resources/Vfx.
/// </summary>
public static class Vfx
{
	public static GameObject PfbBigBallHit { get { return Util.LoadResourceGO("Vfx/BigBallHit"); } }
	public static GameObject PfbConfetti { get { return Util.LoadResourceGO("Vfx/Confetti"); } }
	public static GameObject PfbDizzy { get { return Util.LoadResourceGO("Vfx/Dizzy"); } }
	public static GameObject PfbFireCalm { get { return Util.LoadResourceGO("Vfx/FireCalm"); } }
	public static GameObject PfbFireworkSingle { get { return Util.LoadResourceGO("Vfx/FireworkSingle"); } }
	public static GameObject PfbFireworkTrail { get { return Util.LoadResourceGO("Vfx/FireworkTrail"); } }
	public static GameObject PfbShield { get { return Util.LoadResourceGO("Vfx/Shield"); } }
}
