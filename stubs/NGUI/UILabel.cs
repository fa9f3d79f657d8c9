// Stand-in for the UI plug-in's text label; nothing renders here.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;

	public Transform cachedTransform
	{
		get { return transform; }
	}

	/// <summary>
	/// The printed size of the text in font-size units: one unit a character across its longest line,
	/// one a line down.
	/// </summary>
	public Vector2 relativeSize
	{
		get
		{
			string[] _lines = text.Split('\n');
			int _longest = 0;
			foreach (string _line in _lines)
			{
				_longest = Math.Max(_longest, _line.Length);
			}
			return new Vector2(_longest, _lines.Length);
		}
	}
}
