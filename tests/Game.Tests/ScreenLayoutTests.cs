/*
 * Checks how ResManager, found on the 2D UI camera, turns the screen size into a viewport, black
 * bars, anchor positions and a texture quality. Resize sets a resolution and runs one frame so the
 * new size is picked up. Bar and AssertAnchor read back children of the manager's transform.
 */
using System;
using UnityEngine;
using Xunit;

public class ScreenLayoutTests : GameTestBase
{
	[Fact]
	public void A16By9ScreenIsLaidOutAroundTheLayoutPort()
	{
		Transform _camera = StartWithResManager().transform;
		EngineHost.RunFrame(FRAME_TIME);

		Assert.Equal(new Rect(0f, 0f, 1280f, 720f), ResManager.ViewPort);
		Assert.Equal(640f, ResManager.VirtualViewPort.height);
		// The virtual height is 640, so the width is 640 × 1280 / 720 ≈ 1137.78.
		Assert.Equal(1137.78f, ResManager.VirtualViewPort.width, 2);
		Assert.Equal(new int[] { 100, 100, 0, 0 }, new int[] { ResManager.LayoutDistLeft, ResManager.LayoutDistRight, ResManager.LayoutDistTop, ResManager.LayoutDistBottom });
		Assert.Equal(640, GameObject.Find("UI Root (2D)").GetComponent<UIRoot>().manualHeight);
		AssertAnchor(_camera, "ScreenTL", -640f, 360f);
		AssertAnchor(_camera, "ScreenTR", 640f, 360f);
		AssertAnchor(_camera, "ScreenBL", -640f, -360f);
		AssertAnchor(_camera, "ScreenBR", 640f, -360f);
		// Layout corners sit at ±540, 100 pixels in from the screen corners at ±640, matching
		// LayoutDistLeft and LayoutDistRight.
		AssertAnchor(_camera, "LayoutTL", -540f, 360f);
		AssertAnchor(_camera, "LayoutTR", 540f, 360f);
		AssertAnchor(_camera, "LayoutBL", -540f, -360f);
		AssertAnchor(_camera, "LayoutBR", 540f, -360f);
	}

	[Fact]
	public void AResolutionChangeLaysTheScreenOutAgain()
	{
		ResManager _res = StartWithResManager();
		int _changes = 0;
		EventHandler<EventArgs> _handler = delegate { _changes++; };
		// ResolutionChanged is used through the type, so it is static; the finally block removes
		// the handler so later tests don't keep counting.
		ResManager.ResolutionChanged += _handler;
		try
		{
			Resize(1600, 600);
			Assert.Equal(1, _changes);
			// 1600×600 is wider than 16:9, so the viewport keeps 600 × 16/9 ≈ 1066 and is centred
			// with 267 on each side.
			Assert.Equal(new Rect(267f, 0f, 1066f, 600f), ResManager.ViewPort);
			Assert.Equal(new Rect(0f, 0f, 267f, 600f), Bar(_res, "BlackBar1").pixelInset);
			// The right bar starts where the viewport ends: 267 + 1066 = 1333.
			Assert.Equal(new Rect(1333f, 0f, 267f, 600f), Bar(_res, "BlackBar2").pixelInset);
			// X is pulled in to the viewport's left edge, 267, and y to the last row, 600 − 1 =
			// 599.
			Assert.Equal(new Vector2(267f, 599f), _res.ClampToViewPort(new Vector2(0f, 700f)));
			Assert.Equal(ResManager.TexQuality.HD, ResManager.TextureQuality);

			Resize(800, 800);
			// 800×800 is taller than 4:3, so the viewport is 800×600 with 100 above and below.
			Assert.Equal(new Rect(0f, 100f, 800f, 600f), ResManager.ViewPort);
			Assert.Equal(new Rect(0f, 0f, 800f, 100f), Bar(_res, "BlackBar1").pixelInset);
			Assert.True(Bar(_res, "BlackBar2").enabled);

			Resize(1024, 768);
			// 1024×768 is exactly 4:3, so both bars are turned off.
			Assert.False(Bar(_res, "BlackBar1").enabled);
			Assert.False(Bar(_res, "BlackBar2").enabled);
			Assert.Equal(ResManager.TexQuality.HD, ResManager.TextureQuality);
			Resize(640, 480);
			Assert.Equal(ResManager.TexQuality.SD, ResManager.TextureQuality);
			Resize(2048, 1536);
			Assert.Equal(ResManager.TexQuality.HDR, ResManager.TextureQuality);
			// Each of the five Resize calls raised exactly one change.
			Assert.Equal(5, _changes);
		}
		finally
		{
			ResManager.ResolutionChanged -= _handler;
		}
	}

	[Fact]
	public void OnlyLandscapeOrientationsTurnTheScreen()
	{
		StartWithResManager();
		EngineHost.SetDeviceOrientation(DeviceOrientation.LandscapeRight);
		EngineHost.RunFrame(FRAME_TIME);
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);

		EngineHost.SetDeviceOrientation(DeviceOrientation.Portrait);
		EngineHost.RunFrame(FRAME_TIME);
		// Portrait leaves the screen in its last landscape orientation.
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
	}

	private ResManager StartWithResManager()
	{
		StartGame();
		return GameObject.Find("UI Root (2D)/Camera").GetComponent<ResManager>();
	}

	private static void Resize(int _width, int _height)
	{
		Screen.SetResolution(_width, _height, true);
		EngineHost.RunFrame(FRAME_TIME);
	}

	private static GUITexture Bar(ResManager _res, string _name)
	{
		return _res.transform.FindChild(_name).GetComponent<GUITexture>();
	}

	private static void AssertAnchor(Transform _camera, string _name, float _x, float _y)
	{
		Vector3 _position = _camera.FindChild(_name).localPosition;
		Assert.Equal(new float[] { _x, _y }, new float[] { _position.x, _position.y });
	}
}
