using System;
using Xunit;

namespace Dravaro.VideoMaster.Tests
{
    public class ErrorHelperTests
    {
        [Fact]
        public void GetUserMessage_GivesInnermostMessage()
        {
            // The exception is nested three levels deep, so only the innermost message, C, is
            // expected.
            Exception ex = new Exception("A", new Exception("B", new Exception("C")));

            Assert.Equal("C", ErrorHelper.GetUserMessage(ex));
        }

        [Fact]
        public void GetUserMessage_GivesOuterMessageWithoutInner()
        {
            Assert.Equal("A", ErrorHelper.GetUserMessage(new Exception("A")));
        }

        [Fact]
        public void GetErrorStatusMessage_AddsPrefix()
        {
            Exception ex = new Exception("A", new Exception("B"));

            // The prefix is followed by the innermost message B, not the outer A.
            Assert.Equal("Error Occured: B", ErrorHelper.GetErrorStatusMessage(ex));
        }
    }
}
