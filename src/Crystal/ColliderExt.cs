using UnityEngine;

namespace Crystal
{
/// <summary>
/// Collider volumes in world units.
/// </summary>
public static class ColliderExt
{
	/// <summary>
	/// Size times the lossy scale on each axis.
	/// </summary>
	public static float Vol(this BoxCollider col)
	{
		Vector3 s = Vector3.Scale(col.size, col.transform.lossyScale);
		return Mathf.Abs(s.x * s.y * s.z);
	}

	/// <summary>
	/// 4/3 pi r^3 times the lossy scale on each axis.
	/// </summary>
	public static float Vol(this SphereCollider col)
	{
		Vector3 s = col.transform.lossyScale;
		return Mathf.Abs(4f / 3f * Mathf.PI * col.radius * col.radius * col.radius * s.x * s.y * s.z);
	}
}
}
