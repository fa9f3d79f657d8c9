using UnityEngine;

/// <summary>
/// The "GameLoad" scene's loader: it stays alive into the game and loads the track.
/// </summary>
public class GameLoader : MonoBehaviour
{
	public static TrackType TrackToLoad;

	void Start()
	{
		DontDestroyOnLoad(gameObject);
		Loader.GameLoadSceneObjectsToDestroy.Add(gameObject);

		Loader.LoadGameScene(TrackToLoad);
	}
}
