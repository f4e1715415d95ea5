namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Text field; Value stays null until the backend or the view sets it.
    /// </summary>
    public class StringMember : TMember<string>
    {
        public override void FromString(string value)
        {
            Value = value;
        }

        public override string AsString()
        {
            return Value ?? string.Empty;
        }
    }
}
