/*
 * Checks BlobHelper.ValidateKey on keys that each break one part of its rule, and the DataContract
 * form of one enum value.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Torritix.Obviria.FrameworkCore.Utility;
using Torritix.Obviria.WindowsManagement;
using Xunit;

namespace Torritix.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void KeyFollowsTheHelpRule()
        {
            string error;
            // Accepted with eight characters including a space. The six-character key below mixes
            // cases and digits yet is rejected, so length alone can fail a key.
            Assert.True(BlobHelper.ValidateKey("Ab c12 3", out error));
            Assert.False(BlobHelper.ValidateKey("Ab c12", out error));
            Assert.NotEmpty(error);
            // Lower case only, upper case only, and letters without digits each fail, and null
            // returns false rather than throwing.
            Assert.False(BlobHelper.ValidateKey("abc123", out error));
            Assert.False(BlobHelper.ValidateKey("ABC123", out error));
            Assert.False(BlobHelper.ValidateKey("Abcdef", out error));
            Assert.False(BlobHelper.ValidateKey(null, out error));
        }

        [Fact]
        public void AdminPasswordStatusDisabledGoesOutAsDisabled()
        {
            var stream = new MemoryStream();
            // DataContractSerializer writes the enum value as element text, and the check wants
            // that text to be Disabled.
            new DataContractSerializer(typeof(ComputerSystemModel.AdminPasswordStatusValues)).WriteObject(stream, ComputerSystemModel.AdminPasswordStatusValues.Disabled);
            Assert.Contains(">Disabled<", Encoding.UTF8.GetString(stream.ToArray()));
        }
    }
}
