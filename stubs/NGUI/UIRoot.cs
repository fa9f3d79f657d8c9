// Stand-in for the UI plug-in's root: how tall the UI is in its own units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 720;
}
