public class CardData
{
	public int Id;
	public CardShape Shape;
	/// <summary>
	/// 1 to 3.
	/// </summary>
	public int EnergyCost;

	/// <summary>
	/// The level at which a random unlock can pick this card; 0 is a starting card, -1 none.
	/// </summary>
	public int UnlockLevel = -1;
	/// <summary>
	/// The level whose reaching unlocks this card; -1 none.
	/// </summary>
	public int LevelUpLevel = -1;
	public bool UnlockedByMedal;
	public MedalType Medal;
	public TrackType MedalTrack;
	/// <summary>
	/// The code that unlocks this card; null none.
	/// </summary>
	public string UnlockCode;

	/// <summary>
	/// The card's value per TerrainType: 1 to 9 where it suits the terrain, 0 elsewhere.
	/// </summary>
	private int[] mTerrainValues;

	public CardData(int _id, CardShape _shape, int _energyCost, int[] _terrainValues)
	{
		Id = _id;
		Shape = _shape;
		EnergyCost = _energyCost;
		mTerrainValues = _terrainValues;
	}

	public int GetId
	{
		get { return Id; }
	}

	public int GetValue(TerrainType _terrain)
	{
		return mTerrainValues[(int)_terrain];
	}
}
