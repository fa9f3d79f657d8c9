/*
 * Each test starts a race on Argentina through the shared base, moves the car with DriveTo and
 * plays cards from slots with TriggerCard. It then checks the car's speed factor and card state,
 * energy, XP, the recorded checkpoint performance, the notification text and colour, and which
 * checkpoints remain. Order matters: a card is judged against the checkpoint the car is in at that
 * moment, and leaving a checkpoint's range without a card counts as a miss. Each DriveTo also runs
 * a frame, as the key test shows. CheckRange's timing bands are also tested on a lone checkpoint.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Argentina's checkpoints in track order, with their middles: a straight at 130 (Tarmac), a
/// NormalCurve R at 280 (Gravel), a hairpin L at 430 (Tarmac), then three more. The starting cards
/// in slots 0 to 5: NormalStraight, NormalCurve, WideCurve, NarrowCurve, UShapedCurve, SShapedCurve.
/// </summary>
public class CardPlayTests : GameTestBase
{
	[Fact]
	public void AFittingCardAtACheckpointDrivesTheRace()
	{
		CardController _cards = StartRace();
		// Energy is set below the 10 a race starts with (the refused plays below leave it at 10),
		// so the change from a perfect play shows: 5 becomes 7.
		Session.CurrentEnergy = 5;

		// 130 is the straight's middle, so this play is timed Perfect.
		DriveTo(_cards, 130f);
		_cards.TriggerCard(_cards.Cards[0]);

		Assert.Equal(0.875f, _cards.DriveInfo.CardValues.SpeedFactor);
		Assert.Equal(CarDriveCardState.CorrectShapePlayed, _cards.DriveInfo.CardValues.State);
		Assert.Equal(7, Session.CurrentEnergy);
		// About 16.67 XP for a perfect straight; the boost test expects this same amount plus 5.
		Assert.Equal(100f / 6f, Session.GainedXP, 4);
		CheckPointPerformanceInfo _info = Assert.Single(Session.CheckpointPerformance);
		Assert.Equal(CardController.CardEvent.CorrectShape, _info.CardEvent);
		Assert.Equal(Checkpoint.PositionTiming.Perfect, _info.Timing);
		Assert.Equal(5, _info.CardValue);
		Assert.Equal("Perfect 5", Notification);
		Assert.Equal(Props.CARD_PLAYED_NOTIF_COLOR_PERFECT, GamePlayScreen.Instance.NotificationLabel.color);
		// The play uses up one of the six checkpoints.
		Assert.Equal(5, _cards.CheckpointsLeft.Count);
	}

	[Fact]
	public void ShapeAndTerrainDecideWhatACardDoes()
	{
		CardController _cards = StartRace();
		// CheckShape matches in either order: straight and S-curve fit each other both ways, while
		// straight and normal curve fit in neither.
		Assert.True(_cards.CheckShape(CardShape.NormalStraight, CardShape.SShapedCurve));
		Assert.True(_cards.CheckShape(CardShape.SShapedCurve, CardShape.NormalStraight));
		Assert.False(_cards.CheckShape(CardShape.NormalStraight, CardShape.NormalCurve));
		Assert.False(_cards.CheckShape(CardShape.NormalCurve, CardShape.NormalStraight));

		// The NarrowCurve card fits the straight, but is worth nothing on Tarmac.
		DriveTo(_cards, 130f);
		_cards.TriggerCard(_cards.Cards[3]);
		Assert.Equal("Wrong terrain", Notification);
		Assert.Equal(Props.CARD_PLAYED_NOTIF_COLOR_WRONG, GamePlayScreen.Instance.NotificationLabel.color);
		// A missed checkpoint also gives 0.65, so a wrong-terrain card drives like no card while
		// its state still counts as the correct shape.
		Assert.Equal(0.65f, _cards.DriveInfo.CardValues.SpeedFactor);
		Assert.Equal(CarDriveCardState.CorrectShapePlayed, _cards.DriveInfo.CardValues.State);
		// Energy falls by 2 from the starting 10, and no XP is earned.
		Assert.Equal(8, Session.CurrentEnergy);
		Assert.Equal(0f, Session.GainedXP);

		// The straight card does not fit a NormalCurve.
		DriveTo(_cards, 280f);
		_cards.TriggerCard(_cards.Cards[0]);
		Assert.Equal("Wrong shape", Notification);
		Assert.Equal(CarDriveCardState.WrongShapePlayed, _cards.DriveInfo.CardValues.State);
		// Index 1, because the wrong-terrain play at the straight was recorded first.
		Assert.Equal(CardController.CardEvent.WrongShape, Session.CheckpointPerformance[1].CardEvent);
		// Both resolved plays, right shape or wrong, use up their checkpoint: 6 minus 2 leaves 4.
		Assert.Equal(4, _cards.CheckpointsLeft.Count);
		Assert.False(Session.OnlyPerfectOrGoodTimings);
	}

	[Fact]
	public void ACardThatIsNotResolvedLeavesTheCheckpoint()
	{
		CardController _cards = StartRace();
		// 50 lies before the straight's range, so the card is refused and the energy stays at 10.
		DriveTo(_cards, 50f);
		_cards.TriggerCard(_cards.Cards[0]);
		Assert.Equal("Too far from a checkpoint", Notification);
		Assert.Equal(10, Session.CurrentEnergy);

		DriveTo(_cards, 130f);
		// The car is inside the range now, but 2 is less than card 4 needs, so the play is refused
		// and nothing is spent.
		Session.CurrentEnergy = 2;
		_cards.TriggerCard(_cards.Cards[4]);
		Assert.Equal("Not enough energy", Notification);
		Assert.Equal(2, Session.CurrentEnergy);
		Assert.False(Session.OnlyPerfectTimings);

		// Before the tutorial's first checkpoint the card costs its energy and nothing else.
		TutorialManager.Instance.BeforeFirstCheckpoint = true;
		// 2 becoming 1 shows card 0 costs 1 energy.
		_cards.TriggerCard(_cards.Cards[0]);
		Assert.Equal(1, Session.CurrentEnergy);

		// None of the three tries resolved the checkpoint: the car is still inside it, all six
		// remain and nothing is recorded.
		Assert.True(_cards.InsideCheckpointRange);
		Assert.Equal(6, _cards.CheckpointsLeft.Count);
		Assert.Empty(Session.CheckpointPerformance);
	}

	[Fact]
	public void PerfectsRefundEnergyAndTheThirdInARowBoosts()
	{
		CardController _cards = StartRace();
		// Clears achievements so that the percentage checked at the end comes from this test's
		// counts.
		CommunicationManager.Instance.ResetAchievements();
		// Two perfects are already counted; the three perfects below bring the total to 5.
		GameProgressManager.Instance.PerfectTimings = 2;
		// A perfect play nets +2 (5 to 7 in the first test), so 9 would become 11; the 10 expected
		// next shows that energy is capped there.
		Session.CurrentEnergy = 9;

		DriveTo(_cards, 130f);
		_cards.TriggerCard(_cards.Cards[0]);
		Assert.Equal(10, Session.CurrentEnergy);
		DriveTo(_cards, 280f);
		_cards.TriggerCard(_cards.Cards[1]);
		// Two perfects in a row do not boost yet; the third one does.
		Assert.False(_cards.DriveInfo.CardValues.BoostActive);

		// 190 plus the roughly 21.67 XP of this boosted perfect would pass 200, but the session
		// total stops at 200 while the checkpoint still records the full amount.
		Session.GainedXP = 190f;
		DriveTo(_cards, 430f);
		_cards.TriggerCard(_cards.Cards[4]);
		Assert.True(_cards.DriveInfo.CardValues.BoostActive);
		// The boost is visible on the car as its left boost trail being switched on.
		Assert.True(World.Inst.Car.transform.FindChild("Particles/BoostTrailL").GetComponent<TrailRenderer>().enabled);
		Assert.Equal(1f, _cards.DriveInfo.CardValues.SpeedFactor);
		Assert.Equal("Boost 7", Notification);
		Assert.Equal(Props.CARD_PLAYED_NOTIF_COLOR_BOOST, GamePlayScreen.Instance.NotificationLabel.color);
		Assert.Equal(200f, Session.GainedXP);
		Assert.Equal(100f / 6f + 5f, Session.CheckpointPerformance[2].XPValue, 4);

		// The 2 stored perfects plus this race's 3.
		Assert.Equal(5, GameProgressManager.Instance.PerfectTimings);
		CommunicationManager.Instance.OpenAchievements();
		// The count of 5 is reported to the platform as 50%.
		Assert.Contains("achievement_perfect_timings: 50%", Log);
	}

	[Fact]
	public void LeavingACheckpointWithoutACardIsAMiss()
	{
		CardController _cards = StartRace();
		DriveTo(_cards, 130f);
		// 170 lies past the straight's range, so leaving it without a card records a NonPlayed
		// miss.
		DriveTo(_cards, 170f);

		CheckPointPerformanceInfo _info = Assert.Single(Session.CheckpointPerformance);
		Assert.Equal(CardController.CardEvent.NonPlayed, _info.CardEvent);
		Assert.Equal(CarDriveCardState.NoneCardPlayed, _cards.DriveInfo.CardValues.State);
		Assert.Equal(0.65f, _cards.DriveInfo.CardValues.SpeedFactor);
		Assert.Equal("Checkpoint missed", Notification);
		Assert.Equal(1, GamePlayScreen.Instance.CheckpointsMissed);
		Assert.Equal(5, _cards.CheckpointsLeft.Count);
		Assert.False(_cards.InsideCheckpointRange);
	}

	[Fact]
	public void ForcedGameplayModesOverrideTheCard()
	{
		CardController _cards = StartRace();
		// Card_Based is the mode a race starts in.
		Assert.Equal(CardController.CheckpointGameplayType.Card_Based, _cards.CheckPointGameplay);

		// Perfect mode grades the play Perfect and gives full speed even for a NormalCurve card on
		// a straight, though the event is still recorded as WrongShape.
		_cards.CheckPointGameplay = CardController.CheckpointGameplayType.Perfect;
		DriveTo(_cards, 130f);
		_cards.TriggerCard(_cards.Cards[1]);
		Assert.Equal("Perfect 9", Notification);
		Assert.Equal(1f, _cards.DriveInfo.CardValues.SpeedFactor);
		Assert.Equal(CardController.CardEvent.WrongShape, Session.CheckpointPerformance[0].CardEvent);
		Assert.Equal(Checkpoint.PositionTiming.Perfect, Session.CheckpointPerformance[0].Timing);

		// None mode records no card played and a Good timing, even though the car is at the
		// curve's middle.
		_cards.CheckPointGameplay = CardController.CheckpointGameplayType.None;
		DriveTo(_cards, 280f);
		_cards.TriggerCard(_cards.Cards[1]);
		Assert.Equal(CarDriveCardState.NoneCardPlayed, _cards.DriveInfo.CardValues.State);
		Assert.Equal(Checkpoint.PositionTiming.Good, Session.CheckpointPerformance[1].Timing);
	}

	[Fact]
	public void AKeyPlaysItsSlotsCardOnRelease()
	{
		CardController _cards = StartRace();
		DriveTo(_cards, 130f);
		EngineHost.PressKey(KeyCode.Alpha3);
		DriveTo(_cards, 130f);
		// Neither the press, nor a frame with the key held, nor the release itself before a frame
		// has run plays anything.
		EngineHost.ReleaseKey(KeyCode.Alpha3);
		Assert.Empty(Session.CheckpointPerformance);

		// The first frame after the release plays the card in the slot that Alpha3 selects, worth
		// 7 here.
		DriveTo(_cards, 130f);
		Assert.Equal("Perfect 7", Notification);
		Assert.Equal(7, Session.CheckpointPerformance[0].CardValue);
	}

	[Fact]
	public void DirectionsAreSpokenInOrder()
	{
		CardController _cards = StartRace();
		DriveTo(_cards, 130f);
		_cards.TriggerCard(_cards.Cards[0]);
		// The car stays at each checkpoint for 50 frames before moving on; the log must then hold
		// the straight's lines (straight, perfect) ahead of the right curve's (right, 3, perfect).
		for (int i = 0; i < 50; i++)
		{
			DriveTo(_cards, 130f);
		}
		DriveTo(_cards, 280f);
		_cards.TriggerCard(_cards.Cards[1]);
		for (int i = 0; i < 50; i++)
		{
			DriveTo(_cards, 280f);
		}
		List<string> _voices = new List<string>();
		// Only the voice lines are kept, with the prefix cut off, so their order can be compared
		// as a list.
		foreach (string _line in Log.Split('\n'))
		{
			if (_line.StartsWith("Audio played: voice_"))
			{
				_voices.Add(_line.Trim().Substring("Audio played: ".Length));
			}
		}
		Assert.Equal(new string[] { "voice_straight_en", "voice_perfect_en", "voice_right_en", "voice_3_en", "voice_perfect_en" }, _voices);

		// A hairpin is only left or right.
		_cards.CheckpointsLeft[0].m_TurnSequence = Checkpoint.TurnSequence.LR;
		DriveTo(_cards, 430f);
		_cards.TriggerCard(_cards.Cards[4]);
		// An invalid sequence is logged, and no hairpin line is spoken.
		Assert.Contains("Invalid Turn Sequence: LR", Log);
		Assert.DoesNotContain("voice_hairpin", Log);
	}

	[Fact]
	public void CheckRangeGradesTheDistanceFromTheMiddle()
	{
		// Given -0.01 is Outside and 0 is Good, the range runs from 0 to 6, with its middle at 3.
		Checkpoint _checkpoint = Scenes.MakeCheckpoint(CardShape.NormalStraight, Checkpoint.TurnSequence.L, 1, TerrainType.Tarmac, 0f);
		_checkpoint.mEnd = 6f;
		// The grade follows the distance from 3: within 1 (2 to 4) is Perfect, within 2 VeryGood,
		// within 3 Good, ends included, and anything outside 0 to 6 is Outside; 1.99 lies 1.01
		// away, so it is VeryGood, and 0.99 lies 2.01 away, so it is Good.
		Assert.Equal(Checkpoint.PositionTiming.Outside, _checkpoint.CheckRange(-0.01f));
		Assert.Equal(Checkpoint.PositionTiming.Good, _checkpoint.CheckRange(0f));
		Assert.Equal(Checkpoint.PositionTiming.Good, _checkpoint.CheckRange(0.99f));
		Assert.Equal(Checkpoint.PositionTiming.VeryGood, _checkpoint.CheckRange(1f));
		Assert.Equal(Checkpoint.PositionTiming.VeryGood, _checkpoint.CheckRange(1.99f));
		Assert.Equal(Checkpoint.PositionTiming.Perfect, _checkpoint.CheckRange(2f));
		Assert.Equal(Checkpoint.PositionTiming.Perfect, _checkpoint.CheckRange(4f));
		Assert.Equal(Checkpoint.PositionTiming.VeryGood, _checkpoint.CheckRange(5f));
		Assert.Equal(Checkpoint.PositionTiming.Good, _checkpoint.CheckRange(6f));
		Assert.Equal(Checkpoint.PositionTiming.Outside, _checkpoint.CheckRange(6.01f));
	}
}
