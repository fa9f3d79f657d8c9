/*
 * Checks the game's helpers: the JSON extension methods on collections and strings, label text
 * size and anchor lookup, the shared quad mesh and cubic Bezier sampling. The inputs are built in
 * place, so no level needs to load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests : GameTestBase
{
	[Fact]
	public void JsonRoundTrips()
	{
		Hashtable _data = new Hashtable();
		_data["track"] = "Argentina";
		_data["time"] = 61234;
		_data["music"] = false;
		_data["cards"] = new ArrayList(new int[] { 1, 2 });
		Hashtable _back = _data.toJson().hashtableFromJson();

		Assert.Equal("Argentina", _back["track"]);
		// Numbers come back as doubles, in lists too, while strings and bools keep their types.
		Assert.Equal(61234.0, _back["time"]);
		Assert.Equal(false, _back["music"]);
		Assert.Equal(new ArrayList(new double[] { 1, 2 }), _back["cards"]);
		Dictionary<string, string> _strings = new Dictionary<string, string>();
		_strings["LOAD_GAME_RETRY"] = "Retry";
		// A string dictionary serializes as a JSON object as well.
		Assert.Equal("Retry", _strings.toJson().hashtableFromJson()["LOAD_GAME_RETRY"]);
	}

	[Fact]
	public void JsonOfTheWrongKindGivesNull()
	{
		// Valid JSON of the other kind gives null, just as text that is not JSON does.
		Assert.Null("[1, 2]".hashtableFromJson());
		Assert.Null("{\"a\": 1}".arrayListFromJson());
		Assert.Null("not json".hashtableFromJson());
		Assert.Equal(2, "[1, 2]".arrayListFromJson().Count);
	}

	[Fact]
	public void TextSizeAndTheAnchorAboveALabel()
	{
		GameObject _anchor = new GameObject("Anchor");
		_anchor.AddComponent<UIExtAnchor>();
		// The hierarchy is Anchor, then Panel, then Label, so the anchor sits two levels above the
		// label.
		GameObject _labelObject = Scenes.Child(Scenes.Child(_anchor, "Panel"), "Label");
		UILabel _label = _labelObject.AddComponent<UILabel>();
		_label.text = "ab\nabcd";
		_labelObject.transform.localScale = new Vector3(20f, 30f, 1f);

		// 80 by 60 matches the longest line's 4 characters at x scale 20 and the 2 lines at y
		// scale 30.
		Assert.Equal(new Vector2(80f, 60f), NGUIHelper.GetTextsize(_label));
		Assert.Same(_anchor.GetComponent<UIExtAnchor>(), NGUIHelper.GetParentUIExtAnchor(_labelObject.transform));
		// The search starts above the given transform, so the anchor does not find itself, and a
		// message is logged.
		Assert.Null(NGUIHelper.GetParentUIExtAnchor(_anchor.transform));
		Assert.Contains("Anchor does not have an UIExtAnchor above itself", Log);
	}

	[Fact]
	public void QuadIsAFlatSquareFacingUp()
	{
		Mesh _quad = SimpleMeshGenerator.Quad(false);
		// The quad lies in the y = 0 plane, from -0.5 to 0.5, with two triangles that share
		// vertices 0 and 2.
		Assert.Equal(new Vector3(-0.5f, 0f, 0.5f), _quad.vertices[0]);
		Assert.Equal(new Vector3(0.5f, 0f, -0.5f), _quad.vertices[2]);
		Assert.Equal(new int[] { 0, 1, 2, 2, 3, 0 }, _quad.triangles);
		Assert.All(_quad.normals, delegate (Vector3 _normal) { Assert.Equal(new Vector3(0f, 1f, 0f), _normal); });
		Assert.Equal(new Vector2(1f, 1f), _quad.uv[0]);
	}

	[Fact]
	public void QuadIsSharedPerFlipWithUFlipped()
	{
		// The same mesh is handed out again for each flip value.
		Assert.Same(SimpleMeshGenerator.Quad(true), SimpleMeshGenerator.Quad(true));
		Assert.Same(SimpleMeshGenerator.Quad(false), SimpleMeshGenerator.Quad(false));
		Assert.NotSame(SimpleMeshGenerator.Quad(true), SimpleMeshGenerator.Quad(false));
		// Flipping mirrors u: uv[0] is (1, 1) unflipped and (0, 1) flipped.
		Assert.Equal(new Vector2(0f, 1f), SimpleMeshGenerator.Quad(true).uv[0]);
		Assert.Equal(new Vector2(1f, 0f), SimpleMeshGenerator.Quad(true).uv[2]);
	}

	[Fact]
	public void BezierRunsFromTheFirstToTheLastPoint()
	{
		Vector3 _p1 = new Vector3(0f, 0f, 0f);
		Vector3 _p2 = new Vector3(8f, 0f, 0f);
		Vector3 _p3 = new Vector3(8f, 8f, 0f);
		Vector3 _p4 = new Vector3(0f, 8f, 8f);
		Assert.Equal(_p1, SplineHelper.SampleCubicBezier(_p1, _p2, _p3, _p4, 0f));
		Assert.Equal(_p4, SplineHelper.SampleCubicBezier(_p1, _p2, _p3, _p4, 1f));
		// At t = 0.5 the weights are 1/8, 3/8, 3/8 and 1/8: x = (0 + 24 + 24 + 0) / 8 = 6, y = (0
		// + 0 + 24 + 8) / 8 = 4 and z = 8 / 8 = 1.
		Assert.Equal(new Vector3(6f, 4f, 1f), SplineHelper.SampleCubicBezier(_p1, _p2, _p3, _p4, 0.5f));
	}
}
