/*
 * Numeric values do not follow declaration order, and no member has 0, so
 * default(SaldoSortingType) matches no name.
 */
namespace ProfiCash.Common.Enums
{
    /// <summary>
    /// defines the sorting of balances
    /// </summary>
    public enum SaldoSortingType
    {
        BuchdatumZeit = 1,
        BuchdatumBetrag = 5,
        /// <summary>
        /// This value, 3, sits between 5 and 9, so persist and compare by number rather than by
        /// position.
        /// </summary>
        BuchdatumBetragUmsatzMitVorzeichen = 3,
        BuchdatumBetragUmsatzVersion10 = 9,
        BuchdatumBetragUmsatzVersion10MitVorzeichen = 7,
        ValutaZeit = 2,
        ValutaBetrag = 6,
        ValutaBetragUmsatzMitVorzeichen = 4,
        ValutaBetragUmsatzVersion10 = 10,
        ValutaBetragUmsatzVersion10MitVorzeichen = 8
    }
}
