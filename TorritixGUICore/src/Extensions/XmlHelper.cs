/*
 * Removes or sets the launch attribute of toast notification XML using the Windows Runtime XML DOM
 * and returns the parsed document; malformed XML throws from LoadXml.
 */
using Torritix.Obviria.Logger;
using System;
using System.Linq;
using Windows.Data.Xml.Dom;

namespace Torritix.GUI.Core.Extensions
{
    public class XmlHelper
    {
        public static XmlDocument RemoveLaunchAttributeFromNotification(string xmlDoc, Func<string, string> xmlFormatter)
        {
            var toastNotification = new XmlDocument();
            toastNotification.LoadXml(xmlFormatter(xmlDoc));

            // Only a root-level toast element is checked. The formatter runs before parsing, so
            // its output must be valid XML.
            var toastNode = toastNotification.SelectSingleNode("/toast");
            if (toastNode != null) {
                var toastElement = toastNode as XmlElement;
                if (toastElement != null && toastElement.GetAttributeNode("launch") != null) {
                    toastElement.RemoveAttribute("launch");
                }
            }

            return toastNotification;
        }

        public static XmlDocument AddLaunchAttributeToNotification(string xmlDoc, string launchArg)
        {
            var toastNotification = new XmlDocument();
            toastNotification.LoadXml(xmlDoc);

            // GetElementsByTagName searches the whole document, so the first toast element
            // anywhere gets the attribute, replacing any existing launch value.
            var toastNodes = toastNotification.GetElementsByTagName("toast");
            if (toastNodes != null && toastNodes.Length > 0) {
                (toastNodes.FirstOrDefault() as XmlElement)?.SetAttribute("launch", launchArg);
            }

            return toastNotification;
        }
    }
}
