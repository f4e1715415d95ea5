using System.IO;
using System.Linq;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.Services
{
    /// <summary>
    /// Reads the rows of the job list of the job execution dialog: column A is the job number,
    /// column E the transfer method ("HBCI 0".."HBCI 2" with the number of signatures given, or
    /// "EBICS …"), column H the note. Init hands over the list; the methods without a row read its
    /// first selected row.
    /// </summary>
    [IoCRegistration(typeof(JobRowValueService), IoCInstantiationType.PerRequest)]
    public class JobRowValueService
    {
        private readonly IJobsService jobsService;
        private readonly IConfigurationService configurationService;
        private readonly IUserService userService;

        private SListTableMember jobList;

        public JobRowValueService(IJobsService jobsService, IConfigurationService configurationService, IUserService userService)
        {
            this.jobsService = jobsService;
            this.configurationService = configurationService;
            this.userService = userService;
        }

        public void Init(SListTableMember jobList)
        {
            this.jobList = jobList;
        }

        /// <summary>
        /// The job number, whether it goes by HBCI and whether the payee of its orders is verified
        /// (the job's VoP flag is not 0).
        /// </summary>
        public (int jobnr, bool isHbci, bool isVopJob) GetJobRowValue(GenericGridRowData row)
        {
            int jobnr = row.A.Value.Value;
            var job = jobsService.GetByPK(jobnr);
            return (jobnr, IsHbci(row), job != null && job.VoP != 0);
        }

        /// <summary>
        /// An EBICS job whose note asks for the payee verification ("mit Prüfung").
        /// </summary>
        public bool IsEbicsOptIn(GenericGridRowData row)
        {
            string method = row.E.Value;
            string note = row.H.Value;
            return method != null && method.StartsWith("EBICS") && note != null && note.Contains("mit Prüfung");
        }

        /// <summary>
        /// Whether the job carries an amount (its debit or credit sum is not 0).
        /// </summary>
        public bool HasBetrag(GenericGridRowData row)
        {
            var job = jobsService.GetByPK(row.A.Value.Value);
            return job != null && (job.SumLast != 0 || job.SumUeb != 0);
        }

        /// <summary>
        /// The number of signatures the selected HBCI job has ("HBCI 0".."HBCI 2"); 0 for any
        /// other job or when none is selected.
        /// </summary>
        public int NumberOfSignHbci()
        {
            string method = SelectedRow()?.E.Value;
            if (method == null)
            {
                return 0;
            }
            if (method.StartsWith("HBCI 1"))
            {
                return 1;
            }
            if (method.StartsWith("HBCI 2"))
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// The number of the selected job, 0 when none is selected.
        /// </summary>
        public int JobNr()
        {
            var row = SelectedRow();
            return row == null ? 0 : row.A.Value.Value;
        }

        /// <summary>
        /// The path of the selected job's files without extension, in the data folder: company
        /// and job number with four digits each, e.g. "00070042"; null when none is selected.
        /// </summary>
        public string JobFileName()
        {
            int jobnr = JobNr();
            if (jobnr <= 0)
            {
                return null;
            }
            var localDataPath = configurationService.GetValue<string>("DATEN", "INI", ConfigFile.ProfiCash);
            var companyNr = userService.GetCurrentUser().Company.Nr;
            return Path.Combine(localDataPath, string.Format("{0:D4}{1:D4}", companyNr, jobnr));
        }

        private static bool IsHbci(GenericGridRowData row)
        {
            string method = row.E.Value;
            return method != null && method.StartsWith("HBCI");
        }

        private GenericGridRowData SelectedRow()
        {
            return jobList?.SelectedValues.FirstOrDefault();
        }
    }
}
