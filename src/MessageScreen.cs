using System;
using UnityEngine;

/// <summary>
/// A message with one button that confirms it.
/// </summary>
public class MessageScreen : ScreenBase
{
	public UILabel TextLabel;
	public UILabel ButtonLabel;

	/// <summary>
	/// Raise Confirmed after the screen has closed instead of before.
	/// </summary>
	public bool CallAfterClose;

	public event EventHandler Confirmed;

	public void Init(string _textTag, string _buttonTag)
	{
		TextLabel.text = Loca.Get(_textTag);
		ButtonLabel.text = Loca.Get(_buttonTag);
	}

	/// <summary>
	/// The button's handler.
	/// </summary>
	public void Confirm()
	{
		if (CallAfterClose)
		{
			Close();
			RaiseConfirmed();
		}
		else
		{
			RaiseConfirmed();
			Close();
		}
	}

	private void RaiseConfirmed()
	{
		if (Confirmed != null)
		{
			Confirmed(this, EventArgs.Empty);
		}
	}
}
