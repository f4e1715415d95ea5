/*
 * Holds names recorded for one IBAN, compared by IBAN only.
 */
namespace ProfiCash.Interfaces.Services
{
    public class VopName
    {
        public string IBAN { get; set; }
        public string OrderName { get; set; }
        public string ActualName { get; set; }
        public string DatabaseName { get; set; }
        public string Alias { get; set; }

        public override bool Equals(object obj)
        {
            var name = obj as VopName;

            // Only IBAN counts, so two entries with the same IBAN but different names are equal,
            // and two null IBANs are also equal.
            return name != null && IBAN == name.IBAN;
        }

        public override int GetHashCode()
        {
            // Matches Equals: a null IBAN hashes to 0, so such entries collapse to one in a
            // HashSet.
            return IBAN?.GetHashCode() ?? 0;
        }
    }
}
