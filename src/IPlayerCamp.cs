/// <summary>
/// Camp contract exposing only whether the camp has been destroyed.
/// </summary>
public interface IPlayerCamp
{
	bool IsDestroyed { get; }
}
