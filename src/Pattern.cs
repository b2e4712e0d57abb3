using UnityEngine;

/// <summary>
/// How a table value grows with level: from val at level baseLv, by w for each level above it.
/// Pattern 0 keeps val, 1 adds w per level, 2 multiplies by (1 + w) per level.
/// </summary>
public static class Pattern
{
	public const int FIXED = 0;
	public const int LINEAR = 1;
	public const int COMPOUND = 2;

	public static float Compute(int pattern, int lv, float w, float val, int baseLv)
	{
		int step = lv - baseLv;
		switch (pattern)
		{
			case LINEAR:
				return val + w * step;
			case COMPOUND:
				return val * Mathf.Pow(1f + w, step);
		}
		return val;
	}
}
