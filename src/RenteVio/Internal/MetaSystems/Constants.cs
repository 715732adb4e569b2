/*
 * Supplies the menu path prefix that asset creation menus, such as SubscriptionData's, build on.
 */
namespace RenteVio.Internal.MetaSystems
{
    public class Constants 
    {
	    public const string ToolPath = "RenteVio/MetaSystems";
    }
}
