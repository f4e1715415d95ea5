using System.Globalization;

namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Whole number field whose text carries group separators ("1.000" in German); it is read
    /// with or without them and written with them.
    /// </summary>
    public class FormattedIntMember : IntMember
    {
        public override void FromString(string value)
        {
            int.TryParse(value, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out int number);
            Value = number;
        }

        public override string AsString()
        {
            return Value.ToString("N0", CultureInfo.CurrentCulture);
        }
    }
}
