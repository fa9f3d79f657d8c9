/// <summary>
/// Terrain kinds, in the same order as each card's terrain values array.
/// </summary>
public enum TerrainType
{
	Tarmac,
	Gravel,
	Snow
}
