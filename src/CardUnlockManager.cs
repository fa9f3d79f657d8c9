/*
 * Decides which card to unlock for a new profile, a level reached, a medal won on a track or an
 * entered code, and records the unlock through GameProgressManager. Cards are looked up in
 * Data.CardsDatabase, but whether a card is unlocked is known only to GameProgressManager, so each
 * path asks it first and writes to it last. Each overload without an out parameter calls its twin
 * and throws away the chosen card id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CardUnlockManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so Instance is null until this component has awoken, and a later instance
	/// replaces an earlier one.
	/// </summary>
	static private CardUnlockManager sInstance;

	static public CardUnlockManager Instance
	{
		get { return sInstance; }
	}

	void Awake() {
		sInstance = this;
	}

	/// <summary>
	/// Unlocks every card the database lists for level 0, whether or not it is already unlocked.
	/// </summary>
	public void UnlockInitialCards() {
		CardData[] _unlockableCards = Data.CardsDatabase.GetCardsUnlockableByLevel(0);
		foreach( CardData _card in _unlockableCards )
		{
			GameProgressManager.Instance.SetCardUnlocked(_card.GetId);
		}
	}

	public void UnlockAllCards() {
		foreach( CardData _card in Data.CardsDatabase.Cards )
		{
			GameProgressManager.Instance.SetCardUnlocked(_card.Id);
		}
	}

	public CardUnlockResult TryUnlockCard(int _level , bool _onLevelUp)
	{
		int _unused;
		return TryUnlockCard(_level, _onLevelUp, out _unused);
	}

	public CardUnlockResult TryUnlockCard(int _level , bool _onLevelUp , out int _card)
	{
		// _card stays -1 unless a card is actually unlocked, so it is only meaningful when
		// SuccessfullyUnlocked is returned.
		_card = -1;

		// The level-up route has one fixed card per level, while the other route picks among the
		// cards of that level that are still locked.
		if(_onLevelUp)
		{
			CardData _unlockableCard = Data.CardsDatabase.GetCardUnlockableByLevelUp(_level);
			if( _unlockableCard == null )
			{
				return CardUnlockResult.NotFound;
			}
			
			// An already unlocked card is logged as an error on this route but only as a warning
			// on the others.
			if( GameProgressManager.Instance.IsCardUnlocked(_unlockableCard.GetId) )
			{
				Debug.LogError("Card "+ _unlockableCard.GetId +" has already been unlocked");
				return CardUnlockResult.AlreadyUnlocked;
			}
			
			GameProgressManager.Instance.SetCardUnlocked(_card = _unlockableCard.GetId);
			return CardUnlockResult.SuccessfullyUnlocked;
		} 
		else 
		{
			CardData[] _unlockableCards = Data.CardsDatabase.GetCardsUnlockableByLevel(_level);
			
			List<CardData> _lockedLevelCards = new List<CardData>();
			
			for (int i = 0; i < _unlockableCards.Length; i++) {
				if( GameProgressManager.Instance.IsCardUnlocked(_unlockableCards[i].GetId) == false )
				{
					_lockedLevelCards.Add(_unlockableCards[i]);
				}
			}
			
			if( _lockedLevelCards.Count <= 0 )
			{
				Debug.LogWarning("All cards of level "+ _level +" have been already unlocked");
				return CardUnlockResult.AlreadyUnlocked;
			}
			
			// Choose randomly
			System.Random _random = new System.Random();
			// The upper bound of Next is exclusive: with 3 locked cards it returns 0, 1 or 2, each
			// equally likely. A new Random seeded from the clock is made on every call.
			int _chosenCard = _random.Next(0, _lockedLevelCards.Count);
			
			GameProgressManager.Instance.SetCardUnlocked(_card = _lockedLevelCards[_chosenCard].GetId);
			return CardUnlockResult.SuccessfullyUnlocked;
		}
	}


	public CardUnlockResult TryUnlockCard(MedalType _medal , TrackType _track)
	{
		int _unused;
		return TryUnlockCard(_medal, _track, out _unused);
	}

	public CardUnlockResult TryUnlockCard(MedalType _medal , TrackType _track, out int _card)
	{
		_card = -1;

		// Try to get the card
		CardData _unlockableCard = Data.CardsDatabase.GetCardUnlockableByMedalType(_medal , _track);

		// A null card falls through to NotFound, and otherwise the card is either unlocked now or
		// reported as AlreadyUnlocked.
		if( _unlockableCard != null ) {
			
			bool _isUnlocked = GameProgressManager.Instance.IsCardUnlocked(_unlockableCard.GetId);
			
			if( _unlockableCard != null && !_isUnlocked )
			{
				GameProgressManager.Instance.SetCardUnlocked(_card = _unlockableCard.GetId);
				return CardUnlockResult.SuccessfullyUnlocked;
			} else if( _isUnlocked ) {
				Debug.LogWarning("Card is already unlocked");
				return CardUnlockResult.AlreadyUnlocked;
			}
		}
		
		return CardUnlockResult.NotFound;
	}


	public CardUnlockResult TryUnlockCard(string _code)
	{
		int _unused;
		return TryUnlockCard(_code, out _unused);
	}

	public CardUnlockResult TryUnlockCard(string _code , out int _card)
	{
		_card = -1;

		CardData _unlockableCard = Data.CardsDatabase.GetCardUnlockableByCode(_code);

		// Same outcome rules as the medal overload, with the card found by its code string.
		if( _unlockableCard != null ) {
			
			bool _isUnlocked = GameProgressManager.Instance.IsCardUnlocked(_unlockableCard.GetId);
			
			if( _unlockableCard != null && !_isUnlocked )
			{
				GameProgressManager.Instance.SetCardUnlocked(_card = _unlockableCard.GetId);
				return CardUnlockResult.SuccessfullyUnlocked;
			} else if( _isUnlocked ) {
				Debug.LogWarning("Card "+ _unlockableCard.Id +" is already unlocked");
				return CardUnlockResult.AlreadyUnlocked;
			}
		}
		
		return CardUnlockResult.NotFound;
	}
}
