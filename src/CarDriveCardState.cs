/// <summary>
/// Whether no card, a card of the right shape, or one of the wrong shape was played.
/// </summary>
public enum CarDriveCardState
{
	NoneCardPlayed,
	CorrectShapePlayed,
	WrongShapePlayed
}
