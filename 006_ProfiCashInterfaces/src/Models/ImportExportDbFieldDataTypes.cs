namespace ProfiCash.Interfaces.Models
{
    /// <summary>
    /// Data types a field can carry during import or export.
    /// </summary>
    public enum ImportExportDbFieldDataTypes
    {
        text, number, numberformatted, boolean, date, radio, currency,
        /// <summary>
        /// Native field types "n" (number without sign) and "c" (letters and digits).
        /// </summary>
        UnsignedNumber, LetterNumber
    }
}
