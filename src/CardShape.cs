/// <summary>
/// The shapes that both CardData entries and Checkpoint objects carry.
/// </summary>
public enum CardShape
{
	NormalStraight,
	SpecialStraight,
	NormalCurve,
	WideCurve,
	NarrowCurve,
	UShapedCurve,
	SShapedCurve
}
