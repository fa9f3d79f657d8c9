/// <summary>
/// A fixed static table from TrackType to scene name; Get gives null for a type without an entry,
/// and Scenes.Register adds one scene per entry.
/// </summary>
public class TrackDatabase
{
	/// <summary>
	/// One entry per TrackType.
	/// </summary>
	public static TrackData[] Tracks = new TrackData[]
	{
		new TrackData(TrackType.Argentina, "Track_Argentina"),
		new TrackData(TrackType.Finland, "Track_Finland"),
		new TrackData(TrackType.Germany, "Track_Germany")
	};

	public TrackData Get(TrackType _track)
	{
		foreach (TrackData _data in Tracks)
		{
			if (_data.Type == _track)
			{
				return _data;
			}
		}
		return null;
	}
}
