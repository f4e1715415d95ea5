/*
 * Gathers the inline entries of a DevExpress group summary that carry a non-null summary value
 * into a new ObservableCollection. The result serves as an items source, and each call builds a
 * fresh collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;
using DevExpress.Xpf.Grid;

namespace ProfiCash.Converters
{
    public class MultilineGroupSummaryToItemsSourceConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = new ObservableCollection<object>();
            // values must hold at least one element, because an empty array throws on this index.
            GridGroupSummaryColumnData gridGroupSummaryColumnData = values[0] as GridGroupSummaryColumnData;
            // A null or unset values[0] yields an empty collection.
            if (gridGroupSummaryColumnData == null)
            {
                return result;
            }
            // The entry's Data object is added as it is. Entries whose Data is not a
            // GridSummaryDisplayData, or whose Value is null, are left out.
            foreach (var inlineInfo in gridGroupSummaryColumnData?.SummaryTextInfo.InlineSource)
            {
                var displayData = inlineInfo.Data as GridSummaryDisplayData;
                if (displayData != null && displayData.Value != null)
                {
                    result.Add(inlineInfo.Data);
                }
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
