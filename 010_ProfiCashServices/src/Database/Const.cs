/*
 * Re-exports table idents and field ids from Constants under the names the database callers use.
 * Each one is a compile-time const, so readers must be rebuilt when Constants changes.
 */
namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Table idents and field ids of the customer (10000), customer account (11000) and position (14000) tables.
    /// </summary>
    public static class Const
    {
        public const int K_TBL_CUSTOMER = Constants.KndIdent;
        public const int K_TBL_CUSTOMER_ACCOUNT = Constants.KtoIdent;
        /// <summary>
        /// The position table and its fields below take their ids from the Mnd members of
        /// Constants.
        /// </summary>
        public const int TBL_ECB_POSITION = Constants.MndIdent;
        public const int FLD_CUSTOMER_ALIAS = Constants.KndAlias;
        /// <summary>
        /// The account field named here as the customer index is the KtoAlias member of Constants,
        /// not a separate index field.
        /// </summary>
        public const int FLD_CUSTOMER_ACCOUNT_CUSTOMER_IDX = Constants.KtoAlias;
        public const int FLD_CUSTOMER_ACCOUNT_BLZ = Constants.KtoBlz;
        public const int FLD_CUSTOMER_ACCOUNT_KTONR = Constants.KtoKtonr;
        public const int FLD_CUSTOMER_ACCOUNT_NR = Constants.KtoNr;
        public const int FLD_CUSTOMER_ACCOUNT_IBAN = Constants.KtoIban;
        public const int FLD_POSITION_ALIAS = Constants.MndAlias;
        public const int FLD_POSITION_BLZ = Constants.MndBlz;
        public const int FLD_POSITION_KTONR = Constants.MndKtonr;
        public const int FLD_POSITION_IBAN = Constants.MndIban;
        public const int FLD_POSITION_REFERENZ = Constants.MndReferenz;
        public const int FLD_POSITION_DATUM = Constants.MndDatum;
    }
}
