/// <summary>
/// The level being played and the stage selected in it.
/// </summary>
public class LevelInfo
{
    public SelectedStateInfo ActualSelectedState { get; } = new SelectedStateInfo();
}
