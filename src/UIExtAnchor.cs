using UnityEngine;

/// <summary>
/// Keeps its object at a corner of the viewport, in pixels from the viewport's centre; with the
/// layout offset it moves inwards by the layout distances.
/// </summary>
public class UIExtAnchor : MonoBehaviour
{
	public enum Side
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

	public Side side;
	public bool useLayoutOffset;

	void Update()
	{
		bool _left = side == Side.TopLeft || side == Side.BottomLeft;
		bool _top = side == Side.TopLeft || side == Side.TopRight;
		float _x = ResManager.ViewPort.width / 2f;
		float _y = ResManager.ViewPort.height / 2f;
		if (useLayoutOffset)
		{
			_x -= _left ? ResManager.LayoutDistLeft : ResManager.LayoutDistRight;
			_y -= _top ? ResManager.LayoutDistTop : ResManager.LayoutDistBottom;
		}
		transform.localPosition = new Vector3(_left ? -_x : _x, _top ? _y : -_y, 0f);
	}
}
