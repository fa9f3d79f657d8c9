/*
 * Holds the fixed deck and answers which cards each kind of unlock gives: every card of a level,
 * or the first card tied to a level-up, to a medal on a track, or to a code. Each lookup scans
 * Cards in order, so when several cards fit, the earlier one wins. A single-card lookup that finds
 * none gives null.
 */
using System.Collections.Generic;

public class CardsDatabase
{
	/// <summary>
	/// The deck; terrain values in the order Tarmac, Gravel, Snow.
	/// </summary>
	public CardData[] Cards = new CardData[]
	{
		new CardData(1, CardShape.NormalStraight, 1, new int[] { 5, 4, 3 }) { UnlockLevel = 0 },
		new CardData(2, CardShape.NormalCurve, 1, new int[] { 4, 5, 0 }) { UnlockLevel = 0 },
		new CardData(3, CardShape.WideCurve, 2, new int[] { 6, 0, 4 }) { UnlockLevel = 0 },
		new CardData(4, CardShape.NarrowCurve, 2, new int[] { 0, 6, 5 }) { UnlockLevel = 0 },
		new CardData(5, CardShape.UShapedCurve, 3, new int[] { 7, 5, 0 }) { UnlockLevel = 0 },
		new CardData(6, CardShape.SShapedCurve, 2, new int[] { 5, 0, 6 }) { UnlockLevel = 0 },
		new CardData(7, CardShape.SpecialStraight, 2, new int[] { 8, 6, 0 }) { UnlockLevel = 1 },
		new CardData(8, CardShape.NormalCurve, 2, new int[] { 7, 7, 0 }) { UnlockLevel = 1 },
		new CardData(9, CardShape.WideCurve, 3, new int[] { 9, 7, 5 }) { LevelUpLevel = 2 },
		new CardData(10, CardShape.NormalStraight, 3, new int[] { 9, 8, 7 }) { UnlockedByMedal = true, Medal = MedalType.Gold, MedalTrack = TrackType.Argentina },
		new CardData(11, CardShape.NarrowCurve, 1, new int[] { 6, 6, 6 }) { UnlockCode = "RALLYFAN" }
	};

	/// <summary>
	/// The cards a random unlock of that level picks from; level 0 holds the starting cards.
	/// </summary>
	public CardData[] GetCardsUnlockableByLevel(int _level)
	{
		List<CardData> _cards = new List<CardData>();
		foreach (CardData _card in Cards)
		{
			if (_card.UnlockLevel == _level)
			{
				_cards.Add(_card);
			}
		}
		return _cards.ToArray();
	}

	/// <summary>
	/// Only the first match counts, so of two cards sharing a level-up level, the later is never
	/// returned.
	/// </summary>
	public CardData GetCardUnlockableByLevelUp(int _level)
	{
		foreach (CardData _card in Cards)
		{
			if (_card.LevelUpLevel == _level)
			{
				return _card;
			}
		}
		return null;
	}

	/// <summary>
	/// All three tests must hold: card 10 matches Gold on Argentina, but the same track with Silver
	/// does not match it.
	/// </summary>
	public CardData GetCardUnlockableByMedalType(MedalType _medal, TrackType _track)
	{
		foreach (CardData _card in Cards)
		{
			if (_card.UnlockedByMedal && _card.Medal == _medal && _card.MedalTrack == _track)
			{
				return _card;
			}
		}
		return null;
	}

	/// <summary>
	/// Matching is exact and case-sensitive, so "rallyfan" does not match card 11; cards without a
	/// code never match, so a null _code gives null.
	/// </summary>
	public CardData GetCardUnlockableByCode(string _code)
	{
		foreach (CardData _card in Cards)
		{
			if (_card.UnlockCode != null && _card.UnlockCode == _code)
			{
				return _card;
			}
		}
		return null;
	}
}
