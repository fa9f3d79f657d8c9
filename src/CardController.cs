/*
 * Runs the card-timing side of a race. On each UpdateController call it compares the car's track
 * progress with an ordered list of checkpoints. It opens a window when the first remaining
 * checkpoint's range is entered, and closes it when TriggerCard plays a card or when the car
 * leaves the range with none played. A card that passes the range and energy checks, and a missed
 * window, both go through PlayCardEvent. That method grades the play by shape, terrain value and
 * timing, then sets the car's speed, acceleration and boost, adjusts session energy and XP, fires
 * events and appends a performance record. Good plays queue spoken direction clips, which
 * UpdateAudioSequence plays back to back. Start, Initialize and InitCheckpoints must all run
 * before UpdateController, because it reads DriveInfo, the key tables and the checkpoint list they
 * set up.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CardController : MonoBehaviour
{
    /// <summary>
    /// How many seconds should have passed after card has been played (started "moving" by player), before tutorial "voice_straight" etc. are played. 
    /// </summary>
    private const float PLAY_DIRECTIONS_TIMEOUT_AFTER_CARD_PLAYED = 0.1f;


    /// <summary>
    /// How many percent of the current playing sound clip should have passed before the next playing sound starts.
    /// Clamp(0.0, 1.0)
    /// </summary>
    private const float AUDIO_SEQUENCE_NEXT_CLIP_START_TIME = 1.0f;


	/// <summary>
	/// Multipliers applied to XpGainPerCheckPoint by timing. Perfect gives the full share, very
	/// good gives half and good gives nothing. With 4 checkpoints the share is 25, so the XP is 25,
	/// 12.5 and 0.
	/// </summary>
	private const float XP_BONUS_PERFECT	= 1.00f;
	private const float XP_BONUS_VERY_GOOD	= 0.50f;
	private const float XP_BONUS_GOOD		= 0.00f;
	/// <summary>
	/// Total XP spread over all checkpoints of a track. XpGainPerCheckPoint divides it by the
	/// checkpoint count.
	/// </summary>
	private const float XP_PER_TRACK		= 100f;
	/// <summary>
	/// Extra XP added on top of a perfect once the perfect streak reaches three.
	/// </summary>
	private const float XP_FOR_BOOST		= 5f;
	
	/// <summary>
	/// Upper bound for the session's GainedXP after each checkpoint. The per-checkpoint record
	/// still stores the uncapped gain.
	/// </summary>
	private const float MAX_ALLOWED_XP		= 200f;
	
    /// <summary>
    /// How the outcome of a checkpoint is decided. Card_Based uses the actual card and timing,
    /// the other values force a fixed outcome.
    /// </summary>
    public enum CheckpointGameplayType
    {
        Card_Based,
        Perfect,
        Good,
        Bad,
        None,
        MonkeyDriving
    }

    /// <summary>
    /// Decides how PlayCardEvent gets its outcome. Initialize forces Card_Based when the game was
    /// started from the menu. Any other value is kept only when set from outside, for example in
    /// the inspector.
    /// </summary>
    public CheckpointGameplayType CheckPointGameplay;

    /// <summary>
    /// Speed factors for a correct card. Values 1 to 9 map linearly from MinPerfectSpeedValue
    /// (0.75) to MaxPerfectSpeedValue (1.0), so a value of 5 gives 0.875. NormalSpeedValue is used
    /// for wrong, missed or zero-value plays.
    /// </summary>
    private float MaxPerfectSpeedValue			= 1f;
	private float MinPerfectSpeedValue			= 0.75f;
	private float NormalSpeedValue				= 0.65f;

    /// <summary>
    /// Min and max are both 1, so the lerp in PlayCardEvent gives an acceleration factor of 1 for
    /// every card value.
    /// </summary>
    private float MaxPerfectAccelerationValue	= 1f;
	private float MinPerfectAccelerationValue	= 1f;
	private float NormalAccelerationValue		= 1f;
	
    /// <summary>
    /// NonPlayed covers a window that closed without a card, and the None gameplay type. WrongShape
    /// is also forced by MonkeyDriving.
    /// </summary>
    public enum CardEvent
    {
        NonPlayed,
        CorrectShape,
        WrongShape
    }

    public delegate void CardPlayedDelegate( CardEvent _type );

    /// <summary>
    /// Static, so subscribers are shared across all instances. OnDestroy clears the whole
    /// invocation list.
    /// </summary>
    public static event CardPlayedDelegate OnCardPlayed;

    /// <summary>
    /// List of audio clips to play in succession. 
    /// </summary>
    private List<string> mAudioSequence;

    /// <summary>
    /// Is audio sequence currently playing ? For directions voices.
    /// </summary>
    private bool mIsPlayingAudioSequence;

    /// <summary>
    /// Which index inside of 'mAudioSequence' is currently playing ?
    /// </summary>
    private int mAudioSequencePlayingObjectIndex;

    /// <summary>
    /// How many seconds should pass until the next clip starts ?
    /// </summary>
    private float mAudioSequenceNextAudioObjectTimeout;

    // If the player has a perfect streak of 3 cards boost gets enabled
    private int mBoostPerfectsCounter;

    /// <summary>
    /// Holds the session's CardsSelected array itself, not a copy. It is exposed through Cards.
    /// </summary>
    private CardData[] m_cardSlots;
    /// <summary>
    /// Checkpoints still ahead, in track order. Only element 0 is ever checked for entry, and it is
    /// removed when its window closes.
    /// </summary>
    private List<Checkpoint> mCheckpointsLeft;
    /// <summary>
    /// True while the car is inside the current checkpoint's range. TriggerCard refuses cards while
    /// this is false.
    /// </summary>
    private bool mInsideCheckpointRange;
    /// <summary>
    /// Set only from mCheckpointsLeft[0] on range entry, so it is always the head of the list until
    /// it is cleared.
    /// </summary>
    private Checkpoint mCurrentCheckpoint;

    /// <summary>
    /// Time left until "straight", "right", "left" is played, once card was played. (Gives player more time react)
    /// </summary>
    private float mPlayDirectionsAudioAfterCardPlayedTimeout;

    /// <summary>
    /// Has first clip ("voice_straight" or "voice_left") been played of the current audio sequence. 
    /// This is delayed, so it'll actually be played after "PLAY_DIRECTIONS_TIMEOUT_AFTER_CARD_PLAYED" 
    /// and not directly after card has been played.
    /// </summary>
    private bool mFirstItemOfAudioSequencePlayed;
    
    /// <summary>
    /// Looked up only when GameCore.EnableBoostTrails is set. BoostTrailEnable checks the same flag
    /// before touching them.
    /// </summary>
    private TrailRenderer mBoostTrailL;
    private TrailRenderer mBoostTrailR;
    
	/// <summary>
	/// Per-slot values for the current track. A keyboard key only reacts when its slot's value is
	/// above zero.
	/// </summary>
	private int[] mSelectedCards;
	/// <summary>
	/// Tracks which of the six keys saw a key-down. A key-up is reported only for keys marked here.
	/// </summary>
	private bool[] mKeyboardIsPressed;
	/// <summary>
	/// Starts at 1 so XpGainPerCheckPoint gives the full 100 before InitCheckpoints sets the real
	/// count.
	/// </summary>
	private int mNumberOfCheckpoints = 1;
	/// <summary>
	/// Index i of this array drives slot i in mSelectedCards, mKeyboardIsPressed and
	/// KeyboardCardKeyPressed.
	/// </summary>
	private KeyCode[] mKeyboardPlayCardInputs;

    /// <summary>
    /// Raised in PlayCardEvent whenever the timing is very good or perfect. The check ignores shape
    /// and terrain, so it also fires for a wrong card played at good timing.
    /// </summary>
    public event EventHandler<EventArgs> GoodOrPerfect;
    
    public List<Checkpoint> CheckpointsLeft { get { return mCheckpointsLeft; } }
    /// <summary>
    /// Returns null once every checkpoint has been cleared or missed.
    /// </summary>
    public Checkpoint NextCheckpoint { get { return mCheckpointsLeft.Count > 0 ? mCheckpointsLeft[0] : null; } }
    public CarDriveInfo DriveInfo { get; set; }
    public CardData[] Cards { get { return m_cardSlots; } }
    public bool InsideCheckpointRange { get { return mInsideCheckpointRange; } }
    /// <summary>
    /// XP for one checkpoint at the full multiplier. With 5 checkpoints it is 100 / 5 = 20.
    /// </summary>
    public float XpGainPerCheckPoint { get { return XP_PER_TRACK / mNumberOfCheckpoints; } }
    public Checkpoint CurrentCheckpoint { get { return mCurrentCheckpoint; } } 

    /**
     * Start
     */
    public void Start()
    {
        // DriveInfo supplies the car progress that CheckRange grades against, and it receives the
        // speed, acceleration and boost that PlayCardEvent sets.
        DriveInfo = World.Inst.CarDriveInfo;

        if (GameCore.EnableBoostTrails)
        {
            // The trail renderers are children of the car under this path. They are fetched once
            // here and only toggled afterwards.
            mBoostTrailL = World.Inst.Car.transform.FindChild("Particles/BoostTrailL").GetComponent<TrailRenderer>();
            mBoostTrailR = World.Inst.Car.transform.FindChild("Particles/BoostTrailR").GetComponent<TrailRenderer>();
        }
    }

    /**
     * Initialize
     */
    public void Initialize()
    {
        // Initialize must run before the first TriggerCard, because it resets the audio sequence
        // state and builds the keyboard tables used every update.
        m_cardSlots = GameSessionManager.SessionData.CardsSelected;


        mIsPlayingAudioSequence = false;
        mAudioSequence = new List<string>();
        mAudioSequencePlayingObjectIndex = 0;

        // Races started from the menu always grade cards from real timing, whatever the gameplay
        // type was set to before.
        if (Loader.InitializedFromMenu)
        {
            CheckPointGameplay = CheckpointGameplayType.Card_Based;
        }

        mSelectedCards = GameProgressManager.Instance.GetSelectedCards(GameSessionManager.Instance.CurrentTrack);

        // Six flags, one per entry in mKeyboardPlayCardInputs.
        mKeyboardIsPressed = new bool[6];

        // The slot order follows this array, not the key numbers: slot 1 is Alpha6 and slot 2 is
        // Alpha2.
        mKeyboardPlayCardInputs = new KeyCode[]
        {
            KeyCode.Alpha1,
            KeyCode.Alpha6,
            KeyCode.Alpha2,
            KeyCode.Alpha5,
            KeyCode.Alpha3,
            KeyCode.Alpha4
        };
    }

    public void InitCheckpoints()
    {
        // The List constructor copies the array, so removing cleared checkpoints leaves the
        // controller's array untouched.
        mCheckpointsLeft = new List<Checkpoint>(CheckpointController.Instance.GetCheckpointsArray());
        // Fixes the divisor for XpGainPerCheckPoint at the full count, before any checkpoint is
        // removed.
        mNumberOfCheckpoints = mCheckpointsLeft.Count;
        mInsideCheckpointRange = false;
    }




    /// <summary>
    /// Initializes audio sequence for voice_directions. (RACING DIRECTIONS)
    /// </summary>
    /// <param name="_audioSequence">Audio sequence.</param>
    private void InitAudioSequence(List<string> _audioSequence)
    {
        // Stores the caller's list itself. UpdateAudioSequence clears it when the sequence ends.
        mAudioSequence = _audioSequence;
        mIsPlayingAudioSequence = true;
        mAudioSequencePlayingObjectIndex = 0;

        // Delays the first clip by PLAY_DIRECTIONS_TIMEOUT_AFTER_CARD_PLAYED. UpdateAudioSequence
        // counts this down before it plays index 0.
        mPlayDirectionsAudioAfterCardPlayedTimeout = PLAY_DIRECTIONS_TIMEOUT_AFTER_CARD_PLAYED;
        mFirstItemOfAudioSequencePlayed = false;
    }




	/**
     * Plays the curve sound for a given checkpoint position timing. 
     * Create audio sequence ( + + + voice_right, voice_perfect, etc.) for the current checkpoint card-shape that we're beating.
     */
    private void PlayCurveShapeSound(Checkpoint.PositionTiming _timing)
    {
        // Sequences start with the direction words and end with "voice_perfect" for perfect or
        // "voice_good" for very good. Good timing adds no grade clip.
        List<String> audioSequence = new List<String>();

        // Straights replace any sequence still playing. Hairpins only start when nothing is
        // playing, and other curves defer to PlayTurnSequenceSound, which applies the same rule.
        switch (mCurrentCheckpoint.mShape)
        {
            case CardShape.NormalStraight:
            case CardShape.SpecialStraight:
                {
                    audioSequence.Add(Loca.GetSound("voice_straight"));
                    if (_timing == Checkpoint.PositionTiming.Perfect)
                    {
                        audioSequence.Add(Loca.GetSound("voice_perfect"));
                    }
                    else if (_timing == Checkpoint.PositionTiming.VeryGood)
                    {
                        audioSequence.Add(Loca.GetSound("voice_good"));
                    }

                    InitAudioSequence(audioSequence);
                }
                break;

            case CardShape.UShapedCurve:
                {
                    // A hairpin with a perfect left turn queues hairpin, left, perfect.
                    if (mCurrentCheckpoint.m_TurnSequence == Checkpoint.TurnSequence.L)
                    {
                        if (mIsPlayingAudioSequence == false)
                        {
                            audioSequence.Add(Loca.GetSound("voice_hairpin"));
                            audioSequence.Add(Loca.GetSound("voice_left"));
                            if (_timing == Checkpoint.PositionTiming.Perfect)
                            {
                                audioSequence.Add(Loca.GetSound("voice_perfect"));
                            }
                            else if (_timing == Checkpoint.PositionTiming.VeryGood)
                            {
                                audioSequence.Add(Loca.GetSound("voice_good"));
                            }

                            InitAudioSequence(audioSequence);
                        }
                    }
                    else if (mCurrentCheckpoint.m_TurnSequence == Checkpoint.TurnSequence.R)
                    {
                        if (mIsPlayingAudioSequence == false)
                        {
                            audioSequence.Add(Loca.GetSound("voice_hairpin"));
                            audioSequence.Add(Loca.GetSound("voice_right"));
                            if (_timing == Checkpoint.PositionTiming.Perfect)
                            {
                                audioSequence.Add(Loca.GetSound("voice_perfect"));
                            }
                            else if (_timing == Checkpoint.PositionTiming.VeryGood)
                            {
                                audioSequence.Add(Loca.GetSound("voice_good"));
                            }

                            InitAudioSequence(audioSequence);
                        }
                    }
                    else
                    {
                        // Any hairpin turn sequence other than L or R is logged and no audio is
                        // queued.
                        Debug.LogError("Invalid Turn Sequence: " + mCurrentCheckpoint.m_TurnSequence.ToString() + ". Hairpin curves only support left or right");
                    }
                }
                break;





            // These curve shapes are announced by their turn sequence rather than their shape.
            case CardShape.NormalCurve:
            case CardShape.WideCurve:
            case CardShape.NarrowCurve:
            case CardShape.SShapedCurve:
                {
                    PlayTurnSequenceSound(_timing);
                }
                break;

            default:
                // The log shows the turn sequence, although the switch chose by shape.
                Debug.LogError("Undefined turn sequence: " + mCurrentCheckpoint.m_TurnSequence);
                break;
        }
    }





    /// <summary>
    /// Create audio sequence ( + + + voice_right, voice_perfect, etc.) for the current checkpoint turn-sequence that we're beating.
    /// </summary>
    private void PlayTurnSequenceSound(Checkpoint.PositionTiming _timing)
    {
        // Every case is skipped while a sequence is still playing, so a new result cannot
        // interrupt the current announcement.
        List<String> audioSequence = new List<String>();

        switch (mCurrentCheckpoint.m_TurnSequence)
        {
            case Checkpoint.TurnSequence.L:
                if (mIsPlayingAudioSequence == false)
                {
                    audioSequence.Add(Loca.GetSound("voice_left"));
                    // The key for the turn level is built by appending m_TurnLevel's ToString()
                    // text to "voice_".
                    audioSequence.Add(Loca.GetSound("voice_" + mCurrentCheckpoint.m_TurnLevel.ToString()));
                    if (_timing == Checkpoint.PositionTiming.Perfect)
                    {
                        audioSequence.Add(Loca.GetSound("voice_perfect"));
                    }
                    else if (_timing == Checkpoint.PositionTiming.VeryGood)
                    {
                        audioSequence.Add(Loca.GetSound("voice_good"));
                    }

                    InitAudioSequence(audioSequence);
                }
                break;

            case Checkpoint.TurnSequence.LR:
                if (mIsPlayingAudioSequence == false)
                {
                    // LR with very good timing queues left, right, the turn-level clip and good.
                    audioSequence.Add(Loca.GetSound("voice_left"));
                    audioSequence.Add(Loca.GetSound("voice_right"));
                    audioSequence.Add(Loca.GetSound("voice_" + mCurrentCheckpoint.m_TurnLevel.ToString()));
                    if (_timing == Checkpoint.PositionTiming.Perfect)
                    {
                        audioSequence.Add(Loca.GetSound("voice_perfect"));
                    }
                    else if (_timing == Checkpoint.PositionTiming.VeryGood)
                    {
                        audioSequence.Add(Loca.GetSound("voice_good"));
                    }

                    InitAudioSequence(audioSequence);
                }
                break;

            case Checkpoint.TurnSequence.LRL:
                if (mIsPlayingAudioSequence == false)
                {
                    audioSequence.Add(Loca.GetSound("voice_left"));
                    audioSequence.Add(Loca.GetSound("voice_right"));
                    audioSequence.Add(Loca.GetSound("voice_left"));
                    audioSequence.Add(Loca.GetSound("voice_" + mCurrentCheckpoint.m_TurnLevel.ToString()));
                    if (_timing == Checkpoint.PositionTiming.Perfect)
                    {
                        audioSequence.Add(Loca.GetSound("voice_perfect"));
                    }
                    else if (_timing == Checkpoint.PositionTiming.VeryGood)
                    {
                        audioSequence.Add(Loca.GetSound("voice_good"));
                    }

                    InitAudioSequence(audioSequence);
                }
                break;

            case Checkpoint.TurnSequence.R:
                if (mIsPlayingAudioSequence == false)
                {
                    audioSequence.Add(Loca.GetSound("voice_right"));
                    audioSequence.Add(Loca.GetSound("voice_" + mCurrentCheckpoint.m_TurnLevel.ToString()));
                    if (_timing == Checkpoint.PositionTiming.Perfect)
                    {
                        audioSequence.Add(Loca.GetSound("voice_perfect"));
                    }
                    else if (_timing == Checkpoint.PositionTiming.VeryGood)
                    {
                        audioSequence.Add(Loca.GetSound("voice_good"));
                    }

                    InitAudioSequence(audioSequence);
                }
                break;

            case Checkpoint.TurnSequence.RL:
                if (mIsPlayingAudioSequence == false)
                {
                    audioSequence.Add(Loca.GetSound("voice_right"));
                    audioSequence.Add(Loca.GetSound("voice_left"));
                    audioSequence.Add(Loca.GetSound("voice_" + mCurrentCheckpoint.m_TurnLevel.ToString()));
                    if (_timing == Checkpoint.PositionTiming.Perfect)
                    {
                        audioSequence.Add(Loca.GetSound("voice_perfect"));
                    }
                    else if (_timing == Checkpoint.PositionTiming.VeryGood)
                    {
                        audioSequence.Add(Loca.GetSound("voice_good"));
                    }

                    InitAudioSequence(audioSequence);
                }
                break;

            case Checkpoint.TurnSequence.RLR:
                if (mIsPlayingAudioSequence == false)
                {
                    audioSequence.Add(Loca.GetSound("voice_right"));
                    audioSequence.Add(Loca.GetSound("voice_left"));
                    audioSequence.Add(Loca.GetSound("voice_right"));
                    audioSequence.Add(Loca.GetSound("voice_" + mCurrentCheckpoint.m_TurnLevel.ToString()));
                    if (_timing == Checkpoint.PositionTiming.Perfect)
                    {
                        audioSequence.Add(Loca.GetSound("voice_perfect"));
                    }
                    else if (_timing == Checkpoint.PositionTiming.VeryGood)
                    {
                        audioSequence.Add(Loca.GetSound("voice_good"));
                    }

                    InitAudioSequence(audioSequence);
                }
                break;

            default:
                // Turn sequences not listed above are logged and queue no audio.
                Debug.LogError("Undefined turn sequence: " + mCurrentCheckpoint.m_TurnSequence.ToString());
                break;
        }
    }




    /**
    * TriggerCard
    */
    public void TriggerCard(CardData _card)
    {		
		// Outside a window the card is refused before any energy is spent or session flags change.
		if ( !mInsideCheckpointRange )
		{
			GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.FarFromCheckpoint);
			return;
		}
        
        // A card that cannot be paid for still clears both perfect-run flags, so a failed attempt
        // counts against them. The checkpoint stays open for another try.
        if (GameSessionManager.SessionData.CurrentEnergy < _card.EnergyCost)
        {
            AudioController.Play("card_activate_energylow", AudioHolder.AudioHolderTransform);
            GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.NotEnoughEnergy);
            Debug.Log("Current energy (" + GameSessionManager.SessionData.CurrentEnergy + ") not enough to trigger card (cost: " + _card.EnergyCost + ")");
            
            GameSessionManager.SessionData.OnlyPerfectTimings = false;
            GameSessionManager.SessionData.OnlyPerfectOrGoodTimings = false;
            return;
        }

        // Energy is spent before the shape check. It stays spent even when PlayCardEvent returns
        // early for the tutorial.
        GameSessionManager.SessionData.CurrentEnergy -= _card.EnergyCost;

        //Clamp energy to 0
        if (GameSessionManager.SessionData.CurrentEnergy < 0)
        {
            GameSessionManager.SessionData.CurrentEnergy = 0;
        }

		bool earlyOut;
        // The card's terrain value is used only when the shapes match. A mismatch is graded with
        // value 0 as WrongShape.
        if (CheckShape(_card.Shape, mCurrentCheckpoint.mShape))
        {
            int cardValue = _card.GetValue(mCurrentCheckpoint.mTerrain);
            earlyOut = PlayCardEvent(CardEvent.CorrectShape, cardValue);
        }
        else
        {
            earlyOut = PlayCardEvent(CardEvent.WrongShape, 0);
        }

		// A true result only comes from the tutorial case in PlayCardEvent. In that case the
		// checkpoint stays current and the window stays open.
		if( !earlyOut )
		{
			// Checkpoint cleared
			mInsideCheckpointRange = false;
			mCurrentCheckpoint = null;
			// mCurrentCheckpoint is always the list head, so removing index 0 drops the checkpoint
			// that was just played.
			mCheckpointsLeft.RemoveAt( 0 );
			if( GamePlayScreen.Instance != null )
			{
				// False marks the checkpoint as cleared by a card. UpdateController passes true
				// for a missed one.
				GamePlayScreen.Instance.NotifyCheckpointCleared( false );
			}
		}
    }

    /**
     * CheckShape
     */
    public bool CheckShape(CardShape _ca, CardShape _cb)
    {
        // Checks both argument orders, so the result does not depend on which shape is the card's
        // and which is the checkpoint's.
        return CheckOneSideShape(_ca, _cb) || CheckOneSideShape(_cb, _ca);
    }
	
    /// <summary>
    /// Does checkpoint-shape match the card-shape?
    /// </summary>
    private bool CheckOneSideShape(CardShape _ca, CardShape _cb)
    {
        // NormalStraight matches NarrowCurve, UShapedCurve, WideCurve, SpecialStraight and
        // SShapedCurve, and every shape matches itself. NormalCurve therefore matches only
        // NormalCurve.
        return (_ca == CardShape.NormalStraight 	&& _cb == CardShape.NarrowCurve) 	||
			   (_ca == CardShape.NormalStraight 	&& _cb == CardShape.UShapedCurve) 	||
               (_ca == CardShape.NormalStraight 	&& _cb == CardShape.WideCurve) 		||
               (_ca == CardShape.NormalStraight 	&& _cb == CardShape.SpecialStraight)|| 
			   (_ca == CardShape.NormalStraight 	&& _cb == CardShape.SShapedCurve)	||
			   
			   (_ca == _cb);

    }
	
    /// <summary>
    /// Called when a card has been used by player. I.e. they dropped a card on the current checkpoint, or when it was skipped.
    /// </summary>
    /// <returns><c>true</c>, if the event was skipped because the first checkpoint has not been reached yet, <c>false</c> otherwise.</returns>
    /// <param name="_type">Notification whether it's perfect, ok, missed, etc</param>
    /// <param name="_cardValue">The value of the card (How badly do we need the card) 1 - 9</param>
    private bool PlayCardEvent(CardEvent _type, int _cardValue)
    {
        // CardValue and CardEvent are stored before the gameplay-type overrides below. The record
        // keeps what was actually played, while Timing, set at the end, holds the forced or
        // measured timing.
        CheckPointPerformanceInfo checkPointInfo = new CheckPointPerformanceInfo();
        checkPointInfo.CardValue = _cardValue;
        checkPointInfo.CardEvent = _type;





		//Overrides timing to aggreed value for each type of gameplay.
        Checkpoint.PositionTiming timing = Checkpoint.PositionTiming.Good;
        // These stay zero unless a correct shape with a non-zero value is graded below.
        int energyGain = 0;
        float xpGain = 0;
        
		// Forced outcomes: Perfect uses value 9 at perfect timing, Good uses value 4 at very good,
		// and Bad uses value 1 at good. None and MonkeyDriving keep the default good timing.
		if (CheckPointGameplay == CheckpointGameplayType.Perfect)
		{
			_type = CardEvent.CorrectShape;
			_cardValue = 9;
			timing = Checkpoint.PositionTiming.Perfect;
		}
		else if (CheckPointGameplay == CheckpointGameplayType.Good)
		{
			_type = CardEvent.CorrectShape;
			_cardValue = 4;
			timing = Checkpoint.PositionTiming.VeryGood;
		}
		else if (CheckPointGameplay == CheckpointGameplayType.Bad)
		{
			_type = CardEvent.CorrectShape;
			_cardValue = 1;
			timing = Checkpoint.PositionTiming.Good;
		}
		else if (CheckPointGameplay == CheckpointGameplayType.None)
		{
			_type = CardEvent.NonPlayed;
			_cardValue = 0;
		}
		else if (CheckPointGameplay == CheckpointGameplayType.MonkeyDriving)
		{
			_type = CardEvent.WrongShape;
			_cardValue = 0;
		}
		
		//Gets timing in 'Card_Based' checkpoint gameplay
        if (CheckPointGameplay == CheckpointGameplayType.Card_Based)
        {
            // Only Card_Based reads the real timing from the car's progress, so this needs
            // mCurrentCheckpoint to be set.
            timing = mCurrentCheckpoint.CheckRange(DriveInfo.TrackValues.CurrentCarProgress);
        }

        // During the tutorial before its first checkpoint, any play that is not graded Outside
        // returns true without touching the car, energy, XP or the record.
        if (TutorialManager.Instance.BeforeFirstCheckpoint && timing != Checkpoint.PositionTiming.Outside)
        {
            return true;
        }

        if (timing == Checkpoint.PositionTiming.VeryGood ||
            timing == Checkpoint.PositionTiming.Perfect)
        {
            if (GoodOrPerfect != null)
            {
                GoodOrPerfect(this, EventArgs.Empty);
            }
        }

        //Set car speed, acceleration
        switch (_type)
        {
            // A wrong shape drops the car to normal speed and ends any perfect streak and boost.
            case CardEvent.WrongShape:
                AudioController.Play("card_activate_false", AudioHolder.AudioHolderTransform);

                //Set car speed accordingly
                DriveInfo.CardValues.SpeedFactor		= NormalSpeedValue;
				DriveInfo.CardValues.AccelerationFactor	= NormalAccelerationValue;
                DriveInfo.CardValues.State				= CarDriveCardState.WrongShapePlayed;
                
                DriveInfo.CardValues.BoostActive		= false;
                BoostTrailEnable(false);
                mBoostPerfectsCounter					= 0;

                GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.WrongShape);
                break;

            case CardEvent.CorrectShape:
                //Set car speed & boost accordingly
                if (timing == Checkpoint.PositionTiming.Perfect && _cardValue > 0)
                {
                    int streakCardValue = _cardValue;
                    
                    mBoostPerfectsCounter++;
                    if( mBoostPerfectsCounter >= 3 )
                    {
                    	streakCardValue = Math.Min( 9, _cardValue + 2);
                    }
                    
                    DriveInfo.CardValues.SpeedFactor		= Mathf.Lerp(MinPerfectSpeedValue, MaxPerfectSpeedValue, (streakCardValue - 1) / 8f);
                    DriveInfo.CardValues.AccelerationFactor	= Mathf.Lerp(MinPerfectAccelerationValue, MaxPerfectAccelerationValue, (streakCardValue - 1) / 8f);
                    DriveInfo.CardValues.BoostActive		= ( mBoostPerfectsCounter >= 3 );
                    BoostTrailEnable( ( mBoostPerfectsCounter >= 3 ));
                }
                else if (_cardValue > 0)
                {
                    DriveInfo.CardValues.SpeedFactor		= Mathf.Lerp(MinPerfectSpeedValue, MaxPerfectSpeedValue, (_cardValue - 1) / 8f);
                    DriveInfo.CardValues.AccelerationFactor	= Mathf.Lerp(MinPerfectAccelerationValue, MaxPerfectAccelerationValue, (_cardValue - 1) / 8f);
                    DriveInfo.CardValues.BoostActive		= false;
                    BoostTrailEnable(false);
                    mBoostPerfectsCounter 					= 0;
                }
                else
                {
                    DriveInfo.CardValues.SpeedFactor		= NormalSpeedValue;
                    DriveInfo.CardValues.AccelerationFactor = NormalAccelerationValue;
                    DriveInfo.CardValues.BoostActive		= false;
                    BoostTrailEnable(false);
                    mBoostPerfectsCounter 					= 0;
                }

                //Set car state
                DriveInfo.CardValues.State = CarDriveCardState.CorrectShapePlayed;                
                break;

            case CardEvent.NonPlayed:
                //Set car state & acceleration/speed accordingly
                DriveInfo.CardValues.State				= CarDriveCardState.NoneCardPlayed;
                DriveInfo.CardValues.SpeedFactor		= NormalSpeedValue;
                DriveInfo.CardValues.AccelerationFactor	= NormalAccelerationValue;

                DriveInfo.CardValues.BoostActive		= false;
                BoostTrailEnable(false);
                mBoostPerfectsCounter					= 0;

                break;

            default:
                Debug.LogError("Card Action type " + _type + " not supported!");
                break;
        }

        //Notify that a card action has occurred
        if (OnCardPlayed != null)
        {
            // Raised with the possibly overridden event type, after the car values have already
            // been set.
            OnCardPlayed(_type);
        }


		
        //Notify the result; a correct shape with card value 0 means the terrain doesn't match.
        switch (_type)
        {
            case CardEvent.CorrectShape:
                switch (timing)
                {
                    // A perfect with a matching terrain gives 3 energy and the full XP share. The
                    // boost notice, combo sound and extra XP_FOR_BOOST apply once the streak,
                    // already updated above, is at least three.
                    case Checkpoint.PositionTiming.Perfect:		//Gives back health (energi), and xp
                        if (_cardValue > 0)
                        {
                            energyGain = 3;
                            xpGain = XpGainPerCheckPoint * XP_BONUS_PERFECT;
                            if (mBoostPerfectsCounter >= 3)
                            {
                                GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.Boost, _cardValue);
                                AudioController.Play("combo_made", AudioHolder.AudioHolderTransform);
                                xpGain += XP_FOR_BOOST;
                            }
                            else
                            {
                            	GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.Perfect, _cardValue);
                                AudioController.Play("card_activate_perfect", AudioHolder.AudioHolderTransform);
                            }

                            PlayCurveShapeSound(Checkpoint.PositionTiming.Perfect);

                            // Increments the stored perfect count first, then registers the
                            // progress as a fraction of Props.TOTAL_PERFECT_TIMINGS, clamped to
                            // the range 0 to 1.
                            AchievementManager.Instance.RegisterAchievement(AchievementType.AchievementType_PerfectTimings, Mathf.Clamp01((++GameProgressManager.Instance.PerfectTimings) / (float)Props.TOTAL_PERFECT_TIMINGS));
                        }
                        else
                        {
                            GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.WrongTerrain);
                            AudioController.Play("card_activate_false", AudioHolder.AudioHolderTransform);
                        }
                        break;

                    // A very good play gives 2 energy and half the XP share. OnlyPerfectTimings is
                    // cleared even when the terrain did not match.
                    case Checkpoint.PositionTiming.VeryGood:	//Gives back health (energi), and xp
                        if (_cardValue > 0)
                        {
                            energyGain = 2;
                            xpGain = XpGainPerCheckPoint * XP_BONUS_VERY_GOOD;
                            GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.Good, _cardValue);
                            AudioController.Play("card_activate_good", AudioHolder.AudioHolderTransform);
                            PlayCurveShapeSound(Checkpoint.PositionTiming.VeryGood);
                        }
                        else
                        {
                            GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.WrongTerrain);
                            AudioController.Play("card_activate_false", AudioHolder.AudioHolderTransform);
                        }
                        //Less than perfect - no longer only perfect timings
                        GameSessionManager.SessionData.OnlyPerfectTimings				= false;

                        break;
                    
                    case Checkpoint.PositionTiming.Outside:
                    // Good timing earns no energy, and XP_BONUS_GOOD makes its XP zero. It clears
                    // both perfect-run flags whatever the card value.
                    case Checkpoint.PositionTiming.Good:		//No energy or xp is given to the player.
                        if (_cardValue > 0)
                        {
                            AudioController.Play("card_activate_ok", AudioHolder.AudioHolderTransform);
                            GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.Bad, _cardValue);
                            xpGain = XpGainPerCheckPoint * XP_BONUS_GOOD;
                            PlayCurveShapeSound(Checkpoint.PositionTiming.Good);
                        }
                        else
                        {
                            GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.WrongTerrain);
                        }
                        //Less than very good - no longer only perfect or good timings
                        GameSessionManager.SessionData.OnlyPerfectTimings				= false;
                        GameSessionManager.SessionData.OnlyPerfectOrGoodTimings			= false;
                        
                        // An Outside grade is recorded as Good, and an error is logged with the
                        // car progress context.
                        if (timing == Checkpoint.PositionTiming.Outside)
                        {
                            timing													= Checkpoint.PositionTiming.Good;
                            UnityEngine.Debug.LogError("We used to think this was impossible. Turns out, it's not, but we think we fixed it." +
                            "As far as we know, this should not be causing any problems!" + Environment.NewLine +
                            "Please make sure to report any weird behaviour that occurs after this message." +
                            "See Ticket #46 in Bug Tracker for reference.");
                        }

                        break;

                    default:
                        // Logs the car progress and checkpoint for any timing value not handled
                        // above. No reward is given in that case.
                        Debug.LogError("This case can't be possible!!!!" + Environment.NewLine + "... but it still happened at Car position: " + DriveInfo.TrackValues.CurrentCarProgress + " | " + mCurrentCheckpoint.ToString());
                        break;
                }
                break;

            case CardEvent.NonPlayed:
            case CardEvent.WrongShape:
                // Wrong and missed plays give no energy or XP and end both perfect-run flags.
                GameSessionManager.SessionData.OnlyPerfectTimings				= false;
                GameSessionManager.SessionData.OnlyPerfectOrGoodTimings			= false;
                break;

            default:
                Debug.LogError("Undefined card event: " + _type.ToString());
                break;
        }
                
        // Energy is capped at 10 after the gain. A 9 plus a perfect's 3 ends at 10.
        GameSessionManager.SessionData.CurrentEnergy += energyGain;
        if( GameSessionManager.SessionData.CurrentEnergy > 10 )
        {
            GameSessionManager.SessionData.CurrentEnergy = 10;
        }

        // The session total is capped at MAX_ALLOWED_XP, while XPValue keeps this checkpoint's
        // uncapped gain.
        GameSessionManager.SessionData.GainedXP += xpGain;
        checkPointInfo.XPValue = xpGain;

        if (GameSessionManager.SessionData.GainedXP > MAX_ALLOWED_XP)
        {
            GameSessionManager.SessionData.GainedXP = MAX_ALLOWED_XP;
        }

        checkPointInfo.Timing = timing;
        // One record is appended for each non-early-out call. This covers cleared checkpoints and
        // missed ones alike.
        GameSessionManager.SessionData.CheckpointPerformance.Add(checkPointInfo);

		return false;
    }

    /// <summary>
    /// Reports key presses to the gameplay screen only, and plays no card itself. mSelectedCards
    /// must have at least six entries to match the key table.
    /// </summary>
    public void UpdateKeyboardInput()
    {
		for ( int i = 0; i < mKeyboardPlayCardInputs.Length; i++ )
		{
            if (Input.GetKeyDown(mKeyboardPlayCardInputs[i]) && mSelectedCards[i] > 0)
			{
				GamePlayScreen.Instance.KeyboardCardKeyPressed( true, i );
				mKeyboardIsPressed[i] = true;
			}
            // A release is reported only after a press was seen, so a key held across the slot
            // becoming active does not send a lone release.
            if (mKeyboardIsPressed[i] && Input.GetKeyUp(mKeyboardPlayCardInputs[i]) && mSelectedCards[i] > 0 )
			{
				mKeyboardIsPressed[i] = false;
				GamePlayScreen.Instance.KeyboardCardKeyPressed( false, i );
			}
		}
    }

    /**
    * UpdateController
    */
    public void UpdateController()
    {
        // Checkpoint tracking, keyboard and audio all pause before the race starts and after it
        // finishes.
        if( !GameSessionManager.SessionData.RaceFinished
        && GameSessionManager.SessionData.RaceStarted )
        {
            if( !mInsideCheckpointRange )
            {
                //If there are checkpoint left, check whether car reached checkpoint and
                //needs a card
                if( mCheckpointsLeft.Count > 0 )
                {
                    // Only the head checkpoint is tested, so checkpoints are entered strictly in
                    // list order.
                    Checkpoint nextCheckpoint = mCheckpointsLeft[0];
					Checkpoint.PositionTiming timing = nextCheckpoint.CheckRange( DriveInfo.TrackValues.CurrentCarProgress );
                    
                    if( timing != Checkpoint.PositionTiming.Outside )
                    {
                        mInsideCheckpointRange = true;
                        mCurrentCheckpoint = nextCheckpoint;
                    }
                }
            }
            else
            {
                // Currently within range of a checkpoint that needs a card.
                // Check whether player is already finished with car
                Checkpoint.PositionTiming timing = mCurrentCheckpoint.CheckRange( DriveInfo.TrackValues.CurrentCarProgress );
				if( timing == Checkpoint.PositionTiming.Outside )
				{
					// No card has been played at all
					mInsideCheckpointRange = false;
					// The checkpoint is removed first. mCurrentCheckpoint stays set through
					// PlayCardEvent, which reads it for the timing, and is only cleared
					// afterwards.
					mCheckpointsLeft.RemoveAt( 0 );
					// With unchanged progress this grades as Outside, so the tutorial early return
					// does not apply and the miss is always recorded.
					PlayCardEvent( CardEvent.NonPlayed, 0 );
					mCurrentCheckpoint = null;
					if( GamePlayScreen.Instance != null )
					{
						GamePlayScreen.Instance.NotifyCheckpointCleared( true );
                        if (CheckPointGameplay == CheckpointGameplayType.Card_Based)
                        {
                            // The missed-checkpoint notice is shown only when cards are graded
                            // from real timing.
                            GamePlayScreen.Instance.NotifyCardPlayed(CardPlayedNotificatonType.CheckpointMissed);
                        }
						

					}
				}
            }
            UpdateKeyboardInput();

            UpdateAudioSequence();
        }
    }

    /// <summary>
    /// Updates the audio sequence playback. 
    /// Plays "voice_straight", "voice_left", etc. (RACING DIRECTIONS)
    /// </summary>
    public void UpdateAudioSequence()
    {
        // Nothing runs until InitAudioSequence starts a sequence.
        if (mIsPlayingAudioSequence == false)
        {
            return;
        }


        if (mPlayDirectionsAudioAfterCardPlayedTimeout > 0)
        {
            mPlayDirectionsAudioAfterCardPlayedTimeout -= Time.deltaTime;
        }

        // Index 0 plays once the start delay has run out. Each clip's wait is the length of its
        // first sub-item's clip times AUDIO_SEQUENCE_NEXT_CLIP_START_TIME.
        if (mFirstItemOfAudioSequencePlayed == false
            && mPlayDirectionsAudioAfterCardPlayedTimeout <= 0)
        {
            AudioController.Play(mAudioSequence[0], AudioHolder.AudioHolderTransform);
            mFirstItemOfAudioSequencePlayed = true;
            mAudioSequenceNextAudioObjectTimeout = (AudioController.GetAudioItem(mAudioSequence[0]).subItems[0].Clip.length * AUDIO_SEQUENCE_NEXT_CLIP_START_TIME);
        }

        // The countdown is decremented inside the condition, so it only runs after the first clip
        // has started. It already ticks once in the frame that clip starts.
        if (mFirstItemOfAudioSequencePlayed == true
            && (mAudioSequenceNextAudioObjectTimeout -= Time.deltaTime) <= 0
            && mAudioSequence.Count > 0)
        {
            // For [straight, perfect], index 1 plays after straight's length. When index reaches 2
            // the sequence stops and its list is cleared.
            if ((++mAudioSequencePlayingObjectIndex) >= mAudioSequence.Count)
            {
                mIsPlayingAudioSequence = false;
                mAudioSequencePlayingObjectIndex = 0;
                mAudioSequence.Clear();
            }
            else
            {
                AudioController.Play(mAudioSequence[mAudioSequencePlayingObjectIndex], AudioHolder.AudioHolderTransform);
                mAudioSequenceNextAudioObjectTimeout = (AudioController.GetAudioItem(mAudioSequence[mAudioSequencePlayingObjectIndex]).subItems[0].Clip.length * AUDIO_SEQUENCE_NEXT_CLIP_START_TIME);
            }
        }
    }

    /// <summary>
    /// Does nothing when trails are disabled, because Start only looked the renderers up when they
    /// were enabled.
    /// </summary>
    private void BoostTrailEnable( bool _enabled )
    {
        if (GameCore.EnableBoostTrails)
        {
            mBoostTrailL.enabled = _enabled;
            mBoostTrailR.enabled = _enabled;
        }
    }

    public void OnDestroy()
    {
        // Clears every subscriber of the static event, including those of other instances, so none
        // outlive this controller.
        OnCardPlayed = null;
    }
}
