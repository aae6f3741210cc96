/*
 * Name and version of an ISV driver, as a data contract whose properties sit on explicit backing
 * fields.
 */
using System.Runtime.Serialization;
namespace Torritix.Obviria.Update
{
    [DataContract(Name = "IsvDriver")]
    public class IsvDriver
    {
        private string nameField;

        /// <remarks/>
        [DataMember(Name = "Name")]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            protected set
            {
                this.nameField = value;
            }
        }
        
        private string versionField;
        
        /// <remarks/>
        [DataMember(Name = "Version")]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            protected set
            {
                this.versionField = value;
            }
        }

        public IsvDriver() { }

        /// <summary>
        /// The constructor writes the backing fields directly, which has the same effect as the
        /// protected setters.
        /// </summary>
        public IsvDriver(string name, string version)
        {
            nameField = name;
            versionField = version;
        }

    }

}
