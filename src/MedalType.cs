/// <summary>
/// Medal grades; CardsDatabase ties a card to one of these on a given track.
/// </summary>
public enum MedalType
{
	Bronze,
	Silver,
	Gold
}
