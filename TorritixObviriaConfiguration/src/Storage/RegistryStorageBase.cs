/*
 * Converts typed setting values to registry shapes and back, on top of abstract read, write and
 * delete hooks that a concrete registry class supplies. Writes go through
 * ConvertAndEncapsulateParameters, which picks a registry kind and encoding per type: small
 * integers as DWORD, 64-bit values as QWORD, floating point as raw bits, dates, time spans and
 * enums as strings, arrays as multi-strings, and null as a marker string. Reads go through
 * ConvertSingleValue, which reverses that encoding for the requested type and deletes the stored
 * value if it cannot be converted. Every registry path is the root key followed directly by the
 * full key.
 */
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.FrameworkCore.IO;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Torritix.Obviria.Configuration.Storage
{
    public abstract class RegistryStorageBase : ConfigStorage
    {
        #region Constants

        /// <summary>
        /// Marker string written in place of a null value, a null array or a null array element,
        /// and turned back into null on read; a real string equal to it would also read back as
        /// null.
        /// </summary>
        private const String NULL_VALUE = "NULL-B27CDAF2-8694-4580-90EE-C1D6FB311A96";

        #endregion

        #region Fields

        /// <summary>
        /// Types whose registry form differs from their .NET form on read; the case numbers of the
        /// single-value switch in ConvertSingleValue follow this list's order, e.g. uint is 0 and
        /// TimeSpan is 7.
        /// </summary>
        private static readonly CaseMap<Type> _SingleValueTypeCaseMap = new CaseMap<Type>(new[]
        {
            typeof (uint),
            typeof (ulong),
            typeof (IntPtr),
            typeof (UIntPtr),
            typeof (float),
            typeof (double),
            typeof (DateTime),
            typeof (TimeSpan)
        });

        /// <summary>
        /// Element types that array reads can parse besides enums; the case numbers of the array
        /// switch in ConvertSingleValue follow this list's order, e.g. int is 5 and string is 14.
        /// </summary>
        private static readonly CaseMap<Type> _ArrayValueTypeCaseMap = new CaseMap<Type>(new[]
        {
            typeof (bool),
            typeof (byte),
            typeof (sbyte),
            typeof (short),
            typeof (ushort),
            typeof (int),
            typeof (char),
            typeof (float),
            typeof (uint),
            typeof (long),
            typeof (ulong),
            typeof (double),
            typeof (IntPtr),
            typeof (UIntPtr),
            typeof (string),
            typeof(DateTime),
            typeof(TimeSpan)
        });

        private readonly String _RootKey;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes adn instance of the <see cref="RegistryStorageBase"/> class.
        /// </summary>
        /// <param name="rootKey">
        /// A registry key used as composite path root, e.g. <c>HKCU\SOFTWARE\Torritix\Cloud Client\1.0\Config\</c>
        /// </param>
        protected RegistryStorageBase(String rootKey)
        {
            // The root is kept after TrimEnd, and full keys are later appended to it by plain
            // string concatenation with no separator inserted.
            _RootKey = (String)new Path<BackSlash>(rootKey).TrimEnd();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Accepts primitives, enums, strings, dates and time spans, arrays of those, and Nullable
        /// of those; anything else is refused, e.g. decimal because it is not primitive, or int[][]
        /// because its element is itself an array.
        /// </summary>
        protected sealed override Boolean CanStore(Type type)
        {
            // ReSharper disable once ImplicitlyCapturedClosure
            Func<Type, bool> isValid = argType =>
            {
                TypeInfo typeInfo = argType.GetTypeInfo();

                return typeInfo.IsPrimitive ||
                    typeInfo.IsEnum ||
                    argType == typeof(String) ||
                    argType == typeof(DateTime) ||
                    argType == typeof(TimeSpan);
            };

            if (!isValid(type))
            {
                if (!type.IsArray || !type.HasElementType || !isValid(type.GetElementType()))
                {
                    // Nullable<T> passes only when T itself passes, so int? is accepted while
                    // Guid? is not.
                    if (type.GetTypeInfo().IsGenericType && type.GetGenericTypeDefinition() == typeof (Nullable<>))
                    {
                        Type[] types = type.GetGenericArguments();

                        if (types.Length == 1)
                        {
                            return isValid(types[0]);
                        }
                    }

                    return false;
                }
            }

            return true;
        }

        public override String GetStoragePath()
        {
            return _RootKey;
        }

        /// <summary>
        /// Attempts to get a value.
        /// </summary>
        /// <param name="fullKey">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns>A value indicating whether the operation was successful.</returns>
        protected sealed override bool DoTryGetValue<T>(String fullKey, out T value)
        {
            try
            {
                // DEFAULT_VALUE is passed as the fallback, so a missing value comes back as that
                // marker and ConvertSingleValue reports false instead of converting it.
                object registryValue = GetRegistryValue(_RootKey + fullKey, DEFAULT_VALUE);

                return ConvertSingleValue(out value, registryValue, fullKey);
            }
            catch (Exception)
            {
                // Any failure, including the rethrow from ConvertSingleValue after it deletes a
                // bad value, becomes a plain miss here, so a corrupt setting reads as absent.
                value = default(T);

                return false;
            }
        }

        /// <summary>
        /// Returns the raw registry object, or the DEFAULT_VALUE marker when the value is missing,
        /// with no type conversion.
        /// </summary>
        protected sealed override object DoGetSingleValue(string fullKey)
        {
            return GetRegistryValue(_RootKey + fullKey, DEFAULT_VALUE);
        }

        protected sealed override object[] DoGetMultipleValues(string[] fullKeys)
        {
            int keyCount = fullKeys.Length;
            string[] compositePaths = new string[keyCount];

            for (int i = 0; i < keyCount; i++)
            {
                compositePaths[i] = _RootKey + fullKeys[i];
            }

            return GetMultipleRegistryValues(compositePaths, DEFAULT_VALUE);
        }

        /// <summary>
        /// Converts a single value from a registry string representation. 
        /// </summary>
        /// <typeparam name="T">The value type.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="registryValue">The registry value in a string format.</param>
        /// <param name="fullKey"></param>
        /// <returns>A value indicating whether the conversion was successful.</returns>
        internal override bool ConvertSingleValue<T>(out T value, object registryValue, String fullKey = null)
        {
            try
            {
                // Gets the type of the value
                Type type = typeof(T);

                // Requesting object skips all decoding and returns the raw registry value, even
                // the DEFAULT_VALUE marker for a missing value, and still reports true.
                if (type.Equals(typeof (object)))
                {
                    value = (T)registryValue;

                    return true;
                }

                // ReSharper disable once StringLiteralTypo
                if (registryValue.Equals(DEFAULT_VALUE))
                {
                    // The marker means nothing was stored, so the caller falls back to its own
                    // default.
                    value = default(T);

                    return false;
                }

                if (type.IsArray && type.HasElementType)
                {
                    Type elementType = type.GetElementType();

                    // If the registry value is a string, validate whether it is the special NULL value
                    {
                        // A null array is stored as the NULL_VALUE string, so a string here is
                        // either that marker, which gives a null array, or a mismatch.
                        var strRegistryValue = registryValue as string;

                        if (strRegistryValue != null)
                        {
                            if (strRegistryValue == NULL_VALUE)
                            {
                                // Special 'null' value came
                                value = (T)(object)null;
                            }
                            else
                            {
                                // Unexpected string came in place of array
                                throw new StorageIntegrityException(
                                    "Unexpected string value '" + strRegistryValue +
                                    "' for the array of '" + elementType.FullName + "' types");
                            }

                            return true;
                        }
                    }

                    // Otherwise, check if the registry value is an string array as expected
                    {
                        var strRegistryValueArray = registryValue as string[];

                        if (strRegistryValueArray != null)
                        {
                            // An empty multi-string gives an empty array of the element type, not
                            // null, and the parse loop is skipped.
                            Array resultArray = Array.CreateInstance(elementType, strRegistryValueArray.Length);

                            // Processes the string array in accordance with the element type
                            if (strRegistryValueArray.Length > 0)
                            {
                                Func<string, object> converter;

                                // Elements were written with Convert.ToString and are parsed here
                                // with the current culture, so values such as 1.5 read back
                                // correctly only under the same culture that wrote them.
                                switch (_ArrayValueTypeCaseMap[elementType])
                                {
                                    case 0:
                                        converter = item => bool.Parse(item);
                                        break;
                                    case 1:
                                        converter = item => byte.Parse(item);
                                        break;
                                    case 2:
                                        converter = item => sbyte.Parse(item);
                                        break;
                                    case 3:
                                        converter = item => short.Parse(item);
                                        break;
                                    case 4:
                                        converter = item => ushort.Parse(item);
                                        break;
                                    case 5:
                                        converter = item => int.Parse(item);
                                        break;
                                    case 6:
                                        converter = item => char.Parse(item);
                                        break;
                                    case 7:
                                        converter = item => float.Parse(item);
                                        break;
                                    case 8:
                                        converter = item => uint.Parse(item);
                                        break;
                                    case 9:
                                        converter = item => long.Parse(item);
                                        break;
                                    case 10:
                                        converter = item => ulong.Parse(item);
                                        break;
                                    case 11:
                                        converter = item => double.Parse(item);
                                        break;
                                    case 12:
                                        converter = item => new IntPtr(int.Parse(item));
                                        break;
                                    case 13:
                                        converter = item => new UIntPtr(uint.Parse(item));
                                        break;
                                    case 14:
                                        // String elements written as NULL_VALUE for null entries
                                        // become null again.
                                        converter = item => (item == NULL_VALUE) ? null : ConvertEx.ChangeType(item, elementType);
                                        break;
                                    case 15:
                                        converter = item => DateTime.Parse(item);
                                        break;
                                    case 16:
                                        converter = item => TimeSpan.Parse(item);
                                        break;
                                    default:
                                        // Enum elements were written by name.
                                        if (!elementType.IsEnum)
                                            throw new ArgumentOutOfRangeException("elementType");
                                        converter = item => Enum.Parse(elementType, item);
                                        break;
                                }

                                for (int i = 0; i < strRegistryValueArray.Length; i++)
                                {
                                    // A parse failure throws, and the catch below then deletes the
                                    // stored value before rethrowing.
                                    resultArray.SetValue(converter(strRegistryValueArray[i]), i);
                                }
                            }

                            value = (T)(object)resultArray;

                            return true;
                        }
                    }

                    // A registry value that is neither a string nor a string array, e.g. a DWORD
                    // read for an int[] setting, is treated as corrupt.
                    throw new StorageIntegrityException(
                        "Unexpected '" + registryValue.GetType().FullName + "' registry type");
                }
                else
                {
                    // Undoes the write-side encoding. Each case unboxes the registry object as its
                    // exact stored type first, so a value of another registry kind fails the cast
                    // and is deleted.
                    switch (_SingleValueTypeCaseMap[type])
                    {
                        case 0:
                            // The stored DWORD is signed: -1 read for a uint becomes 4294967295.
                            registryValue = (UInt32)(Int32)registryValue;
                            break;
                        case 1:
                            registryValue = (UInt64)(Int64)registryValue;
                            break;
                        case 2:
                            // Mirrors the write side, where the kind is DWORD in a 32-bit process
                            // and QWORD in a 64-bit one; a value written under one pointer size
                            // fails the unboxing cast when read under the other.
                            switch (IntPtr.Size)
                            {
                                case 4:
                                    registryValue = new IntPtr((Int32)registryValue);
                                    break;
                                case 8:
                                    registryValue = new IntPtr((Int64)registryValue);
                                    break;
                                default:
                                    throw new InvalidOperationException(String.Format("Unexpected IntPtr.Size of {0}", UIntPtr.Size));
                            }
                            break;
                        case 3:
                            switch (UIntPtr.Size)
                            {
                                case 4:
                                    registryValue = new UIntPtr((UInt32)(Int32)registryValue);
                                    break;
                                case 8:
                                    registryValue = new UIntPtr((UInt64)(Int64)registryValue);
                                    break;
                                default:
                                    throw new InvalidOperationException(String.Format("Unexpected UIntPtr.Size of {0}", UIntPtr.Size));
                            }
                            break;
                        case 4:
                            // Reinterprets the DWORD bits as a float: 1065353216 reads back as
                            // 1.0f.
                            registryValue = BitConverter.ToSingle(BitConverter.GetBytes((Int32)registryValue), 0);
                            break;
                        case 5:
                            // The same bit reinterpretation for double over the QWORD:
                            // 4607182418800017408 reads back as 1.0.
                            registryValue = BitConverter.ToDouble(BitConverter.GetBytes((Int64)registryValue), 0);
                            break;
                        case 6:
                            // Parses the text written by the setter, the sortable date form here
                            // and the d.hh:mm:ss.fffffff time span form below.
                            registryValue = DateTime.Parse((string)registryValue);
                            break;
                        case 7:
                            registryValue = TimeSpan.Parse((string)registryValue);
                            break;
                        default:
                            // Strings, enums, unlisted primitives and other values pass through
                            // unchanged; only the NULL_VALUE marker is replaced by null before
                            // ChangeType.
                            registryValue = registryValue.Equals(NULL_VALUE) ? null : registryValue;
                            break;
                    }

                    value = (T)ConvertEx.ChangeType(registryValue, typeof (T));
                }

                return true;
            }
            catch (Exception)
            {
                // A value that fails to convert is deleted before the exception is rethrown, so
                // the next read of this key finds nothing stored.
                DoRemove(fullKey);

                value = default(T);

                throw;
            }
        }

        protected sealed override void DoSet<T>(String fullKey, T value)
        {
            // Conversion happens before the write, so a value with no registry mapping throws
            // without touching the registry.
            SetValuesEncapsulation items = ConvertAndEncapsulateParameters(_RootKey + fullKey, typeof(T), value);

            SetRegistryValue(items.CompositePath, items.Value, items.ValueType);
        }

        protected sealed override void DoSetMultipleValues(KeyValuePair<string, object>[] keyValuePairs)
        {
            int itemCount = keyValuePairs.Length;
            SetValuesEncapsulation[] encapsulatedValues = new SetValuesEncapsulation[itemCount];

            for (int i = 0; i < itemCount; i++)
            {
                KeyValuePair<string, object> item = keyValuePairs[i];

                // The type comes from the runtime value rather than a declared type, since the
                // pairs carry their values only as object; a null value is stored as the marker.
                encapsulatedValues[i] = ConvertAndEncapsulateParameters(_RootKey + item.Key, item.Value?.GetType() ?? typeof(object), item.Value);
            }

            SetMultipleRegistryValues(encapsulatedValues);
        }

        /// <summary>
        /// Chooses the registry kind and encoding for one value; every choice here must be undone
        /// exactly by the matching branch in ConvertSingleValue.
        /// </summary>
        private static SetValuesEncapsulation ConvertAndEncapsulateParameters(string compositePath, Type type, object value)
        {
            object storageValue = value;

            if (type.IsArray && type.HasElementType)
            {
                if (storageValue != null)
                {
                    Array storageValueArray = (Array)storageValue;
                    string[] serializedArrValue = new String[storageValueArray.Length];

                    for (int i = 0; i < storageValueArray.Length; i++)
                    {
                        object item = storageValueArray.GetValue(i);

                        switch (item)
                        {
                            case DateTime dtValue:
                                // The sortable s format keeps whole seconds only and drops the
                                // DateTime kind, so fractions of a second and the kind are lost on
                                // the round trip.
                                serializedArrValue[i] = dtValue.ToString("s");
                                break;

                            case TimeSpan tsValue:
                                // This format always writes the days and seven fractional digits:
                                // 90 minutes becomes 0.01:30:00.0000000, which TimeSpan.Parse
                                // reads back exactly. The format drops the sign, so it is written
                                // before it.
                                serializedArrValue[i] = (tsValue < TimeSpan.Zero ? "-" : String.Empty) + tsValue.ToString(@"d\.hh\:mm\:ss\.fffffff");
                                break;

                            case null:
                                serializedArrValue[i] = NULL_VALUE;
                                break;

                            default:
                                // Other elements are written as current-culture text, which the
                                // array reader parses back with the matching Parse method.
                                serializedArrValue[i] = Convert.ToString(item);
                                break;
                        }
                    }

                    return new SetValuesEncapsulation(compositePath, serializedArrValue, LocalRegistryValueKind.MultiString);
                }
                else
                {
                    // A null array is stored as a plain string holding the marker, which the
                    // reader turns back into null.
                    return new SetValuesEncapsulation(compositePath, NULL_VALUE, LocalRegistryValueKind.String);
                }
            }
            else
            {
                LocalRegistryValueKind valueType;

                switch (storageValue)
                {
                    // Bool, byte, sbyte, short, ushort, int and char are all stored as DWORD
                    // unchanged; on read, the default branch hands the stored number to ChangeType
                    // to recover the requested type.
                    case Boolean _:
                    case Byte _:
                    case SByte _:
                    case Int16 _:
                    case UInt16 _:
                    case Int32 _:
                    case Char _:
                        valueType = LocalRegistryValueKind.DWord;
                        break;

                    case Single fltValue:
                        valueType = LocalRegistryValueKind.DWord;
                        // Stores the float's bits, not its value: 1.0f is written as 1065353216.
                        storageValue = BitConverter.ToInt32(BitConverter.GetBytes(fltValue), 0);
                        break;

                    case UInt32 _:
                        valueType = LocalRegistryValueKind.DWord;
                        // Reinterpreted as signed so it fits a DWORD: 4294967295 is written as -1.
                        storageValue = (Int32)(UInt32)storageValue;
                        break;

                    case Int64 _:
                        valueType = LocalRegistryValueKind.QWord;
                        break;

                    case UInt64 _:
                        valueType = LocalRegistryValueKind.QWord;
                        // The same reinterpretation for QWORD: 18446744073709551615 is written as
                        // -1.
                        storageValue = (Int64)(UInt64)storageValue;
                        break;

                    case Double dblValue:
                        valueType = LocalRegistryValueKind.QWord;
                        storageValue = BitConverter.ToInt64(BitConverter.GetBytes(dblValue), 0);
                        break;

                    case IntPtr ptrValue:
                        // The kind follows the process pointer size of 4 or 8 bytes, and the
                        // reader switches on the same size.
                        switch (IntPtr.Size)
                        {
                            case 4:
                                valueType = LocalRegistryValueKind.DWord;
                                storageValue = ptrValue.ToInt32();
                                break;
                            case 8:
                                valueType = LocalRegistryValueKind.QWord;
                                storageValue = ptrValue.ToInt64();
                                break;
                            default:
                                throw new InvalidOperationException(String.Format("Unexpected IntPtr.Size of {0}", IntPtr.Size));

                        }
                        break;
                    case UIntPtr ptrValue:
                        switch (UIntPtr.Size)
                        {
                            case 4:
                                valueType = LocalRegistryValueKind.DWord;
                                storageValue = (Int32)ptrValue.ToUInt32();
                                break;
                            case 8:
                                valueType = LocalRegistryValueKind.QWord;
                                storageValue = (Int64)ptrValue.ToUInt64();
                                break;
                            default:
                                throw new InvalidOperationException(String.Format("Unexpected UIntPtr.Size of {0}", UIntPtr.Size));
                        }
                        break;

                    case String _:
                        valueType = LocalRegistryValueKind.String;
                        break;

                    case DateTime dtValue:
                        valueType = LocalRegistryValueKind.String;
                        storageValue = dtValue.ToString("s");
                        break;

                    case TimeSpan tsValue:
                        valueType = LocalRegistryValueKind.String;
                        storageValue = (tsValue < TimeSpan.Zero ? "-" : String.Empty) + tsValue.ToString(@"d\.hh\:mm\:ss\.fffffff");
                        break;

                    // Enums are saved by name through ToString; a flags value with several bits
                    // set gives a comma-separated list of names.
                    case Enum _:
                        valueType = LocalRegistryValueKind.String;
                        storageValue = storageValue.ToString();
                        break;

                    // A null non-array value is written as the marker, which the default branch of
                    // the reader maps back to null.
                    case null:
                        valueType = LocalRegistryValueKind.String;
                        storageValue = NULL_VALUE;
                        break;

                    default:
                        // Any boxed type not matched above, such as decimal, reaches this throw.
                        throw new StorageIntegrityException("Unexpected value type '" + type.FullName + "'");
                }

                return new SetValuesEncapsulation(compositePath, storageValue, valueType);
            }
        }

        /// <summary>
        /// Called by Set for values marked as default and by ConvertSingleValue to drop values that
        /// fail to convert.
        /// </summary>
        protected sealed override void DoRemove(String fullKey)
        {
            DeleteRegistryValue(_RootKey + fullKey);
        }

        public sealed override void DoRemoveMultipleValues(string[] fullKeys)
        {
            int keyCount = fullKeys.Length;
            string[] compositePaths = new string[keyCount];

            for (int i = 0; i < keyCount; i++)
            {
                compositePaths[i] = _RootKey + fullKeys[i];
            }

            DeleteMultipleRegistryValues(compositePaths);
        }

        /// <summary>
        /// Hooks for the concrete registry class; compositePath is the root key plus the full key,
        /// and callers pass DEFAULT_VALUE as defaultValue and treat its return as a missing value.
        /// </summary>
        protected abstract object GetRegistryValue(string compositePath, object defaultValue);

        protected abstract object[] GetMultipleRegistryValues(string[] compositePath, object defaultValue);

        protected abstract void SetRegistryValue(string compositePath, object value, LocalRegistryValueKind valueType);

        protected abstract void DeleteRegistryValue(string compositePath);

        protected abstract void SetMultipleRegistryValues(SetValuesEncapsulation[] encapsulatedValues);

        protected abstract void DeleteMultipleRegistryValues(string[] compositePaths);

        #endregion

        #region Nested Types

        /// <summary>
        /// The numbers match RegistryValueKind, so the concrete class can cast between the two
        /// enums directly.
        /// </summary>
        protected enum LocalRegistryValueKind
        {
            None = -1,
            Unknown = 0,
            String = 1,
            ExpandString = 2,
            Binary = 3,
            DWord = 4,
            MultiString = 7,
            QWord = 11,
        }

        /// <summary>
        /// Holds one pending write, made of the composite path, the encoded value and its registry
        /// kind, so single writes and batch writes share one conversion routine.
        /// </summary>
        protected class SetValuesEncapsulation
        {
            #region Properties

            public string CompositePath { get; private set; }

            public object Value { get; private set; }

            public LocalRegistryValueKind ValueType { get; private set; }

            #endregion

            #region Constructors

            internal SetValuesEncapsulation(String compositePath, object value, LocalRegistryValueKind valueType)
            {
                CompositePath = compositePath;
                Value = value;
                ValueType = valueType;
            }

            #endregion
        }

        #endregion
    }
}
