namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Caption of a label, group box or button. Value is Default until the backend sends a caption,
    /// through "wv" or "tx".
    /// </summary>
    public class CaptionMember : TMember<string>
    {
        public string Default { get; set; }

        public override string Value
        {
            get => v ?? Default;
            set => SetX(ref v, value);
        }

        public override void FromString(string value)
        {
            Value = value;
        }

        public override string AsString()
        {
            return Value ?? string.Empty;
        }

        public override string Callback(DatabaseWrapper.CDataTransfer dt, string command, string parameter)
        {
            if (command == "tx")
            {
                Value = parameter;
                return "0:";
            }
            return base.Callback(dt, command, parameter);
        }
    }
}
