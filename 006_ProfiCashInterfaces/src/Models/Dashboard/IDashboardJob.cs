/*
 * Declares a cloneable dashboard row for a job. InitFromJob fills it from an IJobs instance, and
 * the get-only Job property returns that instance.
 */
using ProfiCash.Interfaces.Models.Base;
using System;

namespace ProfiCash.Interfaces.Models.Dashboard
{
    public interface IDashboardJob : IModel, ICloneable
    {
        int JobNr { get; set; }
        string Alias { get; set; }
        decimal SumUeb { get; set; }
        decimal SumLast { get; set; }
        string IBAN { get; set; }
        DateTime Faellig { get; set; }
        string WKZ { get; set; }

        IJobs Job { get; }
        void InitFromJob(IJobs job);
    }
}
