/*
 * Collects recipient-check responses and, on Show, works through them and reports per-job outcomes
 * as integers. Callers reset with Create, add responses with Add, then call Show. The first
 * response in the set picks one of three paths: scheduled order, release orders or normal orders.
 * Responses whose VopId is "OK" are dropped without a dialog, and an approved one has its VopId
 * written to a .VID file in the configured data directory.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IVopRespCollection), IoCInstantiationType.Singleton)]
    public class VopRespCollection : IVopRespCollection
    {
        /// <summary>
        /// Read once at construction, so a later change to the configured value does not affect
        /// files this instance writes.
        /// </summary>
        private readonly string DATENDIR;
        private readonly IMainWindowViewModel mainWindowViewModel;
        private readonly IVopNameCollection vopNameCollection;
        private readonly IPrintCollection printCollection;
        private readonly IJobsService jobsService;
        private readonly IConfigurationService configurationService;

        /// <summary>
        /// Adding a response already in the set has no effect, and GetList returns a copy so the
        /// loops below can remove entries from this set while they iterate.
        /// </summary>
        private HashSet<VopHbciResp> collectedVopResponces = new HashSet<VopHbciResp>();

        public VopRespCollection(IMainWindowViewModel mainWindowViewModel, IVopNameCollection vopNameCollection, IPrintCollection printCollection, IJobsService jobsService, IConfigurationService configurationService)
        {
            this.mainWindowViewModel = mainWindowViewModel;
            this.vopNameCollection = vopNameCollection;
            this.printCollection = printCollection;
            this.jobsService = jobsService;
            this.configurationService = configurationService;
            DATENDIR = configurationService.GetValue<string>("DATEN", "INI", ConfigFile.Default);
        }

        public IEnumerable<VopHbciResp> GetList()
        {
            return collectedVopResponces.ToList();
        }

        public void Create()
        {
            clear();
        }

        public void Add(VopHbciResp vopResp)
        {
            collectedVopResponces.Add(vopResp);
        }

        private bool IsScheduledOrder(VopHbciResp vopResp)
        {
            return vopResp.Art == 544 || vopResp.Art == 570;
        }

        private bool IsReleaseOrder(VopHbciResp vopResp)
        {
            return vopResp != null && (vopResp.Art == 595 || vopResp.Art == 597 || vopResp.Art == 5952);
        }

        public async Task<List<int>> Show()
        {
            var jobList = new List<int>();

            if (collectedVopResponces.Any())
            {
                // Only the first element in the set's enumeration order chooses the path, so a set
                // that mixes kinds is handled entirely by that element's path.
                var first = collectedVopResponces.First();

                if (IsScheduledOrder(first))
                {
                    var result = await ProcessScheduledOrder(first);
                    jobList.Add(result);
                }
                else if (IsReleaseOrder(first))
                {
                    var result = ProcessReleaseOrders();
                    jobList.Add(result);
                }
                else
                {
                    var results = await ProcessNormalOrders();
                    jobList.AddRange(results);
                }
            }

            return jobList;
        }

        private async Task<int> ProcessScheduledOrder(VopHbciResp vopResp)
        {
            // 9 survives only for a response that is not a scheduled order, which Show never
            // passes. Otherwise 0 means it was already OK, 1 means it was approved and its .VID
            // file written, and -1 means canSendJob was false after the dialog.
            var result = 9;

            if (IsScheduledOrder(vopResp))
            {
                if ("OK".Equals(vopResp.VopId))
                {
                    result = 0;
                }
                else
                {
                    await ShowVopResponse(vopResp);

                    if (vopResp.canSendJob)
                    {
                        save_vop_id_file(vopResp.VopId, vopResp.FileId);
                        result = 1;
                    }
                    else
                    {
                        result = -1;
                    }
                }

                collectedVopResponces.Remove(vopResp);
            }

            return result;
        }

        private int ProcessReleaseOrders()
        {
            var result = 9;

            foreach (var vopResp in GetList())
            {
                if ("OK".Equals(vopResp.VopId))
                {
                    collectedVopResponces.Remove(vopResp);
                }
            }

            // Returns 0 when every response was OK and 1 when the first remaining one is a release
            // order. Otherwise it returns 9 and leaves the remaining responses in the set.
            if (!collectedVopResponces.Any())
            {
                result = 0;
            }
            else if (IsReleaseOrder(collectedVopResponces.First()))
            {
                foreach (var vopResp in GetList())
                {
                    // A release order still waiting for a dialog is removed silently. Each other
                    // remaining response shows one error box and stays in the set.
                    if (IsReleaseOrder(vopResp) && vopResp.waitForDialog)
                    {
                        collectedVopResponces.Remove(vopResp);
                    }
                    else
                    {
                        mainWindowViewModel.ShowMessageBoxError("Fehler bei der Verarbeitung der Dateifreigabe", null);
                    }
                }

                result = 1;
            }

            return result;
        }

        private async Task<List<int>> ProcessNormalOrders()
        {
            var jobList = new List<int>();

            // The first pass drops responses that need no dialog: those already OK, opt-outs with
            // Verfahren 1 outside sign mode, and those flagged waitForDialog.
            foreach (var vopResp in GetList())
            {
                if ("OK".Equals(vopResp.VopId))
                {
                    collectedVopResponces.Remove(vopResp);
                }
                else if (vopResp.IsOptOut && vopResp.Verfahren == 1 && !vopResp.IsVopSignMode)
                {
                    collectedVopResponces.Remove(vopResp);
                }
                else if (vopResp.waitForDialog)
                {
                    collectedVopResponces.Remove(vopResp);
                }
            }

            if (collectedVopResponces.Any())
            {
                // Each dialog is awaited in turn before any job is decided, so canSendJob is set
                // on every response before the second loop reads it.
                foreach (var vopResp in GetList())
                {
                    await ShowVopResponse(vopResp);
                }

                foreach (var vopResp in GetList())
                {
                    if (ProcessJob(vopResp))
                    {
                        jobList.Add(vopResp.JobNr);
                    }
                    else
                    {
                        // A declined job is reported with its number negated, e.g. JobNr 17 gives
                        // 17 when approved and -17 when not.
                        jobList.Add(vopResp.JobNr * -1);
                    }
                }

                collectedVopResponces.Clear();
            }

            return jobList;
        }

        private bool ProcessJob(VopHbciResp vopHbciResp)
        {
            if (vopHbciResp.canSendJob)
            {
                save_vop_id_file(vopHbciResp.VopId, vopHbciResp.FileId);
                return true;
            }
            return false;
        }

        private async Task ShowVopResponse(VopHbciResp vopResp)
        {
            // Invoke<Task> runs the async lambda on the UI thread and returns its Task. Awaiting
            // that Task waits until the dialog has closed, not just until Invoke returns.
            await Application.Current.Dispatcher.Invoke<Task>(async () =>
            {
                try
                {
                    var dialog = await mainWindowViewModel.ShowDialog<IVoPFeedbackDialogViewModel>(vm => vm.InitFromModel(vopResp), null);
                    vopResp.canSendJob = dialog.Result == 1;
                }
                catch (DlgCreateException)
                {
                    // If the dialog cannot be created, the error box replaces it and canSendJob
                    // keeps its previous value.
                    mainWindowViewModel.ShowMessageBoxError("Die Daten zur Empfängerüberprüfung können aufgrund eines Fehlers nicht angezeigt werden.\n\nDer Dialog wird abgebrochen.", null);
                }
            });
        }

        private void clear()
        {
            collectedVopResponces.Clear();
        }

        private void save_vop_id_file(string vopid, string fileid)
        {
            var path = Path.Combine(DATENDIR, fileid + ".VID");
            // Any existing file with the same FileId is overwritten, so the latest VopId wins.
            File.WriteAllText(path, vopid);
        }
    }
}
