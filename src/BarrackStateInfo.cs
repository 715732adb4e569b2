/// <summary>
/// What the waves bar shows of an enemy stage: how many waves it sends and its name.
/// </summary>
public class BarrackStateInfo
{
    public BarrackStateInfo(int numOfWaves, string stateName)
    {
        NumOfWaves = numOfWaves;
        StateName = stateName;
    }

    public int NumOfWaves { get; }
    public string StateName { get; }
}
