/*
 * Builds an error text from the given message, a newline, and then the message of the exception's
 * immediate inner exception if it has one, otherwise the exception's own message.
 */
using System;

namespace TorneVel.ExportRollHistory.Common
{
    internal static class ExceptionUtil
    {

        public static string getMessage(string message, Exception ex)
        {
            var ret = message + Environment.NewLine;

            if (ex.InnerException != null)
            {
                ret += ex.InnerException.Message;
            }
            else
            {
                ret += ex.Message;
            }

            debug(ex);

            return ret;
        }

        private static void debug(Exception ex) { }
    }
}
