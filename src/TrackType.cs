/// <summary>
/// The tracks; TrackDatabase maps each to its scene name.
/// </summary>
public enum TrackType
{
	Argentina,
	Finland,
	Germany
}
