/// <summary>
/// Mutable struct for one recipe material; a copy made by assignment does not share later changes.
/// </summary>
public struct RecipeMaterial
{
    public string no;
    public int cnt;
}
