using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.FrameworkCore.IO;
using Torritix.Obviria.FrameworkCore.Threading;

namespace Torritix.Obviria.Configuration.Storage
{
    /// <summary>
    /// XML file based data storage.
    /// </summary>
    public sealed class XmlFileStorage : ConfigStorage
    {
        /// <summary>
        /// Final settings file; it is only ever replaced by moving the temporary file over it once
        /// that file has been fully written.
        /// </summary>
        private readonly string _FilePathName;
        /// <summary>
        /// Sibling file that receives each snapshot first, named by appending ".tmp" to the final
        /// path.
        /// </summary>
        private readonly string _TemporaryPathName;
        /// <summary>
        /// In-memory copy of the whole file; every read and write locks on this instance, and
        /// saving works from a copy of it.
        /// </summary>
        private readonly XDocument _Document;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlFileStorage" /> class.
        /// </summary>
        /// <param name="filePathName">The XML backup file path name.</param>
        /// <exception cref="System.ArgumentNullException">filePathName</exception>
        /// <exception cref="System.ArgumentException">Path and name must not be empty;filePathName</exception>
        public XmlFileStorage(string filePathName)
        {
            // Null and empty paths are rejected here; any other invalid path fails later at the
            // file system calls.
            if (filePathName == null)
            {
                throw new ArgumentNullException("filePathName");
            }

            if (filePathName == String.Empty)
            {
                throw new ArgumentException("Path and name must not be empty", "filePathName");
            }

            this._FilePathName = filePathName;
            this._TemporaryPathName = filePathName + ".tmp";
            // A missing file is not an error: an empty "Configuration" root is used, and the file
            // is first created by the next save.
            if (File.Exists(filePathName))
            {
                // Load the existing configuration file
                this._Document = XDocument.Load(filePathName);
            }
            else
            {
                // Initialize XML backup file
                this._Document = new XDocument(new XElement("Configuration"));
            }
        }

