// Stand-in for DevExpress data and utility types (DevExpress.Data, DevExpress.XtraGrid,
// DevExpress.Utils, DevExpress.Utils.Localization), written from the project's callers. WPF does
// not run here.
using System;

namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending,
    }

    public enum CustomSummaryProcess
    {
        Start,
        Calculate,
        Finalize,
    }

    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryEventArgs(object item, CustomSummaryProcess summaryProcess, object row, object fieldValue, bool isTotalSummary)
        {
            Item = item;
            SummaryProcess = summaryProcess;
            Row = row;
            FieldValue = fieldValue;
            IsTotalSummary = isTotalSummary;
        }

        public object Item { get; }

        public CustomSummaryProcess SummaryProcess { get; }

        public object Row { get; }

        public object FieldValue { get; }

        public bool IsTotalSummary { get; }

        public bool IsGroupSummary => !IsTotalSummary;

        public object TotalValue { get; set; }
    }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode
    {
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        Default,
        False,
    }
}

namespace DevExpress.Utils.Localization
{
    /// <summary>Turns the string ids of a library part into text; Active is the localizer in use.</summary>
    public abstract class XtraLocalizer<T> where T : struct
    {
        public static XtraLocalizer<T> Active { get; set; }

        public virtual string GetLocalizedString(T id)
        {
            return id.ToString();
        }
    }
}
