/*
 * Wraps a text whose display part may come before a '$' separator, and keeps the full text for
 * equality and hashing.
 */
using System;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace ProfiCash.Converters
{
    public class ConverterData
    {
        public string DisplayText { get; set; }
        public string OriginalText { get; private set; }

        public ConverterData(string originalText)
        {
            OriginalText = originalText;
            // originalText must be non-null. Only exactly one '$' splits it: "Cash $ 1" displays
            // "Cash", while a text with no '$' or with several displays unchanged.
            var values = originalText.Split(new[] { '$' });
            if (values.Length == 2)
            {
                DisplayText = values[0].Trim();
                return;
            }

            DisplayText = originalText;
        }

        public override string ToString()
        {
            return DisplayText;
        }

        public override int GetHashCode()
        {
            return OriginalText.GetHashCode();
        }

        public override bool Equals(object o)
        {
            return OriginalText.Equals(o);
        }
    }
}
