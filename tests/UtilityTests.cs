using Torritix.Obviria.FrameworkCore.Utility;
using Xunit;

namespace Torritix.Tests
{
    public class UtilityTests
    {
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
    }
}
