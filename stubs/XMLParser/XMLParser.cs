// Stand-in for the light XML parser the game uses (XMLParser, XMLNode, XMLNodeList). Parse gives a root XMLNode;
// each node keeps its child elements by tag name, each as an XMLNodeList of XMLNodes in document order, its
// attributes under "@name" and its text under "_text".
using System.Collections;
using System.Xml;

public class XMLNode : Hashtable
{
}

public class XMLNodeList : ArrayList
{
}

public class XMLParser
{
	public XMLNode Parse(string content)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(content);
		XMLNode root = new XMLNode();
		Fill(root, doc);
		return root;
	}

	private static void Fill(XMLNode node, XmlNode xml)
	{
		string text = "";
		foreach (XmlNode child in xml.ChildNodes) {
			if (child.NodeType == XmlNodeType.Element) {
				XMLNode sub = new XMLNode();
				if (child.Attributes != null) {
					foreach (XmlAttribute attr in child.Attributes)
						sub["@" + attr.Name] = attr.Value;
				}
				Fill(sub, child);
				XMLNodeList list = node[child.Name] as XMLNodeList;
				if (list == null) {
					list = new XMLNodeList();
					node[child.Name] = list;
				}
				list.Add(sub);
			}
			else if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA) {
				text += child.Value;
			}
		}
		text = text.Trim();
		if (text.Length > 0)
			node["_text"] = text;
	}
}
