/// <summary>
/// Physics layers.
/// </summary>
public enum LayerIds
{
	Default = 0,
	Terrain = 8,
	Obstacle = 9,
	Player = 10,
	Trigger = 11
}
