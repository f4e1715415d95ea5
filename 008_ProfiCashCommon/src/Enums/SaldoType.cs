namespace ProfiCash.Common.Enums
{
    /// <summary>
    /// defines the balance type
    /// </summary>
    public enum SaldoType
    {
        /// <summary>
        /// There is no member for 0, so an uninitialised value is no defined type.
        /// </summary>
        Buchsaldo = 1,
        Valutensaldo = 2
    }
}
