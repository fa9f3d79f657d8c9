using UnityEngine;

/// <summary>
/// The object sounds are played on.
/// </summary>
public class AudioHolder : MonoBehaviour
{
	public static Transform AudioHolderTransform;

	void Awake()
	{
		AudioHolderTransform = transform;
	}
}
