/*
 * Turns an exception into short text for the user, taken from the innermost exception in its
 * chain, with an optional prefix for a status line.
 */
using System;

namespace Dravaro.VideoMaster
{
    public static class ErrorHelper
    {

        public static string GetUserMessage(Exception ex)
        {
            string error = string.Empty;

            if (ex.InnerException == null)
            {
                error = ex.Message;
            }
            else
            {
                // Keeps the last message seen, so A wrapping B wrapping C yields C's message.
                for (Exception iex = ex.InnerException; iex != null; iex = iex.InnerException)
                {
                    error = iex.Message;
                }

            }


            return error;
        }

        public static string GetErrorStatusMessage(Exception ex)
        {
            return string.Format("Error Occured: {0}", GetUserMessage(ex));
        }


    }
}
