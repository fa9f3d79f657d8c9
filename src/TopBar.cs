/*
 * A singleton set in Awake; Hide switches the bar and everything below it off.
 */
using UnityEngine;

public class TopBar : MonoBehaviour
{
	public static TopBar Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
}
