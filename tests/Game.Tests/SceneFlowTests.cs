/*
 * Drives the game through scene loads by running engine frames until a named level is reached,
 * comparing the list of levels passed with the expected route. After each route it checks what is
 * left behind: the forced black screen, the UI camera's audio listener, the session's track,
 * energy and selected cards, and the objects queued for destruction. One test writes a private
 * static field by reflection to force the restart path into its missing-scene branch.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneFlowTests : GameTestBase
{
	[Fact]
	public void StartingARaceGoesThroughGameLoadToTheTrack()
	{
		StartGame();
		Loader.StartLoadingGameScene(TrackType.Argentina);
		// Starting a load sets ForceBlack before any frame runs; it is cleared once the track is
		// reached.
		Assert.True(ScreenManager.Instance.ForceBlack);

		Assert.Equal(new string[] { "Menu", "GameLoad", TRACK_SCENE }, RunUntilLevel(TRACK_SCENE));
		Assert.False(ScreenManager.Instance.ForceBlack);
		Assert.False(GameObject.Find("UI Root (2D)/Camera").GetComponent<AudioListener>().enabled);
		Assert.Equal(TrackType.Argentina, GameSessionManager.Instance.CurrentTrack);
		Assert.Equal(10, Session.CurrentEnergy);
		Assert.Equal(CardShape.SShapedCurve, Session.CardsSelected[5].Shape);
		Assert.Equal("GameLoader", Assert.Single(Loader.GameLoadSceneObjectsToDestroy).name);
	}

	[Fact]
	public void RestartingAnUnknownSceneStartsArgentina()
	{
		StartGame();
		// The scene name that LoadGameScene and LoadDirectly keep, set to one no track has.
		typeof(Loader).GetField("sTrackSceneName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "Track_Unknown");
		Loader.RestartGame();

		// The unknown name is logged as an error and progress is still saved, yet frames still end
		// on the track scene.
		Assert.Contains("Error: Can't find scene: Track_Unknown", Log);
		Assert.Contains("Game progress saved", Log);
		RunUntilLevel(TRACK_SCENE);
	}

	[Fact]
	public void ReturningToTheMenuSavesAndOpensFromGameScreen()
	{
		StartGame();
		Loader.StartLoadingGameScene(TrackType.Argentina);
		RunUntilLevel(TRACK_SCENE);

		Loader.ReturnToMainMenu();
		Assert.Contains("Game progress saved", Log);
		Assert.NotNull(GameObject.Find("UI Root (2D)/Screens/FromGameScreen"));
		Assert.True(GameObject.Find("UI Root (2D)/Camera").GetComponent<AudioListener>().enabled);
		// The destroy list is emptied and GameLoader is gone at once, before any frame runs.
		Assert.Empty(Loader.GameLoadSceneObjectsToDestroy);
		Assert.Null(GameObject.Find("GameLoader"));
		RunUntilLevel("Menu");
		Assert.Null(GameObject.Find("World"));
	}

	[Fact]
	public void ATrackSceneOpenedDirectlyStartsThroughInitial()
	{
		Application.LoadLevel("Track_Finland");
		EngineHost.RunFrame(FRAME_TIME);
		// A track opened directly goes through Initial and GameLoad before coming back to itself.
		Assert.Equal(new string[] { "Track_Finland", "Initial", "GameLoad" }, RunUntilLevel("GameLoad"));
		RunUntilLevel("Track_Finland");

		Assert.Equal(TrackType.Finland, GameSessionManager.Instance.CurrentTrack);
		// Menu is never on this route, so InitializedFromMenu stays false and no TopBar exists.
		Assert.False(Loader.InitializedFromMenu);
		Assert.Null(GameObject.Find("UI Root (2D)/TopBar"));
		Assert.NotNull(GameObject.Find("World"));
	}
}
