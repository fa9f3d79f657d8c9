/// <summary>
/// How the car drives: where it is on the track and what the cards made of it.
/// </summary>
public class CarDriveInfo
{
	public class TrackInfo
	{
		public float CurrentCarProgress;
	}

	public class CardInfo
	{
		public float SpeedFactor = 1f;
		public float AccelerationFactor = 1f;
		public CarDriveCardState State = CarDriveCardState.NoneCardPlayed;
		public bool BoostActive;
	}

	public TrackInfo TrackValues = new TrackInfo();
	public CardInfo CardValues = new CardInfo();
}
