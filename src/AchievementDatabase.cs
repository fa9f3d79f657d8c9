using System.Collections.Generic;

public class AchievementDatabase
{
	private Dictionary<AchievementType, string> mOnlineIDs = new Dictionary<AchievementType, string>()
	{
		{ AchievementType.AchievementType_PerfectTimings, "achievement_perfect_timings" }
	};

	/// <summary>
	/// The achievement's id on the social platform.
	/// </summary>
	public string GetOnlineID(AchievementType _type)
	{
		return mOnlineIDs[_type];
	}
}
