/*
 * Flattens an XML element into a string dictionary. An element with children gives one entry per
 * child, keyed by the child's name. An element without children gives a single "data" entry
 * holding its text. Null gives an empty dictionary.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Markup;
namespace Torritix.GUI.Core.Converters
{
    public static class XmlToDictionaryConverter
    {
        public static Dictionary<string, string> XElementToDictionaryString(XElement xElement)
        {
            var returnDictionary = new Dictionary<string, string>();
            if (xElement != null)
            {
                if (xElement.HasElements)
                {
                    foreach (var element in xElement.Elements())
                    {
                        if (!string.IsNullOrEmpty(element.Value))
                        {
                            // Children with empty text are skipped, and a repeated child name
                            // makes Add throw. Name.ToString() includes any namespace in braces.
                            returnDictionary.Add(element.Name.ToString(), element.Value);
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(xElement.Value))
                {
                    returnDictionary.Add("data", xElement.Value);
                }
            }
            return returnDictionary;
        }
    }
}
