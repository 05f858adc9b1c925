/// <summary>
/// Physics layer masks.
/// </summary>
public static class Layers
{
	public static int GetLayerMask(LayerIds id)
	{
		return 1 << (int)id;
	}
}
