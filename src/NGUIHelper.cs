/*
 * Small NGUI layout helpers: the on-screen size of a label, and the nearest UIExtAnchor among a
 * transform's ancestors.
 */
using UnityEngine;

public static class NGUIHelper
{
	public static Vector2 GetTextsize(UILabel _label)
	{
		return new Vector2(_label.cachedTransform.localScale.x * _label.relativeSize.x,
		                   _label.cachedTransform.localScale.y * _label.relativeSize.y);
	}



	public static UIExtAnchor GetParentUIExtAnchor(Transform _child) 
	{
		// The search starts at the parent, skipping _child itself, and ends with an error and null
		// once it passes the root.
		if (_child.parent != null) 
		{
			UIExtAnchor anchor = _child.parent.GetComponent<UIExtAnchor>();

			if (anchor != null) 
			{
				return anchor;
			}

			return GetParentUIExtAnchor(_child.parent.transform);
		} 
		else 
		{
			Debug.LogError(_child.gameObject.name +" does not have an UIExtAnchor above itself in the object structure.");
			return null;
		}
	}
}
