using System;
using Xunit;

namespace Dravaro.VideoMaster.Tests
{
    public class FFmpegHelperTests
    {
        [Fact]
        public void GetDuration_ReadsInputHeader()
        {
            // 00:01:30.50 is 1 min 30.5 s. The two decimal digits are hundredths, giving 500 ms.
            TimeSpan? duration = FFmpegHelper.GetDuration("  Duration: 00:01:30.50, start: 0.000000, bitrate: 512 kb/s");

            Assert.Equal(new TimeSpan(0, 0, 1, 30, 500), duration);
        }

        [Fact]
        public void GetTime_ReadsClockForm()
        {
            // 00:00:12.34 in clock form is 12.34 s, which is 12340 ms.
            TimeSpan? time = FFmpegHelper.GetTime("frame=  250 fps= 25 q=5.0 size=  1024kB time=00:00:12.34 bitrate= 680.0kbits/s");

            Assert.Equal(TimeSpan.FromMilliseconds(12340), time);
        }

        [Fact]
        public void GetTime_ReadsPlainSeconds()
        {
            // Plain seconds, with or without a fraction, give the same result as the clock form.
            Assert.Equal(TimeSpan.FromMilliseconds(12340), FFmpegHelper.GetTime("frame=  250 fps= 25 q=5.0 size=  1024kB time=12.34 bitrate= 680.0kbits/s"));
            Assert.Equal(TimeSpan.FromSeconds(12), FFmpegHelper.GetTime("frame=  250 fps= 25 q=5.0 size=  1024kB time=12 bitrate= 680.0kbits/s"));
        }

        [Fact]
        public void UnknownValue_GivesNull()
        {
            // N/A gives null, not zero or an exception.
            Assert.Null(FFmpegHelper.GetDuration("  Duration: N/A, start: 0.000000, bitrate: N/A"));
            Assert.Null(FFmpegHelper.GetTime("frame=    0 fps=0.0 q=0.0 size=       0kB time=N/A bitrate=N/A"));
        }

        [Fact]
        public void HasFinished_OnlyOnClosingTotals()
        {
            // Only the closing stream totals line counts as finished, never a progress line.
            Assert.True(FFmpegHelper.HasFinished("video:1024kB audio:256kB subtitle:0kB other streams:0kB global headers:0kB muxing overhead: 0.5%"));
            Assert.False(FFmpegHelper.HasFinished("frame=  250 fps= 25 q=5.0 size=  1024kB time=00:00:12.34 bitrate= 680.0kbits/s"));
        }
    }
}
