using UnityEngine;

/// <summary>
/// The game's start, on the managers' object of the "Initial" scene.
/// </summary>
public class GameCore : MonoBehaviour
{
	public static bool EnableBoostTrails = true;

	void Start()
	{
		DontDestroyOnLoad(gameObject);

		Loca.LoadStrings();

		CommunicationManager.Instance.Logging();
		CommunicationManager.Instance.LoadGame();
	}

	/// <summary>
	/// Goes on with the start once the progress has loaded: to the menu, or back to the track scene
	/// that was opened directly.
	/// </summary>
	public static void InitAfterGameProgressLoad()
	{
		AudioController.Instance.musicEnabled = GameProgressManager.Instance.MusicEnabled;

		CardUnlockManager.Instance.UnlockInitialCards();

		if (!Loader.InitializedFromMenu)
		{
			Loader.LoadTestScene();
		}
		else
		{
			Application.LoadLevel("Menu");
		}
	}
}
