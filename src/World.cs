using UnityEngine;

/// <summary>
/// The track scene's car and its drive state.
/// </summary>
public class World : MonoBehaviour
{
	public static World Inst { get; private set; }

	public CarDriveInfo CarDriveInfo { get; private set; }
	public GameObject Car;

	void Awake()
	{
		Inst = this;
		CarDriveInfo = new CarDriveInfo();

		// A track scene that was not reached through Loader.LoadGameScene was opened directly.
		if (!Loader.sInGameScene)
		{
			Loader.LoadDirectly();
		}
	}
}
