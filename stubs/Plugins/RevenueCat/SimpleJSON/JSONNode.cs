// Stand-in for SimpleJSON as shipped with RevenueCat (RevenueCat.SimpleJSON): a parsed JSON document, parsed by
// System.Text.Json.
namespace RevenueCat.SimpleJSON
{
    public class JSONNode
    {
        private readonly System.Text.Json.Nodes.JsonNode node;

        private JSONNode(System.Text.Json.Nodes.JsonNode node)
        {
            this.node = node;
        }

        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(System.Text.Json.Nodes.JsonNode.Parse(aJSON));
        }
    }
}
