/// <summary>
/// How one checkpoint went.
/// </summary>
public class CheckPointPerformanceInfo
{
	public int CardValue;
	public CardController.CardEvent CardEvent;
	public float XPValue;
	public Checkpoint.PositionTiming Timing;
}
