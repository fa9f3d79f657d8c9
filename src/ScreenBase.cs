using UnityEngine;

/// <summary>
/// A screen of the UI; its ScreenAnimationDelay children play its transitions.
/// </summary>
public class ScreenBase : MonoBehaviour
{
	public const string TRANSITION_ON_NAME = "TransitionOn";
	public const string TRANSITION_OFF_NAME = "TransitionOff";

	public void Open()
	{
		gameObject.SetActiveRecursively(true);
		PlayTransitions(true);
	}

	public void Close()
	{
		PlayTransitions(false);
	}

	/// <summary>
	/// Runs on this screen, so a delay that hides its own object while it waits keeps going.
	/// </summary>
	private void PlayTransitions(bool _transitionOn)
	{
		foreach (ScreenAnimationDelay _delay in GetComponentsInChildren<ScreenAnimationDelay>())
		{
			StartCoroutine(_delay.PlayAnimationDelayed(_transitionOn));
		}
	}
}
