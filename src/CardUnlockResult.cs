/// <summary>
/// Outcome of an unlock attempt: newly unlocked, already held, or no such card.
/// </summary>
public enum CardUnlockResult
{
	SuccessfullyUnlocked,
	AlreadyUnlocked,
	NotFound
}
