/*
 * Writes exported settings as indented XML with no declaration, under a Configuration root. Each
 * scope becomes a Group element with a Name and, when a version is given, Version and TimeSaved
 * attributes. Each setting becomes a Property element holding one typed value element, a ValueList
 * for array types, or only a Default attribute. The writer wraps the stream the base class owns,
 * so disposal closes the writer and then the stream.
 */
using System;
using System.Xml;
using System.IO;

namespace Torritix.Obviria.Configuration.Transform
{
    public sealed class XmlExporter : ConfigExporter
    {
        public XmlExporter(Stream outStream) : base(outStream)
        {
            var settings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true,
                Indent = true,
            };
            _Writer = XmlWriter.Create(outStream, settings);
        }

        /// <summary>
        /// Disposes the writer before the base disposes the stream, so buffered output is written
        /// while the stream is still open.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Writer.Dispose();
            }
            base.Dispose(disposing);
        }

        internal override void Start()
        {
            _Writer.WriteStartElement("Configuration");
        }
        /// <summary>
        /// The Group element stays open until ExitScope, so scopes nest in call order.
        /// </summary>
        internal override void EnterScope(String scopeName, String version = null)
        {
            _Writer.WriteStartElement("Group");
            _Writer.WriteAttributeString("Name", scopeName);
            if (version != null)
            {
                _Writer.WriteAttributeString("Version", version);
                // TimeSaved holds local time and its offset from UTC. Custom TimeSpan formats drop
                // the sign, so the sign is written separately: an offset of minus five hours gives
                // "-" and 5:00.
                var now = DateTime.Now;
                var utcDiff = TimeZoneInfo.Local.GetUtcOffset(now);
                var chcDiffSign = utcDiff < TimeSpan.Zero ? "-" : String.Empty;
                _Writer.WriteAttributeString("TimeSaved", $"{now} (UTC {chcDiffSign}{utcDiff:h\\:mm})");
            }
        }

        internal override void Add(string propertyName, Type propertyType, object propertyValue)
        {
            _Writer.WriteStartElement("Property");
            _Writer.WriteAttributeString("Name", propertyName);
            // Array types always get a ValueList. A null array leaves that list with no content.
            if (propertyType.IsArray)
            {
                _Writer.WriteStartElement("ValueList");
                var propertyArray = (Array)propertyValue;
                if (propertyArray != null)
                {
                    if (propertyArray.Length > 0)
                    {
                        foreach (var value in propertyArray)
                        {
                            AddValue(value);
                        }
                    }
                    else
                    {
                        // An empty array is an array with a single empty element
                        _Writer.WriteValue(String.Empty);
                    }
                }
                _Writer.WriteEndElement();
            }
            else
            {
                AddValue(propertyValue);
            }
            _Writer.WriteEndElement();
        }

        /// <summary>
        /// Writes no value; the Default attribute alone records that the setting is at its default.
        /// </summary>
        internal override void AddDefault(string propertyName)
        {
            _Writer.WriteStartElement("Property");
            _Writer.WriteAttributeString("Name", propertyName);
            _Writer.WriteAttributeString("Default", "ValueIsDefault");
            _Writer.WriteEndElement();
        }

        /// <summary>
        /// scopeName is not checked. The innermost open element is closed, so calls must pair with
        /// EnterScope.
        /// </summary>
        internal override void ExitScope(String scopeName)
        {
            _Writer.WriteEndElement();
        }
        internal override void Finish()
        {
            _Writer.WriteEndElement();  //"Configuration"
            _Writer.Flush();
        }

        private void AddValue(object value)
        {
            // Picks the element name and text form from the value's runtime type. For a TimeSpan
            // of one day, two hours, three minutes and 4.5 seconds, the text is
            // 1.02:03:04.5000000, and -1.02:03:04.5000000 for its negative.
            if (value is TimeSpan timeSpanValue)
            {
                //special handling of TimeSpan is required because xml doesn't have a type (representation) for TimeSpan and
                // "Serialize to string" representation is not reversible
                _Writer.WriteStartElement("TimeSpanValue");
                //Notice that TimeSpan doesn't have a valid XML Schema DataType representation 
                //the next few lines will capture the essence of timespan.
                _Writer.WriteValue((timeSpanValue < TimeSpan.Zero ? "-" : String.Empty) + timeSpanValue.ToString("d\\.hh\\:mm\\:ss\\.fffffff"));
                _Writer.WriteEndElement();
            }
            else if (value is char)
            {
                _Writer.WriteStartElement("Value");
                // A char is written as its one-character string.
                _Writer.WriteValue(((char)value).ToString());
                _Writer.WriteEndElement();
            }
            else if (value is IntPtr ptrValue)
            {
                _Writer.WriteStartElement("IntPtrValue");
                // The pointer is written as a 32-bit or 64-bit integer according to the process's
                // pointer size.
                switch (IntPtr.Size)
                {
                    case 4:
                        _Writer.WriteValue(ptrValue.ToInt32());
                        break;
                    case 8:
                        _Writer.WriteValue(ptrValue.ToInt64());
                        break;
                    default:
                        throw new InvalidOperationException($"Unexpected IntPtr.Size of {IntPtr.Size}");
                }
                _Writer.WriteEndElement();
            }
            else if (value is UIntPtr uptrValue)
            {
                _Writer.WriteStartElement("UIntPtrValue");
                switch (UIntPtr.Size)
                {
                    case 4:
                        _Writer.WriteValue(uptrValue.ToUInt32());
                        break;
                    case 8:
                        _Writer.WriteValue(uptrValue.ToUInt64().ToString());   //eliminate XmlConvert problems with quasi 64-bit unsigned number representation
                        break;
                    default:
                        throw new InvalidOperationException($"Unexpected UIntPtr.Size of {UIntPtr.Size}");
                }
                _Writer.WriteEndElement();
            }
            else if (value is System.Enum eValue)
            {
                _Writer.WriteStartElement("Value");
                // Enum values are written through ToString, which gives the member name or
                // comma-separated flag names.
                _Writer.WriteValue(eValue.ToString());
                _Writer.WriteEndElement();
            }
            else if (value is null)
            {
                // A null value gives an empty Value element.
                _Writer.WriteStartElement("Value");
                _Writer.WriteEndElement();
            }
            else
            {
                _Writer.WriteStartElement("Value");
                // Other values go through XmlWriter.WriteValue, which writes primitive types in
                // XML Schema text form.
                _Writer.WriteValue(value);
                _Writer.WriteEndElement();
            }
        }

        private readonly XmlWriter _Writer;
    }
}
