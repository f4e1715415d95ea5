namespace ProfiCash.Common.Enums
{
    /// <summary>
    /// defines the balance type
    /// </summary>
    public enum SaldoType
    {
        /// <summary>
        /// 0 asks for a list without balances.
        /// </summary>
        WithoutSaldo = 0,
        Buchsaldo = 1,
        Valutensaldo = 2
    }
}
