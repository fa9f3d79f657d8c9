/// <summary>
/// The named outcomes that a card play can be reported with.
/// </summary>
public enum CardPlayedNotificatonType
{
	FarFromCheckpoint,
	NotEnoughEnergy,
	CheckpointMissed,
	WrongShape,
	WrongTerrain,
	Bad,
	Good,
	Perfect,
	Boost
}
