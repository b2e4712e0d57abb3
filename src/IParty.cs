/// <summary>
/// Generic party contract exposing an index, maximum HP, attack, a leader and indexed access to
/// members.
/// </summary>
public interface IParty<T>
{
    int idx { get;}
    int hpMax {get;}
    int atk { get;}
    T leader { get;}
    T this[int i] {get;}
}
