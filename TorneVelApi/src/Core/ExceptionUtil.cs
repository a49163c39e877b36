/*
 * Builds an error text from the caller's message, a newline, then the direct inner exception's
 * message if one exists, otherwise the exception's own message.
 */
using System;

namespace TorneVel.Api.Core
{
  static class ExceptionUtil
  {
    public static string getMessage(string message, Exception ex)
    {
      string exceptionMsg = message + Environment.NewLine;
      if (ex.InnerException != null)
      {
        exceptionMsg += ex.InnerException.Message;
      }
      else
      {
        exceptionMsg += ex.Message;
      }
      debug(ex);
      return exceptionMsg;
    }
    private static void debug(Exception ex)
    {
    }
  }
}
