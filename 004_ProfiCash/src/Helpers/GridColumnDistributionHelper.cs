/*
 * Chooses how a grid's visible columns are split across printed pages and how wide each becomes.
 * GetBestDistribution filters and orders the columns, steps through splits with
 * GoToNextDistribution, rates each through DistributionRating (which recomputes widths as a side
 * effect), and restores the page numbers of the lowest-rated split. Apply copies page and width
 * onto a column array by OriginalColumnIndex. The reordered array holds the caller's own
 * description objects, so DesiredPage, DesiredWidth and ContentWidth are changed on them directly.
 */
using System;
using System.Linq;

namespace ProfiCash.Helpers
{
    public class GridColumnDistributionHelper
    {
        /// <summary>
        /// Filled on the first read of PaperConsumptionRating and never reset, so later changes to
        /// the split don't update it.
        /// </summary>
        private float? paperConsumptionRating;

        private GridColumnWidthDescription[] ReorderedVisibleColumnWidths { get; set; }
        /// <summary>
        /// The content widths as the caller gave them, in the order of ReorderedVisibleColumnWidths.
        /// Each arrangement starts again from these, so its star weights are converted afresh.
        /// </summary>
        private GridColumnWidthData[] ContentWidths { get; set; }
        /// <summary>
        /// One entry per page; its length is the page count, and every column's DesiredPage must be
        /// below it.
        /// </summary>
        private float[] AvailableWidths { get; set; }
        /// <summary>
        /// Total page width divided by total measured column width. A column whose
        /// desired-to-content ratio equals this is scaled like the whole table.
        /// </summary>
        private float IdealRatio { get; set; }

        /// <summary>
        /// Smaller is better.
        /// </summary>
        public float DistributionRating { get { return CalculateDistributionRating(); } }

        /// <summary>
        /// Smaller is better.
        /// </summary>
        public float PaperConsumptionRating
        {
            get
            {
                if (paperConsumptionRating == null)
                {
                    var maxRatio = 1f;
                    for (int i = 0; i < ReorderedVisibleColumnWidths.Length; i++)
                    {
                        var width = ReorderedVisibleColumnWidths[i];
                        var ratio = width.ContentWidth.Value / width.DesiredWidth;

                        if (ratio > maxRatio)
                            maxRatio = ratio;
                    }

                    // The largest content-to-desired ratio, floored at 1, times the page count:
                    // with 3 pages and a column of content 120 set to 100, this gives 1.2 × 3 =
                    // 3.6.
                    paperConsumptionRating = maxRatio * AvailableWidths.Length;
                }

                return paperConsumptionRating.Value;
            }
        }

        /// <summary>
        /// Switches to the next distribution.
        /// Returns false if no other distribution is possible.
        /// </summary>
        public bool GoToNextDistribution()
        {
            var pagesCount = AvailableWidths.Length - 1;

            var columnsCount = ReorderedVisibleColumnWidths.Length;
            var pagesDistribution = new int[AvailableWidths.Length];
            foreach (var item in ReorderedVisibleColumnWidths)
            {
                pagesDistribution[item.DesiredPage]++;
            }

            int toMovePageIndex = -1;
            // The last page is never a source, so with a single page nothing moves; the search
            // also fails once every page before the last holds at most one column.
            for (int i = pagesCount - 1; i >= 0; i--)
            {
                if (pagesDistribution[i] > 1)
                {
                    toMovePageIndex = i;
                    break;
                }
            }

            if (toMovePageIndex == -1)
                return false;

            // One column moves past this page; each later page but the next gets one column and
            // the next takes the rest. With 5 columns on 3 pages, (2,2,1) becomes (2,1,2), then
            // (1,3,1).
            pagesDistribution[toMovePageIndex]--;

            var freePositions = 0;
            for (int i = toMovePageIndex + 1; i <= pagesCount; i++)
            {
                freePositions += pagesDistribution[i];
            }

            freePositions++;

            for (int i = toMovePageIndex + 2; i <= pagesCount; i++)
            {
                pagesDistribution[i] = 1;
            }

            // The pages after the next one hold one column each, so subtracting their count from
            // the free positions leaves the rest for the next page.
            pagesDistribution[toMovePageIndex + 1] = freePositions - (pagesCount - (toMovePageIndex + 1));

            var pageIndex = 0;
            // Pages are rewritten in array order, so columns stay in display order. Every column
            // is counted, so every column gets its page rewritten. The byte
            // index matches DesiredPage and limits the search to 256 pages.
            for (byte i = 0; i <= pagesCount; i++)
            {
                for (var j = 0; j < pagesDistribution[i]; j++)
                {
                    ReorderedVisibleColumnWidths[pageIndex++].DesiredPage = i;
                }
            }

            return true;
        }

