using System.Globalization;

namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Amount or rate field. The text is read and written in the current culture (German:
    /// "1.234,56" is read, "1234,56" written); text that is no number reads as 0.
    /// </summary>
    public class DecimalMember : TMember<decimal>
    {
        public override void FromString(string value)
        {
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal number);
            Value = number;
        }

        public override string AsString()
        {
            return Value.ToString(CultureInfo.CurrentCulture);
        }
    }
}
