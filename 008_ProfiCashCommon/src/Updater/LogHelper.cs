/*
 * Appends a line with a local timestamp to the file at Constants.LogFile, adding the exception
 * message and stack trace when an exception is given.
 */
using System;
using System.IO;

namespace ProfiCash.Common.Updater
{
    public static class LogHelper
    {
        public static void Log(string message, Exception ex = null)
        {
            message = DateTime.Now.ToString() + " " + message;
            if (ex != null)
            {
                message += Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
            }
            message += Environment.NewLine;
            // Any failure to append leads to a 10 ms wait and a retry, for up to ten attempts. If
            // every attempt fails, the message is dropped without raising an error.
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    File.AppendAllText(Constants.LogFile, message);
                }
                catch
                {
                    System.Threading.Thread.Sleep(10);
                    continue;
                }
                break;
            }
        }
    }
}
