using UnityEngine;

/// <summary>
/// The race's HUD: what a played card did, and the keys that play the slots' cards.
/// </summary>
public class GamePlayScreen : MonoBehaviour
{
	public static GamePlayScreen Instance { get; private set; }

	public CardController CardController;
	public UILabel NotificationLabel;

	public int CheckpointsCleared { get; private set; }
	public int CheckpointsMissed { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the type's text, with the card's value after it when given.
	/// </summary>
	public void NotifyCardPlayed(CardPlayedNotificatonType _type, int _value = 0)
	{
		string _text = Loca.Get("CARD_PLAYED_" + _type.ToString().ToUpper());
		if (_value > 0)
		{
			_text += " " + _value;
		}
		NotificationLabel.text = _text;

		switch (_type)
		{
			case CardPlayedNotificatonType.Perfect:
				NotificationLabel.color = Props.CARD_PLAYED_NOTIF_COLOR_PERFECT;
				break;
			case CardPlayedNotificatonType.Boost:
				NotificationLabel.color = Props.CARD_PLAYED_NOTIF_COLOR_BOOST;
				break;
			case CardPlayedNotificatonType.Good:
				NotificationLabel.color = Props.CARD_PLAYED_NOTIF_COLOR_GOOD;
				break;
			case CardPlayedNotificatonType.Bad:
				NotificationLabel.color = Props.CARD_PLAYED_NOTIF_COLOR_BAD;
				break;
			default:
				NotificationLabel.color = Props.CARD_PLAYED_NOTIF_COLOR_WRONG;
				break;
		}
	}

	public void NotifyCheckpointCleared(bool _missed)
	{
		if (_missed)
		{
			CheckpointsMissed++;
		}
		else
		{
			CheckpointsCleared++;
		}
	}

	/// <summary>
	/// A slot's key: its release plays the slot's card.
	/// </summary>
	public void KeyboardCardKeyPressed(bool _pressed, int _slot)
	{
		if (!_pressed)
		{
			CardController.TriggerCard(CardController.Cards[_slot]);
		}
	}
}
