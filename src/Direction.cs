/// <summary>
/// The way a field player faces on the cell map.
/// </summary>
[Version("v4")]
public enum Direction
{
	North,
	East,
	South,
	West
}

/// <summary>
/// The map's compass points, as the cell maps name them.
/// </summary>
[Version("v4")]
public enum Dir
{
	NORTH = Direction.North,
	EAST = Direction.East,
	SOUTH = Direction.South,
	WEST = Direction.West
}