        #region ConfigStorage implementation
        /// <summary>
        /// Checks whether this storage can store a value of the specified <paramref name="type"/>.
        /// </summary>
        /// <param name="type">The type of the configuration value.</param>
        /// <returns>Returns true if this storage can store a value of the specified <paramref name="type"/>.</returns>
        protected override bool CanStore(Type type)
        {
            // Primitive types are fully supported
            // Composite value types are not supported
            bool IsValid(Type argType)
            {
                var typeInfo = argType.GetTypeInfo();
                return typeInfo.IsPrimitive
                    || typeInfo.IsEnum
                    || argType == typeof(String)
                    || argType == typeof(DateTime)
                    || argType == typeof(TimeSpan);
            }

            // Accepted shapes are a supported scalar, a one-dimensional or jagged array whose
            // element is a supported scalar, or a Nullable of a supported scalar; arrays of
            // nullables and nullables of arrays are rejected.
            if (!IsValid(type))
            {
                if (!type.IsArray || !type.HasElementType || !IsValid(type.GetElementType()))
                {
                    if (type.GetTypeInfo().IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        var argsTypes = type.GetGenericArguments();
                        if (argsTypes.Length == 1)
                        {
                            return IsValid(argsTypes[0]);
                        }
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Tries to get a valid <see cref="Config"/> value from this storage, otherwise returns false.
        /// This method assumes that the expected value type (<typeparamref name="T"/>) was already checked to be compatible with this storage.
        /// </summary>
        /// <typeparam name="T">The expected type of the configuration value. Note that the caller is responsible for making sure this type is compatible with <see cref="ConfigStorage.CanStore"/>.</typeparam>
        /// <param name="fullKey">The configuration key to search for in the configuration storage.</param>
        /// <param name="value">The configuration value returned from this storage.</param>
        /// <returns>Returns true if the value is successfully retrieved from this storage.</returns>
        protected override bool DoTryGetValue<T>(string fullKey, out T value)
        {
            // Keys are split on backslashes; the last segment names the Property and any earlier
            // segments name nested Groups.
            var path = new Path<BackSlash>(fullKey);
            object GetValue(XElement valueElement, Type valueType)
            {
                // A self-closing Value element is read as null, which is how a null is
                // distinguished from an empty string.
                var encodedValue = valueElement.IsEmpty ? null : valueElement.Value;

                var tagName = valueElement.Name.LocalName;
                if (tagName == ValueTag)
                {
                    // Only TimeSpan, IntPtr and UIntPtr need their own parsing; every other type
                    // goes through the general conversion in the default branch.
                    switch((ValueCase)_ValueTypeCaseMap[valueType])
                    {
                        case ValueCase.TimeSpan:
                            return TimeSpan.Parse(valueElement.Value); // Use this custom parsing as the default implementation outputs ticks only.
                        case ValueCase.IntPtr:
                            // The pointer is parsed at the width of the running process, so a
                            // value saved by a 64-bit process that exceeds Int32 fails to load in
                            // a 32-bit process.
                            switch (IntPtr.Size)
                            {
                                case 4:
                                    return new IntPtr(Int32.Parse(valueElement.Value));
                                case 8:
                                    return new IntPtr(Int64.Parse(valueElement.Value));
                                default:
                                    throw new InvalidOperationException(String.Format("Unexpected IntPtr.Size of {0}", IntPtr.Size));
                            }
                        case ValueCase.UIntPtr:
                            switch (UIntPtr.Size)
                            {
                                case 4:
                                    return new UIntPtr(UInt32.Parse(valueElement.Value));
                                case 8:
                                    return new UIntPtr(UInt64.Parse(valueElement.Value));
                                default:
                                    throw new InvalidOperationException(String.Format("Unexpected UIntPtr.Size of {0}", UIntPtr.Size));
                            }
                        default:
                            return ConvertEx.ChangeType(encodedValue, valueType);
                    }
                }

                throw new StorageIntegrityException(String.Format("Unexpected value tag name '{0}' for '{1}' property", tagName, path));
            }

            lock(this._Document)
            {
                // The finder runs with ensure off, so reading never adds Group or Property
                // elements.
                var propElement = new PropertyElementFinder((string[])path, false).Execute(this._Document.Root);
                if (propElement != null)
                {
                    // A property must hold exactly one child; SingleOrDefault throws when there
                    // are several.
                    var valueElement = propElement.Elements().SingleOrDefault();
                    if (valueElement != null)
                    {
                        var valueType = typeof(T);
                        if (valueElement.Name.LocalName == ValueListTag)
                        {
                            // Read as object, as the cache reads raw values, a list gives its
                            // items as objects.
                            if (valueType.IsArray && valueType.HasElementType || valueType == typeof(object))
                            {
                                // A self-closing ValueList stands for a null array, while a
                                // ValueList holding empty text stands for a zero-length array.
                                if (valueElement.IsEmpty)
                                {
                                    value = default(T);
                                }
                                else
                                {
                                    var svalues = valueElement.Elements().ToList();
                                    var svalueType = valueType.GetElementType() ?? typeof(object);
                                    var avalue = Array.CreateInstance(svalueType, svalues.Count);
                                    var avalueIndex = 0;
                                    foreach (var svalue in svalues)
                                    {
                                        avalue.SetValue(GetValue(svalue, svalueType), avalueIndex++);
                                    }

                                    value = (T)(object)avalue;
                                }
                            }
                            else
                            {
                                throw new StorageIntegrityException(String.Format("Value type at '{0}' property is expected to be an array", path));
                            }
                        }
                        else
                        {
                            value = (T)GetValue(valueElement, valueType);
                        }
                    }
                    else
                    {
                        throw new StorageIntegrityException(String.Format("Unable to find value tag for '{0}' property", path));
                    }

                    return true;
                }

                // A missing key returns false; a key that exists but whose content is malformed
                // throws instead.
                value = default(T);
                return false;
            }
        }

        /// <summary>
        /// Assigns a value to a specified configuration key with respect to this storage
        /// and schedules saving of the XML file.
        /// </summary>
        /// <typeparam name="T">The type of the configuration property value, which is assigned by a client.</typeparam>
        /// <param name="fullKey">The key of the configuration property.</param>
        /// <param name="value">New value to assign to the specified configuration key.</param>
        protected override void DoSet<T>(string fullKey, T value)
        {
            this.DoSetValue(fullKey, value);
            // The save runs in the background, so the call returns before the file has been
            // written.
            TaskEx.GoOn(this.Save());
        }
        private void DoSetValue<T>(string fullKey, T value)
        {
            XElement CreateValue(object argValue)
            {
                switch (argValue)
                {
                    case TimeSpan ts:
                        // Days, hours, minutes, seconds and seven fractional digits, so 1 day 2 h
                        // 3 min 4.5 s is written as "1.02:03:04.5000000", which TimeSpan.Parse
                        // reads back; the format drops the sign, so it is written before it.
                        return new XElement(ValueTag, (ts < TimeSpan.Zero ? "-" : String.Empty) + ts.ToString("d\\.hh\\:mm\\:ss\\.fffffff"));
                    case IntPtr ip:
                        return new XElement(ValueTag, ip);
                    case UIntPtr up:
                        return new XElement(ValueTag, up);
                    case null:
                        return new XElement(ValueTag);
                    default:
                        return new XElement(ValueTag, argValue);
                }
            }

            lock(this._Document)
            {
                // The finder runs with ensure on, so any missing Groups and the Property are
                // created before the value is written.
                var propElement = new PropertyElementFinder((string[])new Path<BackSlash>(fullKey), true).Execute(this._Document.Root);
                // The batch setter passes its values as object, so an array is also told by the
                // value itself.
                if (typeof(T).IsArray || value is Array)
                {
                    var valueList = new XElement(ValueListTag);
                    // A null array leaves the ValueList self-closing, which reads back as null.
                    var values = (Array)(Object)value;
                    if (values != null)
                    {
                        foreach (var v in values)
                        {
                            valueList.Add(CreateValue(v));
                        }

                        if (valueList.IsEmpty)
                        {
                            // Make sure that XML element is not self-closing so that we can distinguish between the default and an empty value.
                            valueList.SetValue(String.Empty);
                        }
                    }

                    // Any earlier value, scalar or list, is cleared so the property ends up with
                    // exactly one child.
                    propElement.RemoveNodes();
                    propElement.Add(valueList);
                }
                else
                {
                    propElement.RemoveNodes();
                    propElement.Add(CreateValue(value));
                }
            }
        }

        /// <summary>
        /// Removes a value for a specified configuration key.
        /// In order to avoid confusion regarding hierarchical separators and character escaping rules,
        /// the specified <paramref name="fullKey"/> MUST NOT contain any hierarchical separators,
        /// and it's up to the caller to split the original hierarchical key by using <see cref="HierarchicalSeparator"/>
        /// and call this method for each sequence of characters between the separators.
        /// </summary>
        /// <param name="fullKey">The key of the configuration property to be removed. Note that the key must not contain any hierarchical separators and it's up to the caller to split the original hierarchical key by using <see cref="ConfigStorage.HierarchicalSeparator"/> and call this method for each sequence of characters between the separators.</param>
        protected override void DoRemove(string fullKey)
        {
            lock(this._Document)
            {
                var propElement = new PropertyElementFinder((string[])new Path<BackSlash>(fullKey), false).Execute(this._Document.Root);
                if (propElement != null)
                {
                    propElement.Remove();
                }
            }

            TaskEx.GoOn(this.Save());
        }

        private readonly LockAsync _SaveSync = new LockAsync();
        private int _SaveCounter;
        private async Task Save()
        {
            // Returns to the caller at once and continues on the thread pool, so the file I/O
            // never runs on the thread that changed the value.
            await ThreadPoolEx.Yield();
            try
            {
                // The counter is decremented in finally even for calls that skip saving, so it
                // always counts only the calls currently inside this method.
                if (Interlocked.Increment(ref this._SaveCounter) <= 2)
                {
                    // There can be maximum 2 calls to Save running concurrently (1 in execution and 1 in a queue only),
                    // because the last call to this method will eventually reflect all outstanding
                    // changes to the storage as a whole and so any other requests to save are excessive.
                    using(await this._SaveSync.EnterAsync().ConfigureAwait(false))
                    {
                        // Because this operation may take a while, lets create a snapshot of XML document rather than saving the same XML document asynchronously.
                        XDocument xmlDocument;
                        lock(this._Document)
                        {
                            // Copying under the lock gives a consistent snapshot and allows other
                            // writers to proceed while the slow file I/O runs.
                            xmlDocument = new XDocument(this._Document);
                        }

                        using(var stream = File.Open(this._TemporaryPathName, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            xmlDocument.Save(stream);
                        }

                        // Deleting and moving replaces the file only after the temporary copy is
                        // complete, so a failed write leaves the previous file untouched.
                        File.Delete(this._FilePathName);
                        File.Move(this._TemporaryPathName, this._FilePathName);
                    }
                }
            }
            finally
            {
                Interlocked.Decrement(ref this._SaveCounter);
            }
        }

        /// <summary>
        /// Gets multiple configuration values from this storage.
        /// The total number of the requested configuration keys must be equal to the total number of returned configuration values.
        /// In trivial cases where some of the requested configuration keys are missing in the underlying storage,
        /// the corresponding items in the returned array must be set to <see cref="ConfigStorage.DEFAULT_VALUE"/>.
        /// </summary>
        /// <param name="fullKeys">The configuration keys to query in this storage.</param>
        /// <returns>Returns an array of raw configuration values queried from this storage.</returns>
        protected sealed override object[] DoGetMultipleValues(string[] fullKeys)
        {
            lock(this._Document)
            {
                var count = fullKeys.Length;
                var values = new object[count];
                for (var i = 0; i < count; i++)
                {
                    if (this.DoTryGetValue(fullKeys[i], out object value))
                    {
                        values[i] = value;
                    }
                    else
                    {
                        values[i] = ConfigStorage.DEFAULT_VALUE;
                    }
                }

                return values;
            }
        }

        /// <summary>
        /// Assigns multiple configuration values to this storage.
        /// Specified configuration entries that exist already under the same keys should have their values overridden.
        /// This method may still fail completely or partially for some of the specified configuration entries and throw an exception.
        /// </summary>
        /// <param name="keyValuePairs">A set of configuration keys along with their values to be assigned to this storage. Specified entries that exist already under the same keys should have their values overridden.</param>
        protected sealed override void DoSetMultipleValues(KeyValuePair<string,object>[] keyValuePairs)
        {
            // Setting every pair under a single lock means a snapshot never captures half of the
            // batch.
            lock(this._Document)
            {
                foreach (var kvp in keyValuePairs)
                {
                    this.DoSetValue(kvp.Key, kvp.Value);
                }
            }

            // One save covers the whole batch; an empty batch skips saving entirely.
            if (keyValuePairs.Length != 0)
            {
                TaskEx.GoOn(this.Save());
            }
        }

        /// <summary>
        /// Removes multiple configuration values from this storage.
        /// Attempting to remove a configuration value that does not exist is a valid operation and should not fail in this case.
        /// </summary>
        /// <param name="fullKeys">The configuration keys to be removed from this storage.</param>
        public sealed override void DoRemoveMultipleValues(string[] fullKeys)
        {
            lock(this._Document)
            {
                foreach (var fullKey in fullKeys)
                {
                    (new PropertyElementFinder((string[])new Path<BackSlash>(fullKey), false).Execute(this._Document.Root))?.Remove();
                }
            }

            if (fullKeys.Length != 0)
            {
                TaskEx.GoOn(this.Save());
            }
        }

        /// <summary>
        /// Gets a single configuration value from this storage.
        /// If for any reason the configuration value cannot be retrieved, this method returns the <see cref="ConfigStorage.DEFAULT_VALUE"/>.
        /// </summary>
        /// <param name="fullKey">The configuration key to query in this storage.</param>
        /// <returns>Returns a raw configuration value queried from this storage.</returns>
        protected override object DoGetSingleValue(string fullKey)
        {
            lock(this._Document)
            {
                return this.TryGetValue(fullKey, out object value) ? value : DEFAULT_VALUE;
            }
        }

        internal override bool ConvertSingleValue<T>(out T convertedValue, object rawStorageValue, string fullKey)
        {
            try
            {
                // The sentinel converts to default(T) and false rather than being cast.
                if (ConfigStorage.DEFAULT_VALUE.Equals(rawStorageValue))
                {
                    convertedValue = default(T);
                    return false;
                }
                else if (rawStorageValue is object[] items && typeof(T).IsArray)
                {
                    // Raw values are read as object: the text of a value, or the items of a list.
                    var elementType = typeof(T).GetElementType();
                    var array = Array.CreateInstance(elementType, items.Length);
                    for (var i = 0; i < items.Length; i++)
                    {
                        array.SetValue(ConvertEx.ChangeType(items[i], elementType), i);
                    }
                    convertedValue = (T)(object)array;
                    return true;
                }
                else
                {
                    convertedValue = (T)ConvertEx.ChangeType(rawStorageValue, typeof(T));
                    return true;
                }
            }
            catch (Exception)
            {
                // A stored value that cannot be converted to T is deleted before the exception is
                // rethrown, so the same bad entry is not returned again.
                this.DoRemove(fullKey);
                convertedValue = default(T);
                throw;
            }
        }
        #endregion

        #region PropertyElementFinder
        /// <summary>
        /// Resolves a split key to its Property element by walking down the Groups one segment at a
        /// time; with ensure on, missing elements are created as it goes.
        /// </summary>
        private struct PropertyElementFinder
        {
            private readonly string[] _Path;
            private readonly int _LastIndex;
            private readonly bool _Ensure;
            public PropertyElementFinder(string[] path, bool ensure)
            {
                this._Path = path;
                // An empty path gives -1 here, and Execute then fails when it indexes the first
                // segment.
                this._LastIndex = path.Length - 1;
                this._Ensure = ensure;
            }

            public XElement Execute(XElement root) => this.Execute(0, root);

            private XElement Execute(int index, XElement element)
            {
                var pathPart = this._Path[index];
                if (index < this._LastIndex)
                {
                    // Only the first Group with a matching name is used, so duplicate names in a
                    // hand-edited file are never visited.
                    var group = element.Elements(GroupTag).FirstOrDefault(item => (String)item.Attribute(NameAttribute) == pathPart);
                    if (group != null)
                    {
                        return this.Execute(index + 1, group);
                    }

                    if (this._Ensure)
                    {
                        group = new XElement(GroupTag, new XAttribute(NameAttribute, pathPart));
                        element.Add(group);
                        return this.Execute(index + 1, group);
                    }

                    return null;
                }
                else
                {
                    var property = element.Elements(PropertyTag).FirstOrDefault(item => (String)item.Attribute(NameAttribute) == pathPart);
                    if (property != null)
                    {
                        return property;
                    }

                    if (this._Ensure)
                    {
                        property = new XElement(PropertyTag, new XAttribute(NameAttribute, pathPart));
                        element.Add(property);
                        return property;
                    }

                    return null;
                }
            }
        }
        #endregion

        #region Misc
        private const string ValueTag = "Value";
        private const string ValueListTag = "ValueList";
        private const string GroupTag = "Group";
        private const string PropertyTag = "Property";
        private const string NameAttribute = "Name";

        private enum ValueCase
        {
            TimeSpan,
            IntPtr,
            UIntPtr
        }

        /// <summary>
        /// Maps the three special types to ValueCase positions in the order they are listed, so
        /// this list must stay in step with the enum.
        /// </summary>
        private static readonly CaseMap<Type> _ValueTypeCaseMap = new CaseMap<Type>(typeof(TimeSpan), typeof(IntPtr), typeof(UIntPtr));
        #endregion
    }
}
