/*
 * Names the currency table's field ids after Constants members; a Cursor getter or setter given
 * one of them reads or writes that field of the record buffer.
 */
namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Field ids of the currency table (74000).
    /// </summary>
    public static class CurrencyFields
    {
        public const int WAE_KZ = Constants.WaeKz;
        public const int WAE_BEZ = Constants.WaeBez;
        public const int WAE_NK = Constants.WaeNk;
        public const int WAE_BET = Constants.WaeBetrag;
        public const int WAE_DAT = Constants.WaeDatum;
    }
}
