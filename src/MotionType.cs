/// <summary>
/// Kinds of motion: move, alpha, scale, rotate and color.
/// </summary>
[Version("v4")]
public enum MotionType
{
	MOVE,
	ALPHA,
	SCALE,
	ROTATE,
	COLOR
}
