/*
 * Checks how cards become unlocked: first the starting set, then a reward card by level, by medal
 * on a track and by code. Each TryUnlockCard returns whether a card was found and newly unlocked,
 * and passes the card's number out, or -1 when the card was already unlocked.
 */
using UnityEngine;
using Xunit;

public class CardUnlockTests : GameTestBase
{
	[Fact]
	public void UnlockInitialCardsUnlocksTheStartingCards()
	{
		Application.LoadLevel("Initial");
		EngineHost.RunFrame(FRAME_TIME);
		CardUnlockManager.Instance.UnlockInitialCards();

		Assert.Equal(new int[] { 1, 2, 3, 4, 5, 6 }, GameProgressManager.Instance.GetSelectedCards(TrackType.Argentina));
		Assert.False(GameProgressManager.Instance.IsCardUnlocked(7));
	}

	[Fact]
	public void LevelUnlocksTakeOnlyLockedCards()
	{
		StartGame();
		CardUnlockManager _unlock = CardUnlockManager.Instance;
		int _card;
		// No card is listed for level 3 with this flag; level 2 gives card 9 the first time only.
		Assert.Equal(CardUnlockResult.NotFound, _unlock.TryUnlockCard(3, true, out _card));
		Assert.Equal(CardUnlockResult.SuccessfullyUnlocked, _unlock.TryUnlockCard(2, true, out _card));
		Assert.Equal(9, _card);
		Assert.Equal(CardUnlockResult.AlreadyUnlocked, _unlock.TryUnlockCard(2, true, out _card));
		Assert.Equal(-1, _card);

		// With card 7 unlocked by hand, level 1 (flag false) skips it and gives 8, and after that
		// has no locked card left.
		GameProgressManager.Instance.SetCardUnlocked(7);
		Assert.Equal(CardUnlockResult.SuccessfullyUnlocked, _unlock.TryUnlockCard(1, false, out _card));
		Assert.Equal(8, _card);
		Assert.Equal(CardUnlockResult.AlreadyUnlocked, _unlock.TryUnlockCard(1, false, out _card));
	}

	[Fact]
	public void MedalsAndCodesUnlockTheirCardOnce()
	{
		StartGame();
		CardUnlockManager _unlock = CardUnlockManager.Instance;
		int _card;
		// Silver on Argentina has no card; Gold gives card 10 once.
		Assert.Equal(CardUnlockResult.NotFound, _unlock.TryUnlockCard(MedalType.Silver, TrackType.Argentina, out _card));
		Assert.Equal(CardUnlockResult.SuccessfullyUnlocked, _unlock.TryUnlockCard(MedalType.Gold, TrackType.Argentina, out _card));
		Assert.Equal(10, _card);
		Assert.Equal(CardUnlockResult.AlreadyUnlocked, _unlock.TryUnlockCard(MedalType.Gold, TrackType.Argentina, out _card));

		Assert.Equal(CardUnlockResult.NotFound, _unlock.TryUnlockCard("NO_SUCH_CODE", out _card));
		// Unknown codes find nothing; a known code gives its card once.
		Assert.Equal(CardUnlockResult.SuccessfullyUnlocked, _unlock.TryUnlockCard("RALLYFAN", out _card));
		Assert.Equal(11, _card);
		Assert.Equal(CardUnlockResult.AlreadyUnlocked, _unlock.TryUnlockCard("RALLYFAN", out _card));
		Assert.Equal(-1, _card);
	}
}
