using ProfiCash.Helpers;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The search that spreads a printed grid's columns over pages (GridColumnDistributionHelper in
    /// 004): each arrangement turns the star weights into pixels at the rate of its own pages.
    /// </summary>
    public class GridColumnDistributionTests
    {
        private static GridColumnWidthDescription Column(int index, float content, GridColumnWidthUnit unit, float measured)
        {
            var column = new GridColumnWidthDescription { MeasuredWidth = measured, OriginalColumnIndex = index, DesiredColumnIndex = index };
            column.ContentWidth.Value = content;
            column.ContentWidth.Unit = unit;
            column.MaxWidth.Value = 1000;
            return column;
        }

        [Fact]
        public void StarWeights_AreConvertedAfreshForEachArrangement_AndTheCallersWeightsStay()
        {
            // Alone on a page the 2* column measured at 150 is 150 pixels; beside the 1* column
            // measured at 100 it counts 200. The first arrangement rated puts both on page 0.
            var columns = new[]
            {
                Column(0, 1, GridColumnWidthUnit.Star, 100),
                Column(1, 2, GridColumnWidthUnit.Star, 150),
                Column(2, 100, GridColumnWidthUnit.Pixel, 100),
            };
            var weight = columns[1].ContentWidth;

            var helper = GridColumnDistributionHelper.GetBestDistribution(columns, new[] { 300f, 300f });
            // Reading the rating lays out the chosen arrangement's widths again.
            _ = helper.DistributionRating;
            helper.Apply(ref columns);

            Assert.Equal(new byte[] { 0, 1, 1 }, new[] { columns[0].DesiredPage, columns[1].DesiredPage, columns[2].DesiredPage });
            Assert.Equal(300f, columns[0].DesiredWidth, 3);
            Assert.Equal(180f, columns[1].DesiredWidth, 3);
            Assert.Equal(120f, columns[2].DesiredWidth, 3);
            Assert.Equal(2f, weight.Value);
            Assert.Equal(GridColumnWidthUnit.Star, weight.Unit);
        }
    }
}
