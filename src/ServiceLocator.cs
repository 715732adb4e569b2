/// <summary>
/// Static access to the game's model for code outside injection. GameModel registers itself
/// when it is created.
/// </summary>
public class ServiceLocator
{
    public static ServiceLocator Instance { get; } = new ServiceLocator();

    public IGameModel GameModel { get; set; }
}
