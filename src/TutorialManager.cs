using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	public static TutorialManager Instance { get; private set; }

	/// <summary>
	/// Set by a tutorial until its first checkpoint is reached.
	/// </summary>
	public bool BeforeFirstCheckpoint = false;

	void Awake()
	{
		Instance = this;
	}
}
