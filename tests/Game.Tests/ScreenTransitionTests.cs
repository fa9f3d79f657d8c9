/*
 * Checks when screen transitions play: a screen opened through ScreenManager starts its
 * on-transition only after a delay. A hand-built ScreenBase with a ScreenAnimationDelay hides its
 * panel until that delay passes. RunFrames advances the engine by a number of fixed frames.
 */
using UnityEngine;
using Xunit;

public class ScreenTransitionTests : GameTestBase
{
	[Fact]
	public void AScreenPlaysItsTransitionAfterTheDelay()
	{
		StartGame();
		ScreenManager.Instance.OpenScreen("FromGameScreen");
		Animation _animation = GameObject.Find("UI Root (2D)/Screens/FromGameScreen/Panel").GetComponent<Animation>();

		RunFrames(9);
		// Not playing after nine frames but playing after twelve, so the delay ends in between.
		Assert.False(_animation.IsPlaying(ScreenBase.TRANSITION_ON_NAME));
		RunFrames(3);
		Assert.True(_animation.IsPlaying(ScreenBase.TRANSITION_ON_NAME));
	}

	[Fact]
	public void AHiddenDelayComesBackAndAMissingClipPlaysNothing()
	{
		GameObject _screenObject = new GameObject("Screen");
		ScreenBase _screen = _screenObject.AddComponent<ScreenBase>();
		GameObject _panel = Scenes.Child(_screenObject, "Panel");
		Animation _animation = _panel.AddComponent<Animation>();
		AnimationClip _clip = new AnimationClip();
		_clip.length = 1f;
		_animation.AddClip(_clip, ScreenBase.TRANSITION_ON_NAME);
		ScreenAnimationDelay _delay = _panel.AddComponent<ScreenAnimationDelay>();
		_delay.deactivateInBetween = true;
		_delay.delayTransitionOn = 0.1f;

		_screen.Open();
		// With deactivateInBetween set, the panel is inactive from Open until the 0.1 second delay
		// passes.
		Assert.False(_panel.active);
		RunFrames(7);
		Assert.True(_panel.active);
		Assert.True(_animation.IsPlaying(ScreenBase.TRANSITION_ON_NAME));

		_screen.Close();
		Assert.True(_panel.active);
		// No off clip was added, so Close plays nothing and the panel stays active.
		Assert.Null(_animation[ScreenBase.TRANSITION_OFF_NAME]);
	}

	private static void RunFrames(int _count)
	{
		for (int i = 0; i < _count; i++)
		{
			EngineHost.RunFrame(FRAME_TIME);
		}
	}
}
