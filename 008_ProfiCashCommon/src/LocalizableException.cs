using System;

namespace ProfiCash.Common
{
    /// <summary>
    /// An exception whose text for the user is the resource named by ResourceKey; Message holds
    /// the text for the log.
    /// </summary>
    public class LocalizableException : Exception
    {
        public LocalizableException(string message, string resourceKey)
            : base(message)
        {
            ResourceKey = resourceKey;
        }

        public string ResourceKey { get; }
    }
}
