/*
 * Mutable log record that carries a message, source, level, timestamp and string key/value data.
 */
using System;
using System.Collections.Generic;
using Torritix.GUI.Core.Constants;

namespace Torritix.GUI.Core.Extensions
{

    public class LogEntry
    {
        private string _message;
        private string _source;
        private LogLevel _level;
        /// <summary>
        /// Defaults to the local time at construction; setting Timestamp overrides it.
        /// </summary>
        private DateTime _timeStamp = DateTime.Now;
        /// <summary>
        /// Starts empty so callers can add entries without creating the dictionary.
        /// </summary>
        private Dictionary<string, string> _data = new Dictionary<string, string>();

        public string Message 
        { 
            get
            {
                return _message;
            }
            set
            {
                // Double quotes become single quotes, so say "hi" is stored as say 'hi'; a null
                // value throws because Replace is called on it.
                _message = value.Replace("\"", "'");
            }
        }        
        public string Source        
        {
            get { return _source; }
            set { _source = value; }
        }        
        public LogLevel Level        
        {
            get { return _level; }
            set { _level = value; }
        }        
        public DateTime Timestamp        
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }        
        public Dictionary<string, string> Data        
        {
            get { return _data; }
            set { _data = value; }
        }        
    }
}
