/// <summary>
/// The second scene of the opening test; it plays as the first does.
/// </summary>
public class Scene2 : Scene1
{
}
