/// <summary>
/// Base view of a tower slot; BaseTowerPointMediator reaches each point's view through this type.
/// </summary>
public class BaseTowerPointView : BaseView
{
}
