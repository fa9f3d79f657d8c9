using System.Collections.Generic;

/// <summary>
/// The state of one race.
/// </summary>
public class GameSessionData
{
	/// <summary>
	/// The card in each slot, null for an empty slot.
	/// </summary>
	public CardData[] CardsSelected;
	public int CurrentEnergy = 10;
	public bool OnlyPerfectTimings = true;
	public bool OnlyPerfectOrGoodTimings = true;
	public float GainedXP = 0f;
	public List<CheckPointPerformanceInfo> CheckpointPerformance = new List<CheckPointPerformanceInfo>();
	public bool RaceStarted = false;
	public bool RaceFinished = false;
}
