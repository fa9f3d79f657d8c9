public class TrackData
{
	public TrackType Type;
	/// <summary>
	/// The name of the track's scene.
	/// </summary>
	public string SceneToLoad;

	public TrackData(TrackType _type, string _sceneToLoad)
	{
		Type = _type;
		SceneToLoad = _sceneToLoad;
	}
}
