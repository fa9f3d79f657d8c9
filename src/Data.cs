/// <summary>
/// The game's fixed data.
/// </summary>
public static class Data
{
	public static TrackDatabase Tracks = new TrackDatabase();
	public static AchievementDatabase Achievements = new AchievementDatabase();
	public static CardsDatabase CardsDatabase = new CardsDatabase();
}
