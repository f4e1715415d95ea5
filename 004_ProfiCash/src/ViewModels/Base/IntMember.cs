using System.Globalization;

namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Whole number field; text the backend sends that is no number reads as 0.
    /// </summary>
    public class IntMember : TMember<int>
    {
        public override void FromString(string value)
        {
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number);
            Value = number;
        }

        public override string AsString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
