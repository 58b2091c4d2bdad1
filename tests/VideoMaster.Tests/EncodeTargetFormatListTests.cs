using System;
using Xunit;

namespace Dravaro.VideoMaster.Tests
{
    public class EncodeTargetFormatListTests
    {
        [Fact]
        public void GetDefault_GivesFlaggedFormat()
        {
            EncodeTargetFormat flagged = new EncodeTargetFormat() { Name = "B", IsDefault = true };
            // The flagged format is second, so GetDefault has to look past the first one.
            EncodeTargetFormatList formats = new EncodeTargetFormatList() { new EncodeTargetFormat() { Name = "A" }, flagged };

            Assert.Same(flagged, formats.GetDefault());
        }

        [Fact]
        public void GetDefault_ThrowsWhenNoneIsFlagged()
        {
            EncodeTargetFormatList formats = new EncodeTargetFormatList() { new EncodeTargetFormat() { Name = "A" } };

            // When no format is flagged there is no fallback to the first one.
            Assert.Throws<InvalidOperationException>(() => formats.GetDefault());
        }
    }
}
