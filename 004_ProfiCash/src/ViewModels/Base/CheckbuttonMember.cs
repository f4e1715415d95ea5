namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Check box or radio button. Value is its caption ("tx"); the value the backend reads and
    /// writes ("rv", "wv") is the check state, "1" checked and "0" not.
    /// </summary>
    public class CheckbuttonMember : CaptionMember
    {
        private bool isChecked;

        public virtual bool Checked
        {
            get => isChecked;
            set => SetX(ref isChecked, value);
        }

        public override void FromString(string value)
        {
            Checked = IsOn(value);
        }

        public override string AsString()
        {
            return Checked ? "1" : "0";
        }

        public override void Init()
        {
            base.Init();
            Checked = false;
        }
    }
}
