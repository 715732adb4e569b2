/*
 * Static entry point that passes a JSON string to JSONNode.Parse.
 */
namespace RevenueCat.SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
