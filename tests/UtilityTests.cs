using System;
using System.IO;
using Torritix.Obviria.FrameworkCore.Utility;
using Xunit;

namespace Torritix.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void BlobOpensWithItsKeyOnlyAndFromOneTrimmedLine()
        {
            string blob = BlobHelper.CreateBlob("Bios Pass 1", "Abc123");
            Assert.DoesNotContain("\n", blob);
            Assert.Equal("Bios Pass 1", BlobHelper.ConvertBlob(blob + Environment.NewLine, "Abc123"));
            Assert.Throws<DataMisMatchException>(() => BlobHelper.ConvertBlob(blob, "Abc124"));
        }

        [Fact]
        public void KeyFollowsTheHelpRule()
        {
            string error;
            Assert.True(BlobHelper.ValidateKey("Ab c12 3", out error));
            Assert.False(BlobHelper.ValidateKey("Ab c12", out error));
            Assert.NotEmpty(error);
            Assert.False(BlobHelper.ValidateKey("abc123", out error));
            Assert.False(BlobHelper.ValidateKey("ABC123", out error));
            Assert.False(BlobHelper.ValidateKey("Abcdef", out error));
            Assert.False(BlobHelper.ValidateKey(null, out error));
        }

        [Fact]
        public void OutputLogPathNeedsLogExtensionAndExistingFolder()
        {
            string folder = Path.GetTempPath().TrimEnd('/');
            string validated;
            Assert.Equal(FilePathUtility.PathValidationResult.Success, FilePathUtility.ValidateFilePath(folder + "/run.log", out validated, false, ".log", true, true));
            Assert.Equal(folder + "/run.log", validated);
            Assert.Equal(FilePathUtility.PathValidationResult.InvalidExtension, FilePathUtility.ValidateFilePath(folder + "/run.txt", out validated, false, ".log", true, true));
            Assert.Equal(FilePathUtility.PathValidationResult.DirectoryNotFound, FilePathUtility.ValidateFilePath(folder + "/" + Guid.NewGuid() + "/run.log", out validated, false, ".log", true, true));
            Assert.Equal(FilePathUtility.PathValidationResult.NULL, FilePathUtility.ValidateFilePath(null, out validated, false, ".log", true, true));
        }
    }
}
