/// <summary>
/// Tags of the tutorial trigger areas; each must be defined in Unity's Tag Manager.
/// </summary>
public static class TAGS
{
    public const string TUTORIAL_PARTY_AREA = "TutorialPartyArea";
    public const string TUTORIAL_PARTY_MISSION_AREA = "TutorialPartyMissionArea";
    public const string TUTORIAL_MISSION_AREA = "TutorialMissionArea";
    public const string TUTORIAL_SWITCH_GAME_MODE_AREA = "TutorialSwitchGameModeArea";
}
