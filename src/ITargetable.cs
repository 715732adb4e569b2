/// <summary>
/// A unit the camp can take hold of while it stands in the camp's trigger.
/// </summary>
public interface ITargetable
{
    bool IsDead { get; }
}
