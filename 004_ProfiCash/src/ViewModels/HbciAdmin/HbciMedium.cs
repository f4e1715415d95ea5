/*
 * Tracks which of three security media is chosen, using three check flags that a view can bind to.
 * Setting a flag to true copies its medium into Medium, while setting it to false leaves Medium as
 * it was, so Medium always holds the last medium whose flag was set true. MediumText turns the
 * current Medium into display text by passing it to EnumHelper.GetDescription.
 */
using ProfiCash.Common.Enums;
using System.ComponentModel;

namespace ProfiCash.ViewModels.HbciAdmin
{
    public class HbciMedium
    {
        /// <summary>
        /// Each member carries a Description text, which is what MediumText hands to
        /// EnumHelper.GetDescription.
        /// </summary>
        public enum MEDIUM
        {
            [Description("Chipkarte")]
            Chipkarte,
            [Description("Sicherheitsdatei")]
            Sicherheitsdatei,
            [Description("PIN/TAN")]
            PinTan
        };
        /// <summary>
        /// Has no backing flag of its own; it changes only here or through a Checked setter being
        /// set to true.
        /// </summary>
        public MEDIUM Medium { get; set; }
        public string MediumText
        {
            get
            {
                return EnumHelper.GetDescription(Medium);
            }
        }

        public string ChipkarteLabel
        {
            get => "Chipkarte";
        }

        public string SicherheitsdateiLabel
        {
            get => "Sicherheitsdatei";
        }

        public string PinTanLabel
        {
            get => "PIN/TAN";
        }

        private bool chipkarteChecked;
        public bool ChipkarteChecked
        {
            get => chipkarteChecked;
            // The three flags are stored independently and none resets the others, so two can be
            // true at once; Medium follows whichever was set true last.
            set
            {
                chipkarteChecked = value;
                if (value)
                {
                    Medium = MEDIUM.Chipkarte;
                }
            }
        }

        private bool sicherheitsdateiChecked;
        public bool SicherheitsdateiChecked
        {
            get => sicherheitsdateiChecked;
            set
            {
                sicherheitsdateiChecked = value;
                if (value)
                {
                    Medium = MEDIUM.Sicherheitsdatei;
                }
            }
        }

        private bool pintanChecked;
        public bool PinTanChecked
        {
            get => pintanChecked;
            set
            {
                pintanChecked = value;
                if (value)
                {
                    Medium = MEDIUM.PinTan;
                }
            }
        }

        /// <summary>
        /// Because false never writes Medium, Medium keeps the enum default of 0, which is
        /// Chipkarte, after construction.
        /// </summary>
        public HbciMedium()
        {
            ChipkarteChecked = false;
            SicherheitsdateiChecked = false;
            PinTanChecked = false;
        }
    }

}
