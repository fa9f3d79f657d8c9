using UnityEngine;

/// <summary>
/// Opens the UI's screens, its children, one at a time.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public static ScreenManager Instance { get; private set; }

	private GUITexture mBlackOverlay;
	private ScreenBase mOpenScreen;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// A full-screen black overlay, shown while set; a level load clears it.
	/// </summary>
	public bool ForceBlack
	{
		get { return mBlackOverlay != null && mBlackOverlay.enabled; }
		set
		{
			if (mBlackOverlay == null)
			{
				GameObject _overlay = new GameObject("ForceBlack");
				_overlay.transform.parent = transform;
				_overlay.transform.localScale = new Vector3(0f, 0f, 1f);
				mBlackOverlay = _overlay.AddComponent<GUITexture>();
				Texture2D _texture = new Texture2D(1, 1);
				_texture.SetPixel(0, 0, Color.white);
				mBlackOverlay.texture = _texture;
				mBlackOverlay.color = Color.black;
			}
			mBlackOverlay.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
			mBlackOverlay.enabled = value;
		}
	}

	void OnLevelWasLoaded(int _level)
	{
		ForceBlack = false;
	}

	/// <summary>
	/// Closes the screen open before and opens the child screen of that name; null where none has it.
	/// </summary>
	public ScreenBase OpenScreen(string _name)
	{
		Transform _child = transform.FindChild(_name);
		ScreenBase _screen = _child != null ? _child.GetComponent<ScreenBase>() : null;
		if (_screen == null)
		{
			Debug.LogError("No screen named " + _name);
			return null;
		}

		if (mOpenScreen != null)
		{
			mOpenScreen.Close();
		}
		mOpenScreen = _screen;
		_screen.Open();
		return _screen;
	}
}
