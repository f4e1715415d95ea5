namespace ProfiCash.Common
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// True when the two texts differ (ordinal comparison; null equals only null).
        /// </summary>
        public static bool AreNotEqual(this string first, string second)
        {
            return !string.Equals(first, second);
        }
    }
}
