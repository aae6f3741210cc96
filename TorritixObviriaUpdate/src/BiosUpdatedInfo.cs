/*
 * Holds the details of one BIOS update attempt as strings plus an optional return code, and moves
 * them to and from JSON with DataContractJsonSerializer. Both the field constructor and the JSON
 * constructor fill every member. ToJsonString produces text that the JSON constructor reads back.
 * The JSON key for CyclesTakenInCurrentInstallAttempt is CyclesCompleted, not the property name,
 * so hand-written JSON must use that key.
 */
namespace Torritix.Obviria.Update
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;

    /// <summary>
    /// A *data only* struct for passing BIOS update details.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BiosUpdatedInfo")]
    public class BiosUpdatedInfo
    {
        #region constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public BiosUpdatedInfo()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public BiosUpdatedInfo(
            String applicationName,
            String applicationVersion,
            String installedVersion,
            String releaseId,
            Nullable<int> executionReturnCode,
            String executionArguments,
            String systemID,
            String cyclesTakenInCurrentInstallAttempt,
            String currentInstallAttemptNumber)
        {
            // Values are stored as given with no checks. The two counters are strings, so nothing
            // here enforces the ranges their doc comments state.
            this.ApplicationName = applicationName;
            this.ApplicationVersion = applicationVersion;
            this.InstalledVersion = installedVersion;
            this.ReleaseId = releaseId;
            // A null ExecutionReturnCode means no code was given, and it serializes as JSON null.
            this.ExecutionReturnCode = executionReturnCode;
            this.ExecutionArguments = executionArguments;
            this.SystemID = systemID;
            this.CyclesTakenInCurrentInstallAttempt = cyclesTakenInCurrentInstallAttempt;
            this.CurrentInstallAttemptNumber = currentInstallAttemptNumber;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="json"></param>
        public BiosUpdatedInfo(String json)
        {
            // The string is re-encoded as UTF-16 bytes for the stream, and the serializer's JSON
            // reader recognizes that encoding by itself. A null json makes GetBytes throw
            // ArgumentNullException.
            using (var streamObject = new MemoryStream(Encoding.Unicode.GetBytes(json)))
            {
                var serializerObject = new DataContractJsonSerializer(typeof(BiosUpdatedInfo));
                // A constructor cannot replace this, so the text is read into a temporary instance
                // and each member is copied over. A new data member must therefore be added both
                // here and to the field constructor. Keys missing from the JSON leave their member
                // null, and malformed JSON throws SerializationException.
                var data = (BiosUpdatedInfo)serializerObject.ReadObject(streamObject);
                this.ApplicationName = data.ApplicationName;
                this.ApplicationVersion = data.ApplicationVersion;
                this.InstalledVersion = data.InstalledVersion;
                this.ReleaseId = data.ReleaseId;
                this.ExecutionReturnCode = data.ExecutionReturnCode;
                this.ExecutionArguments = data.ExecutionArguments;
                this.SystemID = data.SystemID;
                this.CyclesTakenInCurrentInstallAttempt = data.CyclesTakenInCurrentInstallAttempt;
                this.CurrentInstallAttemptNumber = data.CurrentInstallAttemptNumber;
            }
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Name of the update.
        /// </summary>
        [DataMember(Name = "ApplicationName")]
        public String ApplicationName { get; protected set;}

        /// <summary>
        /// Version of the update.
        /// </summary>
        [DataMember(Name = "ApplicationVersion")]
        public String ApplicationVersion { get; protected set; }

        /// <summary>
        /// Version of the installed BIOS firmware.
        /// </summary>
        [DataMember(Name = "InstalledVersion")]
        public String InstalledVersion { get; protected set; }

        /// <summary>
        /// A unique GUID identifying the update.
        /// </summary>
        [DataMember(Name = "ReleaseId")]
        public String ReleaseId { get; protected set; }

        /// <summary>
        /// The return code of the update mechanism.
        /// </summary>
        [DataMember(Name = "ExecutionReturnCode")]
        public Nullable<int> ExecutionReturnCode { get; protected set; }

        /// <summary>
        /// Installation script arguments. Scripts are found in obviria's "Torritix\UpdatePackage\scripts" directory.
        /// </summary>
        [DataMember(Name = "ExecutionArguments")]
        public String ExecutionArguments { get; protected set; }

        /// <summary>
        /// Model ID of the system.
        /// </summary>
        [DataMember(Name = "SystemID")]
        public String SystemID { get; protected set; }

        /// <summary>
        /// Attempt made on current install cycle of machine. Value ranges from 1-3.
        /// </summary>
        [DataMember(Name = "CyclesCompleted")]
        public String CyclesTakenInCurrentInstallAttempt { get; protected set; }

        /// <summary>
        /// Number of system_restarts consumed to reach current_attempt. Value ranges from 0-2.
        /// </summary>
        [DataMember(Name = "CurrentInstallAttemptNumber")]
        public String CurrentInstallAttemptNumber {get; protected set; }

        #endregion properties

        /// <summary>
        /// Converts this instance to a json string.
        /// </summary>
        /// <returns></returns>
        public String ToJsonString()
        {
            using (var streamObject = new MemoryStream())
            {
                var serializerObject = new DataContractJsonSerializer(typeof(BiosUpdatedInfo));
                // WriteObject emits UTF-8 by default, which is why the bytes are decoded with
                // UTF8. An instance with only ReleaseId set still yields every data member in the
                // JSON, with the unset ones written as null.
                serializerObject.WriteObject(streamObject, this);
                byte[] dataBytes = streamObject.ToArray();
                return Encoding.UTF8.GetString(dataBytes, 0, dataBytes.Length);
            }
        }
    }
}
