/*
 * Produces the text shown in a group row of the transaction volume overview grid. The
 * multi-binding supplies the group row handle and a grid-related object. The base class walks the
 * grid's child rows under that handle to collect item view models, and the converter parameter
 * picks what to report: a balance sum, a euro-only balance sum, a row count or the currency. The
 * two subclasses differ only in how they reach the GridControl, one from on-screen group value
 * data and one from print row content.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace ProfiCash.Converters
{
    public abstract class TransactionVolumeOverviewGroupBaseValueConverter : IMultiValueConverter
    {
        protected abstract GridControl GetGridControl(object[] values);

        /// <summary>
        /// The walk is depth-first: nested group rows are descended into and data rows are added in
        /// grid order, so the list collects the leaf items of the group.
        /// </summary>
        protected void GetViewModels(GridControl gridControl, int rowHandle, List<ITransactionVolumeItemViewModel> viewModels, bool firstOnly = false)
        {
            var count = gridControl.GetChildRowCount(rowHandle);

            for (var i = 0; i < count; i++)
            {
                var childRowHandle = gridControl.GetChildRowHandle(rowHandle, i);

                if (gridControl.IsGroupRowHandle(childRowHandle))
                {
                    GetViewModels(gridControl, childRowHandle, viewModels);
                }
                else
                {
                    viewModels.Add((ITransactionVolumeItemViewModel)gridControl.GetRow(childRowHandle));
                }

                // With firstOnly, the loop stops once the list holds one item, which is enough to
                // read the group's currency.
                if (firstOnly && viewModels.Count == 1)
                {
                    break;
                }
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values == DependencyProperty.UnsetValue)
            {
                return null;
            }

            // The first int among the bound values is taken as the parent group row handle.
            int? parentRowHandle = values.FirstOrDefault(x => x is int) as int?;
            var gridControl = GetGridControl(values);

            if (!parentRowHandle.HasValue || gridControl == null)
            {
                return null;
            }

            var viewModels = new List<ITransactionVolumeItemViewModel>();
            switch ((string)parameter)
            {
                case "Balance":
                    GetViewModels(gridControl, parentRowHandle.Value, viewModels);
                    var sumBalance = viewModels.Sum(x => x.BetragVZ);
                    return sumBalance?.ToString(FormatStrings.ChangedAmountDisplayFormat);
                case "BalanceEuro":
                    GetViewModels(gridControl, parentRowHandle.Value, viewModels);
                    // Only items with currency code EUR are summed, so a group mixing EUR and
                    // another currency shows just the EUR total.
                    var sumBalanceEuro = viewModels.Where(x => x.WKZ == "EUR").Sum(x => x.BetragVZ);
                    return sumBalanceEuro?.ToString(FormatStrings.ChangedAmountDisplayFormat);
                case "Count":
                    GetViewModels(gridControl, parentRowHandle.Value, viewModels);
                    // N0 formats the count with group separators and no decimals under the current
                    // culture; for example, 1234 becomes 1,234 in English.
                    return viewModels.Count.ToString("N0");
                case "Currency":
                    GetViewModels(gridControl, parentRowHandle.Value, viewModels, true);

                    var transactionsItemViewModel = viewModels[0];

                    return transactionsItemViewModel?.WKZ;
                default:
                    return null;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class TransactionVolumeOverviewGroupValueConverter : TransactionVolumeOverviewGroupBaseValueConverter
    {
        protected override GridControl GetGridControl(object[] values)
        {
            var dataRow = (GridGroupValueData)values.FirstOrDefault(x => x is GridGroupValueData);

            return dataRow?.View?.Parent as GridControl;
        }
    }

    public class TransactionVolumeOverviewPrintGroupValueConverter : TransactionVolumeOverviewGroupBaseValueConverter
    {
        protected override GridControl GetGridControl(object[] values)
        {
            var rowContent = (RowContent)values.FirstOrDefault(x => x is RowContent);

            // In print output, the row content wraps the group row data, and the parent of that
            // data's view is the grid.
            var data = (GroupRowData)rowContent?.Content;

            return data?.View?.Parent as GridControl;
        }
    }
}
