/*
 * Appends timestamped entries to the log file named by Constants.LogFile, adding the exception's
 * message and stack trace when one is given, and retries the write when it fails.
 */
using System;
using System.IO;
using System.Threading;

namespace ProfiCash.Common.Updater
{
	public static class LogHelper
	{
	    public static void Log(string message, Exception ex = null)
	    {
	        message = DateTime.Now + " " + message;

	        if (ex != null)
	        {
	            message += Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
	        }

	        message += Environment.NewLine;

	        // Makes up to ten attempts, 10 ms apart, and stops after the first success; if every
	        // attempt throws, the entry is dropped without notice.
	        for (int i = 0; i < 10; i++)
	        {
	            try
	            {
	                File.AppendAllText(Constants.LogFile, message);
	            }
	            catch
	            {
	                Thread.Sleep(10);
	                continue;
	            }
	            break;
	        }
	    }
	}
}
