using System;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.Dashboard;

namespace ProfiCash.Models.Dashboard
{
    /// <summary>
    /// Dashboard row for a due job; the IBAN is not part of the job and is set by the caller.
    /// </summary>
    public class DashboardJob : Model, IDashboardJob
    {
        public int JobNr { get; set; }
        public string Alias { get; set; }
        public decimal SumUeb { get; set; }
        public decimal SumLast { get; set; }
        public string IBAN { get; set; }
        public DateTime Faellig { get; set; }
        public string WKZ { get; set; }

        public IJobs Job { get; private set; }

        public void InitFromJob(IJobs job)
        {
            Job = job;
            JobNr = job.JobNr;
            Alias = job.Alias;
            SumUeb = job.SumUeb;
            SumLast = job.SumLast;
            Faellig = job.Faellig;
            WKZ = job.WKZ;
        }
    }
}
