namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Log Format enum
    /// </summary>
    [Serializable]
    [DataContract(Name = "LogFormat")]
    public enum LogFormat
    {
        /// <summary>
        /// utf-8 XML
        /// </summary>
        [EnumMember(Value = "Xml")]
        Xml = 0
    }
}
