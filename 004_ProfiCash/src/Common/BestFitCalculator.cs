/*
 * Fits the visible columns of a DevExpress grid view into the view's horizontal viewport. Each
 * column starts at its measured best-fit width. A column keeps its current width instead when best
 * fit is off or an explicit BestFitWidth is set. The gap between the viewport and the summed
 * widths is shared among the adjustable columns in proportion to their width, with a second
 * shrinking pass when the first leaves them too wide. The widths are then written back, and the
 * last visible column takes whatever difference remains.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ProfiCash.Common
{
    internal class BestFitCalculator
    {
        /// <summary>
        /// A column whose share of a shrink is smaller than this many units keeps its width and
        /// drops out of further passes.
        /// </summary>
        private static readonly double REDUCTION_THRESHOLD = 5;

        public static void BestFitColumns(TableView view)
        {
            if (view == null)
            {
                return;
            }

            var availableWidth = view.HorizontalViewport;
            var columnData = InitializeCalculationHelpers(view);
            var totalWidth = columnData.Sum(x => x.Value.BestFitWidth);

            // Positive means the columns must grow, negative that they must shrink. Example: a
            // 300-wide viewport and columns of 200 and 160 give -60.
            var requiredTotalAdjustment = availableWidth - totalWidth;
            CalculateNewWidths(columnData, requiredTotalAdjustment, totalWidth);

            // Second adjustment iteration may be needed if the first iteration does not 
            //        result in the required adjustment. 
            if (requiredTotalAdjustment < 0)
            {
                // Shares are computed against the total of all columns, fixed ones included, so
                // one pass can fall short. Example: viewport 300, adjustable 300, fixed 100: the
                // first pass cuts 75 to 225, leaving a total of 325; the second cuts about 17 more
                // to 208. Growing needs no second pass because every column that grows is frozen.
                totalWidth = columnData.Sum(x => x.Value.BestFitWidth);
                requiredTotalAdjustment = availableWidth - totalWidth;
                CalculateNewWidths(columnData, requiredTotalAdjustment, totalWidth);
            }

            SetNewWidths(view, availableWidth, columnData);
        }

        private static Dictionary<BaseColumn, BestFitCalculationHelper> InitializeCalculationHelpers(TableView view)
        {
            var retval = new Dictionary<BaseColumn, BestFitCalculationHelper>();

            foreach (var column in view.VisibleColumns)
            {
                if (IsWidthToBeAdjusted(column))
                {
                    var bestFitWidth = view.CalcColumnBestFitWidth(column);
                    retval.Add(column, new BestFitCalculationHelper() { BestFitWidth = bestFitWidth, IsAdjustable = true });
                }
                else
                {
                    retval.Add(column, new BestFitCalculationHelper() { BestFitWidth = column.ActualWidth, IsAdjustable = false });
                }
            }

            return retval;
        }

        private static bool IsWidthToBeAdjusted(BaseColumn column)
        {
            // Only columns that allow best fit and have no explicit BestFitWidth (NaN) are
            // measured; all others keep their ActualWidth.
            return column.AllowBestFit != DevExpress.Utils.DefaultBoolean.False && Double.IsNaN(column.BestFitWidth);
        }

        private static void CalculateNewWidths(Dictionary<BaseColumn, BestFitCalculationHelper> columnData, double requiredTotalAdjustmentWidth, double totalAdjustableWidth)
        {
            foreach (var col in columnData.Values)
            {
                col.CalculateNewWidth(requiredTotalAdjustmentWidth, totalAdjustableWidth);
            }
        }

        private static void SetNewWidths(TableView view, double availableWidth, Dictionary<BaseColumn, BestFitCalculationHelper> calculationHelpers)
        {
            double totalWidth = 0;
            for (var i = 0; i < view.VisibleColumns.Count; i++)
            {
                var column = view.VisibleColumns[i];
                var currentColumnData = calculationHelpers[column];
                totalWidth += currentColumnData.BestFitWidth;
                // Only the last visible column adds availableWidth minus the running total, so
                // rounding leftovers land there; the lookup relies on the dictionary holding every
                // visible column.
                column.Width = new GridColumnWidth(currentColumnData.BestFitWidth + (i < view.VisibleColumns.Count - 1 ? 0 : (availableWidth - totalWidth)));
            }
        }

        private class BestFitCalculationHelper
        {
            public double BestFitWidth { get; set; }

            public bool IsAdjustable { get; set; }

            public void CalculateNewWidth(double requiredTotalAdjustmentWidth, double totalAdjustableWidth)
            {
                if (IsAdjustable)
                {
                    // A growing column is widened once and frozen; a shrinking column stays
                    // adjustable for later passes unless its share is under REDUCTION_THRESHOLD,
                    // which freezes it unchanged.
                    var requiredColumnAdjustment = requiredTotalAdjustmentWidth * BestFitWidth / totalAdjustableWidth;
                    if (requiredColumnAdjustment > 0)
                    {
                        BestFitWidth += requiredColumnAdjustment;
                        IsAdjustable = false;
                    }
                    else if (Math.Abs(requiredColumnAdjustment) < REDUCTION_THRESHOLD)
                    {
                        IsAdjustable = false;
                    }
                    else
                    {
                        BestFitWidth += requiredColumnAdjustment;
                    }

                    BestFitWidth = Math.Round(BestFitWidth);
                }
            }
        }
    }
}
