using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dravaro.VideoMaster
{
    public static class FFmpegHelper
    {
        
        /// <summary>
        /// Captures the value after "Duration:" up to a space or comma, e.g. "Duration:
        /// 00:01:30.50, start" gives 00:01:30.50.
        /// </summary>
        private const string DurationPattern = @"\bDuration:\s*(?<t>[^ ,]*)";
        /// <summary>
        /// Captures the value after "time=" up to a space, which may be clock form or plain
        /// seconds.
        /// </summary>
        private const string TimePattern = @"\btime=\s*(?<t>[^ ]*)\b";

        /// <summary>
        /// Gets duration from stream title info.
        /// </summary>
        /// <param name="line">The line to parse.</param>
        /// <returns></returns>
        public static TimeSpan? GetDuration(string line)
        {
            return GetTimeSpan(DurationPattern, line);
        }

        /// <summary>
        /// Gets time from output stream info.
        /// </summary>
        /// <param name="line">The line to parse.</param>
        /// <returns></returns>
        public static TimeSpan? GetTime(string line)
        {
            return GetTimeSpan(TimePattern, line);
        }

        private static TimeSpan? GetTimeSpan(string pattern, string line)
        {
            TimeSpan? result = null;
            var m = Regex.Match(line, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            if (m.Success)
            {
                var t = m.Groups["t"].Value;
                // Clock values go to TimeSpan.Parse. Plain seconds such as "12.34" or "12" are
                // read as seconds with their fraction, whatever the culture. An unknown value
                // such as "N/A" gives null.
                if (t.Contains(":"))
                {
                    result = TimeSpan.Parse(t);
                }
                else if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                {
                    result = TimeSpan.FromSeconds(seconds);
                }
            }

            return result;
        }
        /// <summary>
        /// Determines whether the current process has finished.
        /// </summary>
        /// <param name="line">The line of text received from the ffmpeg process.</param>
        /// <returns>
        ///   <c>true</c> if the specified line has finished; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasFinished(string line)
        {
            // A line is taken as the end of the encoder run when it holds both the "video:" and
            // "audio:" totals, matched case-sensitively.
            if (line.IndexOf("video:", StringComparison.Ordinal) > -1 && line.IndexOf("audio:", StringComparison.Ordinal) > -1)
            {
                return true;
            }
            return false;
        }

    }
}
