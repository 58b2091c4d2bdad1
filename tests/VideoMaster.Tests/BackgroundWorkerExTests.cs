using System.Threading;
using Xunit;

namespace Dravaro.VideoMaster.Tests
{
    public class BackgroundWorkerExTests
    {
        [Fact]
        public void RunWorkerAsync_HandsArgsToDoWorkAndArgs()
        {
            string args = "input.flv";
            object received = null;
            BackgroundWorkerEx<string> worker = new BackgroundWorkerEx<string>();
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The worker thread sets this value. It is read only after WaitOne returns.
                worker.DoWork += (sender, e) => received = e.Argument;
                worker.RunWorkerCompleted += (sender, e) => done.Set();

                worker.RunWorkerAsync(args);

                // The ten-second limit makes a stalled worker fail the test rather than hang it.
                Assert.True(done.WaitOne(10000));
            }

            Assert.Same(args, received);
            // Args still holds the argument after the run has finished.
            Assert.Same(args, worker.Args);
        }
    }
}
