/// <summary>
/// How a spawn point draws its number of objects.
/// </summary>
public enum SpawnAmt
{
	Random_Low,
	Random_High
}
