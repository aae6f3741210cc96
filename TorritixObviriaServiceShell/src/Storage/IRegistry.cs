using System.ServiceModel;

namespace Torritix.Obviria.Storage
{
    /// <summary>
    /// The service's registry. A composite path is the key path followed by the value name
    /// (HIVE\key\...\valueName).
    /// </summary>
    [ServiceContract(Namespace = "Torritix.Storage")]
    public interface IRegistry
    {
        /// <summary>
        /// Hands the client's initial sequence to the service, before any other call.
        /// </summary>
        [OperationContract(Name = "InitSecurity")]
        void InitSecurity(string mainModuleName, long initialSequence);

        /// <summary>
        /// The value at the composite path, or defaultValue when there is none.
        /// </summary>
        [OperationContract(Name = "GetValue")]
        object GetValue(string compositePath, object defaultValue);

        /// <summary>
        /// The values at the composite paths, in their order.
        /// </summary>
        [OperationContract(Name = "GetValues")]
        object[] GetValues(string[] compositePaths, object defaultValue);

        /// <summary>
        /// Writes the value at the composite path.
        /// </summary>
        [OperationContract(Name = "SetValue")]
        void SetValue(string compositePath, object value, RegistryValueKind valueKind);

        /// <summary>
        /// Writes values[i] of kind valueKinds[i] at compositePaths[i].
        /// </summary>
        [OperationContract(Name = "SetValues")]
        void SetValues(string[] compositePaths, object[] values, RegistryValueKind[] valueKinds);

        /// <summary>
        /// Deletes the value at the composite path.
        /// </summary>
        [OperationContract(Name = "DeleteValue")]
        void DeleteValue(string compositePath);

        /// <summary>
        /// Deletes the values at the composite paths.
        /// </summary>
        [OperationContract(Name = "DeleteValues")]
        void DeleteValues(string[] compositePaths);
    }
}
