/*
 * Pairs a DuePaymentPeriod value with a settable text label.
 */
using System;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IDuePaymentPeriodItem
    {
        DuePaymentPeriod Period { get; set; }
        String Label { get; set; }
    }
}
