/// <summary>
/// The kind of folder a character model is kept in (the viewer's settings and the auto-make table write
/// it by name).
/// </summary>
public enum CharacterPathType
{
}

/// <summary>
/// How a model's face is made, as the auto-make table names it; a blank column is none.
/// </summary>
public enum FaceType
{
	none,
}