        /// <summary>
        /// Recomputed on every read. As a side effect it rewrites DesiredWidth and sets Star
        /// widths to this arrangement's pixels.
        /// </summary>
        private float CalculateDistributionRating()
        {
            // A split that doesn't fit rates float.MaxValue, so it never beats a fitting split
            // under the strict less-than comparison in GetBestDistribution.
            if (!DistributeColumnsOnPages())
                return float.MaxValue;

            double rating = 0;
            for (int i = 0; i < ReorderedVisibleColumnWidths.Length; i++)
            {
                var width = ReorderedVisibleColumnWidths[i];
                var ratio = width.DesiredWidth / width.ContentWidth.Value;

                // This sums the squared deviations from IdealRatio; with IdealRatio 0.8, a column
                // with content 100 set to 90 adds (0.8 - 0.9)² = 0.01.
                rating += Math.Pow(IdealRatio - ratio, 2);
            }

            return (float)rating;
        }

        private bool DistributeColumnsOnPages()
        {
            for (int i = 0; i < ReorderedVisibleColumnWidths.Length; i++)
                ReorderedVisibleColumnWidths[i].ContentWidth = ContentWidths[i];

            var pageIndex = 0;
            while (pageIndex < AvailableWidths.Length)
            {
                float minimumWidth = 0;
                float maximumWidth = 0;
                float contentWidth = 0;

                // Width available on page where to distribute columns
                float pageWidth = AvailableWidths[pageIndex];

                // The check covers all visible columns, but only Star columns on this page are
                // converted; if none are here, both loops below do nothing.
                if (ReorderedVisibleColumnWidths.Any(x => x.ContentWidth.Unit == GridColumnWidthUnit.Star))
                {
                    float maxMeasuredWidth = 0;
                    float maxContentWidth = float.MaxValue;
                    foreach (var x in ReorderedVisibleColumnWidths.Where(x => x.DesiredPage == pageIndex && x.ContentWidth.Unit == GridColumnWidthUnit.Star))
                    {
                        // The reference column is taken in order, only if its measured width is at
                        // least the current maximum and its weight at most the current minimum;
                        // the first Star column always qualifies.
                        if (maxMeasuredWidth <= x.MeasuredWidth && maxContentWidth >= x.ContentWidth.Value)
                        {
                            maxMeasuredWidth = x.MeasuredWidth;
                            maxContentWidth = x.ContentWidth.Value;
                        }
                    }

                    // This is pixels per Star unit. For weights 1 and 2 with measured widths 50
                    // and 120, the first column stays the reference, the rate is 50, and the
                    // columns become 50 and 100 pixels.
                    var rate = maxMeasuredWidth / maxContentWidth;

                    foreach (var x in ReorderedVisibleColumnWidths.Where(x => x.DesiredPage == pageIndex && x.ContentWidth.Unit == GridColumnWidthUnit.Star))
                    {
                        // The pixels go into a new value, so the caller's weight stays for the
                        // next arrangement.
                        x.ContentWidth = new GridColumnWidthData { Value = rate * x.ContentWidth.Value };
                    }
                }

                // A page fits only if its width lies between the summed minimums and summed
                // maximums, so a page without columns fits only a width of 0.
                foreach (var x in ReorderedVisibleColumnWidths.Where(x => x.DesiredPage == pageIndex))
                {
                    minimumWidth += x.MinWidth.Value;
                    maximumWidth += x.MaxWidth.Value;
                    contentWidth += x.ContentWidth.Value;
                }

                // Distribution is possible on this page
                if (minimumWidth <= pageWidth && maximumWidth >= pageWidth)
                {
                    var wantedWidth = pageWidth - minimumWidth;
                    var fullWidth = contentWidth - minimumWidth;

                    foreach (var x in ReorderedVisibleColumnWidths.Where(x => x.DesiredPage == pageIndex))
                    {
                        // Each column gets its minimum plus a share of the spare page width, in
                        // proportion to how far its content exceeds its minimum. For a page of 250
                        // and two columns with minimum 50 and content 100 and 200, the spare 150
                        // splits 50:150, giving 87.5 and 162.5. A column whose content is below
                        // its minimum gets just the minimum.
                        var currentWidth = ((x.ContentWidth.Value - x.MinWidth.Value) / fullWidth) * wantedWidth;
                        x.DesiredWidth = x.MinWidth.Value + (currentWidth < 0 ? 0 : currentWidth);
                    }
                }

                // Dsitribution is not possible on this page
                else
                {
                    // The first page that doesn't fit ends the pass, and later pages keep widths
                    // from earlier passes.
                    return false;
                }

                pageIndex++;
            }

            return true;
        }

