using System;

namespace ProfiCash.Common
{
    /// <summary>
    /// Writes the Logbuch (audit log) lines through the logger "Logbuch".
    /// </summary>
    public static class LogbuchHelper
    {
        private static readonly Logger Log = Logger.Get("Logbuch");

        public static void WriteMessage(string message)
        {
            Log.Info(message);
        }

        /// <summary>
        /// Runs func and writes message, then message2 when given, only if func succeeded: it
        /// returned true, or, for another result type, a value other than null.
        /// </summary>
        public static T InvokeFuncAndWriteMsgIfOk<T>(Func<T> func, string message, string message2 = null)
        {
            T result = func();
            bool ok = result is bool success ? success : result != null;
            if (ok)
            {
                WriteMessage(message);
                if (message2 != null)
                {
                    WriteMessage(message2);
                }
            }

            return result;
        }
    }
}
