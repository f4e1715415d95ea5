namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Values of PaymentSummaryInformation.VopType as XmlParser sets them from a SEPA payment file.
    /// </summary>
    public static class VopType
    {
        /// <summary>
        /// No SEPA service level in the file: the payee check does not apply.
        /// </summary>
        public const int nein = 0;

        /// <summary>
        /// A SEPA block with exactly one transaction and no opt-out: the payee check is required.
        /// </summary>
        public const int altNeu = 1;
    }
}
