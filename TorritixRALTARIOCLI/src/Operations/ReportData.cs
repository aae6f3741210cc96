/*
 * Builds an XML report of applicable updates. GenerateReport copies chosen fields of each update
 * package into an UpdateData entry. SaveToFile then serializes the whole ReportData, including its
 * version attributes, to a fixed file name inside the given folder.
 */
using Torritix.Obviria.Update;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Torritix.RALTARIO.CLI.Operations
{

	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    [XmlRoot("updates")]
    public class ReportData
    {
        /// <summary>
        /// Filled from the running CLI assembly's version each time an instance is created.
        /// </summary>
        [XmlAttribute("version")]
        public string Version = Program.GetCLIAssemblyVersion();
        [XmlAttribute("schemaVersion")]
        public string schemaVersion = "1.2";
		[XmlElement("update")]
        public System.Collections.Generic.List<UpdateData> Updates = new System.Collections.Generic.List<UpdateData>();
        /// <summary>
        /// A private const is not serialized by XmlSerializer, so the file name never appears in
        /// the report itself.
        /// </summary>
        private const string FILENAME = "RALTARIOApplicableUpdates.xml";
        
        public void SaveToFile(string path)
        {
			// The folder and file name are joined with a backslash, and File.Create overwrites an
			// existing report of the same name.
			string filepath = path + "\\" + FILENAME;
			XmlSerializer serializer = new XmlSerializer(this.GetType());
			using (System.IO.FileStream outFil = System.IO.File.Create(filepath))
			{
				serializer.Serialize(outFil, this);
				outFil.Flush();
				outFil.Close();
			}
        }

		public void GenerateReport(System.Collections.Generic.List<TorritixUpdatePackageInfo> availableUpdates, string path)
        {
			// Entries are appended to Updates and never cleared, so calling GenerateReport twice
			// on one instance writes the first batch again.
			availableUpdates.ForEach(update => 
            {
				// Criticality and FileSize are stored as their ToString text, since every
				// UpdateData field is a string.
				Updates.Add(new UpdateData() { 
                    Category = update.Category.Name, 
                    Date = update.ReleaseDate, 
                    File = update.File, 
                    Name = update.Name, 
                    ReleaseID = update.ReleaseId, 
                    Type = update.ComponentType.Name, 
                    Urgency = update.Criticality.ToString(), 
                    Version = update.VendorVersion, 
                    Bytes = update.FileSize.ToString()
                });
            });            
            SaveToFile(path);
		}
	}


	public class UpdateData
	{
		[XmlElement("release")]
		public string ReleaseID;

		[XmlElement("name")]
		public string Name;

		[XmlElement("version")]
		public string Version;

		[XmlElement("date")]
		public string Date;

		[XmlElement("urgency")]
		public string Urgency;

		[XmlElement("type")]
		public string Type;

		[XmlElement("category")]
		public string Category;

		[XmlElement("file")]
		public string File;

		[XmlElement("bytes")]
		public string Bytes;
	}
}
