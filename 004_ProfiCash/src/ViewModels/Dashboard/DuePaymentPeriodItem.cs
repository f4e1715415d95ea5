/*
 * Plain data holder that pairs a display label with a due-payment period value.
 */
using ProfiCash.Interfaces.ViewModels.Dashboard;

namespace ProfiCash.ViewModels.Dashboard
{
    public class DuePaymentPeriodItem : IDuePaymentPeriodItem
    {
        /// <inheritdoc />
        public string Label { get; set; }

        /// <inheritdoc />
        public DuePaymentPeriod Period { get; set; }
    }
}
