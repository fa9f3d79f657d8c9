/// <summary>
/// Names the achievements the game reports; there is only one, for perfect timings.
/// </summary>
public enum AchievementType
{
	AchievementType_PerfectTimings
}
