/*
 * Holds descriptive fields of a system component and renders them as a single text line.
 */
using System.Text;

namespace Torritix.GUI.Core.Extensions
{
    public class SystemDetailsEntryItem
    {
        public string ComponentType { get; set; }
        public string Display { get; set; }
        public string Version { get; set; }
        public string Device { get; set; }
        public string ServiceTag { get; set; }
        public string HardwareID { get; set; }
        public string ExtensionID { get; set; }
        public string PackageFamilyName { get; set; }
        public string SoftwareComponentClassID { get; set; }

        /// <summary>
        /// Appends each non-blank field in a fixed order as "Label: value . ", with Display
        /// labelled Description. Example: ComponentType Driver and Version 1.2 give "ComponentType:
        /// Driver . Version: 1.2 . ", and all-blank fields give an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(ComponentType)) sb.Append("ComponentType: " + ComponentType + " . ");
            if (!string.IsNullOrWhiteSpace(Display)) sb.Append("Description: " + Display + " . ");
            if (!string.IsNullOrWhiteSpace(Version)) sb.Append("Version: " + Version + " . ");
            if (!string.IsNullOrWhiteSpace(Device)) sb.Append("Device: " + Device + " . ");
            if (!string.IsNullOrWhiteSpace(ServiceTag))  sb.Append("ServiceTag: " + ServiceTag + " . ");
            if (!string.IsNullOrWhiteSpace(HardwareID))  sb.Append("HardwareID: " + HardwareID + " . "); 
            if (!string.IsNullOrWhiteSpace(ExtensionID)) sb.Append("ExtensionID: " + ExtensionID + " . ");
            if (!string.IsNullOrWhiteSpace(PackageFamilyName))  sb.Append("PackageFamilyName: " + PackageFamilyName + " . ");
            if (!string.IsNullOrWhiteSpace(SoftwareComponentClassID))  sb.Append("SoftwareComponentClassID: " + SoftwareComponentClassID + " . ");
            return sb.ToString();
        }
    }
}
