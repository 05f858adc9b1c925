using UnityEngine;

public static class Layers
{
	public static int GetLayerMask(LayerIds id) { throw new System.NotImplementedException("issue 6"); }
}
