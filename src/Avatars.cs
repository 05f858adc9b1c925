using System;
using System.Collections;
using Crystal;
using UnityEngine;

/// <summary>
/// The avatars (one per AvatarRsc, in that order): definitions, models, the active one and the
/// unlocked ones, persisted. Avatar 0 is owned from the start.
/// </summary>
public static class Avatars
{
	private const string KeyActive = "ffc33000";
	private const string KeyUnlocks = "ffc33010";

	/// <summary>
	/// The chosen avatar's index.
	/// </summary>
	public static int ActiveIdx { get { return ValidateIdx(Settings.Load(KeyActive, 0)); } }

	public static int GetTotal()
	{
		return Enum.GetValues(typeof(AvatarRsc)).Length;
	}

	/// <summary>
	/// An index outside the avatars gives the first.
	/// </summary>
	public static int ValidateIdx(int idx)
	{
		return idx >= 0 && idx < GetTotal() ? idx : 0;
	}

	public static AvatarDef GetDefinition(int idx)
	{
		return Resources.Load<AvatarDef>(ResourceNames.GetDef((AvatarRsc)ValidateIdx(idx)));
	}

	public static AvatarDef GetActiveDefinition()
	{
		return GetDefinition(ActiveIdx);
	}

	public static GameObject GetRscModel(int idx)
	{
		return Util.LoadResourceGO(ResourceNames.GetModel((AvatarRsc)ValidateIdx(idx)));
	}

	public static void SetIdx(int idx)
	{
		Settings.Save(KeyActive, ValidateIdx(idx));
	}

	private static BitArray GetUnlocks()
	{
		BitArray bits = PlayerPrefs.HasKey(KeyUnlocks)
			? Crypto.DecryptBitArray(PlayerPrefs.GetString(KeyUnlocks), 8)
			: new BitArray(8);
		bits[0] = true;
		return bits;
	}

	public static bool IsUnlockOwned(int idx)
	{
		BitArray bits = GetUnlocks();
		return idx >= 0 && idx < bits.Length && bits[idx];
	}

	public static void SetUnlocks(int[] idxs)
	{
		BitArray bits = GetUnlocks();
		int length = 8 * ((GetTotal() + 7) / 8);
		if (bits.Length < length)
			bits.Length = length;
		foreach (int idx in idxs)
			bits[ValidateIdx(idx)] = true;
		PlayerPrefs.SetString(KeyUnlocks, Crypto.EncryptBitArray(bits));
	}

	/// <summary>
	/// Tells everyone the active avatar, whether it is owned, how many are owned of how many; no
	/// avatar is sold in this build, so its price text is empty.
	/// </summary>
	public static void FireNewSelection()
	{
		int owned = 0;
		for (int i = 0; i < GetTotal(); i++)
		{
			if (IsUnlockOwned(i))
				owned++;
		}
		AvatarDef def = GetActiveDefinition();
		EventManager.FireAvatar(new AvatarEventArgs(def, IsUnlockOwned(ActiveIdx), owned, GetTotal(), string.Empty));
	}
}
