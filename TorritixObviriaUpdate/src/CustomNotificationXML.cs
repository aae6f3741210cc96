namespace Torritix.Obviria.Update
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A custom notification entry of the custom notification xml file: heading, body and timestamp.
    /// </summary>
    [Serializable]
    public sealed class CustomNotificationXML
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomNotificationXML()
        {
        }

        /// <summary>
        /// Custom notification header.
        /// </summary>
        [XmlElement("heading")]
        public string heading;

        /// <summary>
        /// Custom notification body.
        /// </summary>
        [XmlElement("body")]
        public string body;

        /// <summary>
        /// Custom notification timestamp.
        /// </summary>
        [XmlElement("timestamp")]
        public string timestamp;
    }
}
