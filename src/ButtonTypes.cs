/// <summary>
/// Button roles, with NotDefined as value zero and so the default.
/// </summary>
public enum ButtonTypes
{
    NotDefined,
    Previous,
    Next,
}
