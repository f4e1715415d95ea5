using System;

namespace ProfiCash.Services.Database
{
    /// <summary>
    /// A native database call failed; HResult holds the native result.
    /// </summary>
    public class DbAccessException : Exception
    {
        public DbAccessException(string message, int errorCode) : base(message)
        {
            this.HResult = errorCode;
        }
    }
}
