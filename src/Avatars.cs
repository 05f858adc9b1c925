using UnityEngine;

public static class Avatars
{
	public static void FireNewSelection() { throw new System.NotImplementedException("issue 4"); }
	public static AvatarDef GetActiveDefinition() { throw new System.NotImplementedException("issue 4"); }
	public static AvatarDef GetDefinition(int idx) { throw new System.NotImplementedException("issue 4"); }
	public static GameObject GetRscModel(int idx) { throw new System.NotImplementedException("issue 4"); }
	public static int GetTotal() { throw new System.NotImplementedException("issue 4"); }
	public static bool IsUnlockOwned(int idx) { throw new System.NotImplementedException("issue 4"); }
	public static void SetIdx(int idx) { throw new System.NotImplementedException("issue 4"); }
	public static void SetUnlocks(int[] idxs) { throw new System.NotImplementedException("issue 4"); }
	public static int ValidateIdx(int idx) { throw new System.NotImplementedException("issue 4"); }
}
