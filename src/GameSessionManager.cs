/// <summary>
/// Holds the current race's state in static fields that each InitGameSession replaces. Each of the
/// six selected-card slots from GameProgressManager.Instance is resolved by id against
/// Data.CardsDatabase; a slot of 0, or an id that no card has, stays null.
/// </summary>
public class GameSessionManager
{
	public enum GameplayState
	{
		Start
	}

	public static GameSessionManager Instance { get; private set; }
	public static GameSessionData SessionData { get; private set; }

	public GameplayState State;
	public TrackType CurrentTrack;

	/// <summary>
	/// Starts a race's session on _track with the player's selected cards.
	/// </summary>
	public static void InitGameSession(GameplayState _state, TrackType _track)
	{
		Instance = new GameSessionManager();
		Instance.State = _state;
		Instance.CurrentTrack = _track;

		SessionData = new GameSessionData();
		int[] _selectedCards = GameProgressManager.Instance.GetSelectedCards(_track);
		SessionData.CardsSelected = new CardData[_selectedCards.Length];
		for (int i = 0; i < _selectedCards.Length; i++)
		{
			foreach (CardData _card in Data.CardsDatabase.Cards)
			{
				if (_card.Id == _selectedCards[i])
				{
					SessionData.CardsSelected[i] = _card;
				}
			}
		}
	}
}
