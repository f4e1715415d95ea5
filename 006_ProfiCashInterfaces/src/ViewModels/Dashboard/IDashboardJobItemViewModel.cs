/*
 * Dashboard row over an IDashboardJob. JobNr, SumUeb, SumLast and Faellig are nullable, so missing
 * values are null rather than zero. WkzAsCaption and Job have no setter, and Job exposes the IJobs
 * entry.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.ViewModels.Base;
using System;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IDashboardJobItemViewModel : IBaseItemViewModel<IDashboardJob>
    {
        #region Properties
        int? JobNr { get; set; }
        string Alias { get; set; }
        decimal? SumUeb { get; set; }
        decimal? SumLast { get; set; }
        string IBAN { get; set; }
        DateTime? Faellig { get; set; }
        string WKZ { get; set; }
        string WkzAsCaption { get; }

        #endregion

        #region Getter
        IJobs Job { get; }
        #endregion

    }
}
