using System;

/// <summary>
/// A stretch of track, from mStart to mEnd in track progress, that needs a card.
/// </summary>
[Serializable]
public class Checkpoint
{
	public enum TurnSequence
	{
		L,
		LR,
		LRL,
		R,
		RL,
		RLR
	}

	public enum PositionTiming
	{
		Perfect,
		VeryGood,
		Good,
		Outside
	}

	public CardShape mShape;
	public TurnSequence m_TurnSequence;
	/// <summary>
	/// 1 to 6.
	/// </summary>
	public int m_TurnLevel = 1;
	public TerrainType mTerrain;
	public float mStart;
	public float mEnd;

	/// <summary>
	/// Inside the range, the timing goes by the distance from its middle as a fraction of half its
	/// length: up to 1/3 Perfect, up to 2/3 VeryGood, else Good.
	/// </summary>
	public PositionTiming CheckRange(float _progress)
	{
		if (_progress < mStart || _progress > mEnd)
		{
			return PositionTiming.Outside;
		}

		float _halfLength = (mEnd - mStart) / 2f;
		float _distance = Math.Abs(_progress - (mStart + _halfLength)) / _halfLength;
		if (_distance <= 1f / 3f)
		{
			return PositionTiming.Perfect;
		}
		if (_distance <= 2f / 3f)
		{
			return PositionTiming.VeryGood;
		}
		return PositionTiming.Good;
	}
}
