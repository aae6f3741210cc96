/*
 * Wraps a list of SelfUpdateInfo for serialization and can build itself from a JSON string.
 * Example input:
 * {"SelfUpdatePackages":[{"ReleaseId":"r1","ExecutionArguments":"/s","CyclesCompleted":"0","CurrentInstallAttemptNumber":"1"}]}.
 */
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Class that models the list of SelfUpdatePackages to help in serialization/deserialization.
    /// </summary>
    [DataContract(Name = "SelfUpdateInfoList")]
    public class SelfUpdateInfoList
    {
        /// <summary>
        /// Property that holds the list of SelfUpdatePackages
        /// </summary>
        [DataMemberAttribute(Name = "SelfUpdatePackages")]
        
        public List<SelfUpdateInfo> SelfUpdatePackages { get; protected set; }
        /// <summary>
        /// Empty constructor for the instance of this class.
        /// </summary>
        public SelfUpdateInfoList()
        {
        }

        /// <summary>
        /// Overloaded constructor for the class.
        /// </summary>
        /// <param name="selfUpdatePackages">List of SelfUpdatePackages</param>
        public SelfUpdateInfoList(List<SelfUpdateInfo> selfUpdatePackages)
        {
            SelfUpdatePackages = selfUpdatePackages;
        }

        /// <summary>
        /// Overloaded constructor of the class
        /// </summary>
        /// <param name="json">JSON from which the SelfUpdatePackages.</param>
        public SelfUpdateInfoList(string json)
        {
            // The string is encoded as UTF-16 bytes, which DataContractJsonSerializer detects when
            // it reads the stream; a null string throws ArgumentNullException.
            using (MemoryStream mStream = new MemoryStream(Encoding.Unicode.GetBytes(json)))
            {
                // A constructor cannot replace the instance it builds, so a temporary instance is
                // deserialized and its list is copied over. The serializer creates that instance
                // without calling any constructor, so this one is not re-entered, and malformed
                // JSON throws SerializationException.
                SelfUpdateInfoList deserialized = (SelfUpdateInfoList)new DataContractJsonSerializer(typeof(SelfUpdateInfoList)).
                    ReadObject(mStream);
                SelfUpdatePackages = deserialized.SelfUpdatePackages;

            }
        }
    }
}
