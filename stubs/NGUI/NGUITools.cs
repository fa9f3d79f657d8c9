// Stand-in for the UI plug-in's helpers.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// The component on the object itself, else on the nearest of its parents; null where none has it.
	/// </summary>
	public static T FindInParents<T>(GameObject _gameObject) where T : Component
	{
		for (Transform _current = _gameObject.transform; _current != null; _current = _current.parent)
		{
			T _found = _current.GetComponent<T>();
			if (_found != null)
			{
				return _found;
			}
		}
		return null;
	}
}
