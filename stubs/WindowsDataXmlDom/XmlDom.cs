/*
 * Stand-in for the WinRT Windows.Data.Xml.Dom types, which neither .NET Framework nor Mono has.
 * Only the members that part 007's XmlHelper calls, each handed on to System.Xml.
 */
using System.Collections;
using System.Collections.Generic;

namespace Windows.Data.Xml.Dom
{
    /// <summary>
    /// A node of an XML document.
    /// </summary>
    public interface IXmlNode
    {
    }

    /// <summary>
    /// An XML document.
    /// </summary>
    public class XmlDocument : IXmlNode
    {
        private readonly System.Xml.XmlDocument _document = new System.Xml.XmlDocument();

        public void LoadXml(string xml)
        {
            _document.LoadXml(xml);
        }

        public IXmlNode SelectSingleNode(string xpath)
        {
            return XmlElement.Wrap(_document.SelectSingleNode(xpath));
        }

        public XmlNodeList GetElementsByTagName(string tagName)
        {
            return new XmlNodeList(_document.GetElementsByTagName(tagName));
        }
    }

    /// <summary>
    /// An element of an XML document.
    /// </summary>
    public class XmlElement : IXmlNode
    {
        private readonly System.Xml.XmlElement _element;

        private XmlElement(System.Xml.XmlElement element)
        {
            _element = element;
        }

        internal static IXmlNode Wrap(System.Xml.XmlNode node)
        {
            var element = node as System.Xml.XmlElement;
            return element == null ? null : new XmlElement(element);
        }

        public object GetAttributeNode(string name)
        {
            return _element.GetAttributeNode(name);
        }

        public void RemoveAttribute(string name)
        {
            _element.RemoveAttribute(name);
        }

        public void SetAttribute(string name, string value)
        {
            _element.SetAttribute(name, value);
        }
    }

    /// <summary>
    /// The elements found by a search.
    /// </summary>
    public class XmlNodeList : IEnumerable<IXmlNode>
    {
        private readonly System.Xml.XmlNodeList _nodes;

        internal XmlNodeList(System.Xml.XmlNodeList nodes)
        {
            _nodes = nodes;
        }

        public uint Length
        {
            get { return (uint)_nodes.Count; }
        }

        public IEnumerator<IXmlNode> GetEnumerator()
        {
            foreach (System.Xml.XmlNode node in _nodes)
            {
                yield return XmlElement.Wrap(node);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
