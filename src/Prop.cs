/*
 * Themed scenery that maps its prop ID to a resource path before ThemedAsset loads the mesh.
 */
using UnityEngine;

public class Prop : ThemedAsset
{
	[SerializeField] private PropRsc RscMesh;

	protected override void Awake()
	{
		// Convert type to resource string
		if (ResourceNames.IsValid(RscMesh, gameObject))
		{
			RscBase = ResourceNames.Get(RscMesh);
		}

		base.Awake();
	}
}
