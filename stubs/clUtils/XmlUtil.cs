// Stand-in for clUtils.xml.XmlUtil, from the author's own utility library (not published).
using System.Xml.XPath;

namespace clUtils.xml
{
    public class XmlUtil
    {
        /// <summary>The text of the node that xpath selects, or null when none.</summary>
        public static string GetNodeString(XPathNavigator navigator, string xpath)
        {
            var node = navigator.SelectSingleNode(xpath);
            return node == null ? null : node.Value;
        }
    }
}
