/*
 * Publishes the scene's checkpoints through a static Instance set in Awake; GetCheckpointsArray
 * returns a new copy stable-sorted by mStart and leaves Checkpoints untouched.
 */
using System.Linq;
using UnityEngine;

public class CheckpointController : MonoBehaviour
{
	public static CheckpointController Instance { get; private set; }

	public Checkpoint[] Checkpoints = new Checkpoint[0];

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The scene's checkpoints in track order.
	/// </summary>
	public Checkpoint[] GetCheckpointsArray()
	{
		return Checkpoints.OrderBy(_checkpoint => _checkpoint.mStart).ToArray();
	}
}
