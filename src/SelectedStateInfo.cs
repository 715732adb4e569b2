/// <summary>
/// The stage being played: StateCashMultiplier multiplies its cash reward; it starts at 1 and a
/// win's rewarded ad multiplies the reward, not it.
/// </summary>
public class SelectedStateInfo
{
    public int StateCashMultiplier { get; set; } = 1;
}