        /// <summary>
        /// Columns are matched by OriginalColumnIndex, not by position. Columns outside the visible
        /// list keep their values, and the array elements are changed in place.
        /// </summary>
        public void Apply(ref GridColumnWidthDescription[] columnWidths)
        {
            for (int i = 0; i < columnWidths.Length; i++)
            {
                var originalColumn = columnWidths[i];
                var desiredColumn = ReorderedVisibleColumnWidths.FirstOrDefault(x => x.OriginalColumnIndex == originalColumn.OriginalColumnIndex);
                if (desiredColumn != null)
                {
                    originalColumn.DesiredPage = desiredColumn.DesiredPage;
                    originalColumn.DesiredWidth = desiredColumn.DesiredWidth;
                }
            }
        }

        public static GridColumnDistributionHelper GetBestDistribution(GridColumnWidthDescription[] columnWidths, float[] availableWidthsOnPages)
        {
            // The sum of page widths is divided by the measured widths of all given columns,
            // hidden ones included.
            GridColumnDistributionHelper doHelper = new GridColumnDistributionHelper
            {
                ReorderedVisibleColumnWidths = GetReorderedVisibleColumns(columnWidths),
                AvailableWidths = availableWidthsOnPages,
                IdealRatio = availableWidthsOnPages.Sum() / columnWidths.Sum(x => x.MeasuredWidth)
            };
            // This keeps the original ContentWidth objects before Star conversion replaces them on
            // the columns.
            doHelper.ContentWidths = doHelper.ReorderedVisibleColumnWidths.Select(x => x.ContentWidth).ToArray();

            // The incoming DesiredPage values are rated only when this first step finds nothing to
            // move, as with a single page; otherwise the first rated split is the one after them.
            doHelper.GoToNextDistribution();

            var distributionRating = doHelper.DistributionRating;
            var bestDistribution = doHelper.ReorderedVisibleColumnWidths.Select(x => x.DesiredPage).ToArray();

            // Find best distribution and replace with the actual one
            bool hasAnotherDistribution;
            while (hasAnotherDistribution = doHelper.GoToNextDistribution())
            {
                var newDistributionRating = doHelper.DistributionRating;
                if (newDistributionRating < distributionRating)
                {
                    distributionRating = newDistributionRating;
                    bestDistribution = doHelper.ReorderedVisibleColumnWidths.Select(x => x.DesiredPage).ToArray();
                }
            }

            // The while loop exits only when GoToNextDistribution returns false, so this branch
            // always runs and restores the best pages.
            if (!hasAnotherDistribution)
            {
                for (int i = 0; i < doHelper.ReorderedVisibleColumnWidths.Length; i++)
                {
                    doHelper.ReorderedVisibleColumnWidths[i].DesiredPage = bestDistribution[i];
                }
            }

            return doHelper;
        }

        /// <summary>
        /// Visible means a positive content width, and sorting by DesiredColumnIndex sets the
        /// column order that GoToNextDistribution fills pages in.
        /// </summary>
        private static GridColumnWidthDescription[] GetReorderedVisibleColumns(GridColumnWidthDescription[] columnWidths)
        {
            // Removing hidden columns
            return columnWidths.Where(x => x.ContentWidth.Value > 0).OrderBy(x => x.DesiredColumnIndex).ToArray();
        }
    }
}
