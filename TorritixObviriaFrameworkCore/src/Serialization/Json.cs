using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Torritix.Obviria.FrameworkCore.Serialization
{
    /// <summary>
    /// JSON text of data contracts.
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// Writes the object as JSON with the data contract JSON serializer.
        /// </summary>
        public static string SerializeJSON<T>(T value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
