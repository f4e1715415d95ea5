/*
 * Drives backend dialog 124, which lists jobs and lets the user edit, broadcast, delete, mark,
 * sign and send them; sending runs a small state machine for recipient verification (VOP). Each UI
 * action calls CallBackend with the dialog id and presses a numbered backend button; most of these
 * numbers match the Id of a member property declared here. The backend asks back through
 * CustomCallback for the job mode, the job view, the send type and whether to stay in the HBCI
 * step. Each send registers JobExec_EventReceiver for the end of the transfer, and that handler
 * reads JobTransfer to pick the next pass: fetch VOP reports, send released VOP jobs, send the
 * set-aside non-VOP jobs, then show the print and VOP-name collections. JobTransfer,
 * ListOfNonVopJobs, jobType, prepareSigning and jobHbciStay carry state between these passes, so
 * InitFromModel must run before any command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Models;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered as transient, so each resolution of IJobExecutionViewModel gets its own instance,
    /// with its own send state and its own timer.
    /// </summary>
    [IoCRegistration(typeof(IJobExecutionViewModel), IoCInstantiationType.Transient)]
    public class JobExecutionViewModel : BackendViewModel, IJobExecutionViewModel
    {
        #region Properties

        /// <summary>
        ///     DialogID in backend.
        /// </summary>
        private const int DLG = 124;

        /// <summary>
        /// Button id pressed by the timer in CheckUpdate; none of the member Ids declared here,
        /// which run from 1 to 40, uses it.
        /// </summary>
        private const int DLG_124_TIMER_DUMMY_BTN = 999;

        /// <summary>
        /// True only while ExecuteDashboardAction runs. During that time an open_dlg_134 callback
        /// runs the edit view model's dashboard action instead of showing the edit dialog.
        /// </summary>
        private bool isDashboardAction;

        /// <summary>
        /// Created in InitFromModel and disposed in OnClosed. A repeated InitFromModel disposes the
        /// old timer first, so at most one timer per instance keeps pressing the dummy button.
        /// </summary>
        private Timer updateCheckTimer;

        /// <summary>
        /// Set for job views 1032 and 11029. When it is true, Delete, ExecuteOkCommand and
        /// ExecutePreSendCommand first await mainWindow.CloseAllDockingViews with this view model's
        /// interface type, and they go on only if that returns true.
        /// </summary>
        private bool closeViewsWhileSending;

        /// <summary>
        /// Set in InitFromModel for the four known views without raising PropertyChanged.
        /// </summary>
        public string HeaderIcon { get; private set; }

        private bool jobBearbeitenEnabled;

        /// <summary>
        /// RowClick sets this to true only when exactly one grid row is selected.
        /// </summary>
        public bool JobBearbeitenEnabled
        {
            get => jobBearbeitenEnabled;
            set => Set(ref jobBearbeitenEnabled, value);
        }

        private bool jobSendenEnabled;

        /// <summary>
        /// InitFromModel sets this to true for views 1032 and 11029 and to false for the signing
        /// views 1070 and 1071.
        /// </summary>
        public bool JobSendenEnabled
        {
            get => jobSendenEnabled;
            set => Set(ref jobSendenEnabled, value);
        }

        private bool unterschriftEnabled;

        /// <summary>
        /// Starts true in views 1070 and 1071. In views 1071 and 1032, RowClick recomputes it from
        /// the selected rows.
        /// </summary>
        public bool UnterschriftEnabled
        {
            get => unterschriftEnabled;
            set => Set(ref unterschriftEnabled, value);
        }

        private ICommand jobSendenCommand;

        /// <summary>
        /// Each command is created on first read and cached in its backing field, so every binding
        /// gets the same instance.
        /// </summary>
        public ICommand JobSendenCommand =>
            jobSendenCommand ?? (jobSendenCommand = new DelegateCommand(JobSenden));

        private ICommand unterschriftCommand;

        public ICommand UnterschriftCommand =>
            unterschriftCommand ?? (unterschriftCommand = new DelegateCommand(Unterschrift));

        private ICommand editCommand;

        public ICommand EditCommand =>
            editCommand ?? (editCommand = new DelegateCommand(Edit));

        private ICommand broadcastCommand;

        public ICommand BroadcastCommand =>
            broadcastCommand ?? (broadcastCommand = new DelegateCommand(Broadcast));

        private ICommand deleteCommand;

        public ICommand DeleteCommand =>
            deleteCommand ?? (deleteCommand = new DelegateCommand(Delete));

        private ICommand markNotOkCommand;

        public ICommand MarkNotOkCommand =>
            markNotOkCommand ?? (markNotOkCommand = new DelegateCommand(MarkNotOk));

        private ICommand rowDoubleClickCommand;

        /// <summary>
        /// Uses the same backend button 3 as EditCommand; the grid's event args are passed on to
        /// RowDoubleClick.
        /// </summary>
        public ICommand RowDoubleClickCommand =>
            rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand<RowDoubleClickEventArgs>(RowDoubleClick));

        private ICommand rowClickCommand;

        public ICommand RowClickCommand =>
            rowClickCommand ?? (rowClickCommand = new DelegateCommand(RowClick));

        private ICommand loadedCommand;

        /// <summary>
        /// Attaching the account-category handler waits for the view's Loaded event.
        /// </summary>
        public ICommand LoadedCommand =>
            loadedCommand ?? (loadedCommand = new DelegateCommand<RoutedEventArgs>(Loaded));

        private ICommand checkButtonChangeDateCommand;

        public ICommand CheckButtonChangeDateCommand =>
            checkButtonChangeDateCommand ??
            (checkButtonChangeDateCommand = new DelegateCommand(() => { DoCheckButtonChangeDateCommand(); }));

        /// <summary>
        /// Job view code given to InitFromModel, for example 1032, 1070, 1071 or 11029. The backend
        /// reads it through DLG_124_JOB_VIEW, and RowClick uses it to pick its enabling rules.
        /// </summary>
        private string jobView;

        /// <summary>
        /// Job mode the backend reads through DLG_124_JOB_MODE. SendCommand, ExecutePreSendCommand
        /// and Delete set it just before they press a button; while it is still null, the callback
        /// reports 1032.
        /// </summary>
        private string jobType;

        /// <summary>
        /// In dialog mode the size is capped at 1200 by 900 before the base setter runs; other
        /// modes leave the limits as they are.
        /// </summary>
        public override ViewMode ViewMode
        {
            get => base.ViewMode;
            set
            {
                if (value == ViewMode.Dialog)
                {
                    MaxHeight = 900;
                    MaxWidth = 1200;
                }

                base.ViewMode = value;
            }
        }

        private bool showLoadingPanel;

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value does not change, unlike the
        /// Set-based properties above. ConfirmClose refuses to close while this is true.
        /// </summary>
        public bool ShowLoadingPanel
        {
            get => showLoadingPanel;
            set
            {
                showLoadingPanel = value;
                RaisePropertyChanged(() => ShowLoadingPanel);
            }
        }

        /// <summary>
        /// Id is the backend control number of each member. The numbers pressed through dlg_button
        /// reuse them; for example, Id 1 here is the button that ExecuteOkCommand and
        /// ExecutePreSendCommand press.
        /// </summary>
        public CaptionMember DLG_124_PUSHBUTTON_DFUE_START { get; } = new CaptionMember
        {
            Id = 1,
            Default = Captions.Jex_Start
        };

        public CaptionMember DLG_124_PUSHBUTTON_BEARBEITEN { get; } = new CaptionMember
        {
            Id = 3,
            Default = string.Empty
        };

        public CaptionMember DLG_124_PUSHBUTTON_RUNDRUF { get; } = new CaptionMember
        {
            Id = 4,
            Default = string.Empty
        };

        /// <summary>
        /// Delete compares this caption's current Value with Captions.Jex_Delete to choose the job
        /// mode it reports for deletion.
        /// </summary>
        public CaptionMember DLG_124_PUSHBUTTON_LOE { get; } = new CaptionMember
        {
            Id = 5,
            Default = Captions.Jex_Delete
        };

        public CaptionMember DLG_124_GROUPBOX_144 { get; } = new CaptionMember
        {
            Id = 6,
            Default = string.Empty
        };

        public StringMember DLG_124_TEXT_135 { get; } = new StringMember
        {
            Id = 7
        };

        /// <summary>
        /// Once the view has loaded, every property change of this list presses backend button 8,
        /// its own Id.
        /// </summary>
        public SListMember DLG_124_LISTBUTTON_KONTO_KAT { get; } = new SListMember
        {
            Id = 8
        };

        public CaptionMember DLG_124_PUSHBUTTON_MARK_NOT_OK { get; } = new CaptionMember
        {
            Id = 9,
            Default = string.Empty
        };

        public StringMember DLG_124_TEXT_136 { get; } = new StringMember
        {
            Id = 10
        };

        public CheckbuttonMember DLG_124_RADIOBUTTON_0 { get; } = new CheckbuttonMember {Id = 11};

        public CheckbuttonMember DLG_124_RADIOBUTTON_1 { get; } = new CheckbuttonMember {Id = 12};

        public CheckbuttonMember DLG_124_RADIOBUTTON_2 { get; } = new CheckbuttonMember {Id = 13};

        public CheckbuttonMember DLG_124_RADIOBUTTON_3 { get; } = new CheckbuttonMember {Id = 14};

        public CheckbuttonMember DLG_124_RADIOBUTTON_4 { get; } = new CheckbuttonMember {Id = 15};

        public CheckbuttonMember DLG_124_RADIOBUTTON_5 { get; } = new CheckbuttonMember {Id = 16};

        public CaptionMember DLG_124_PUSHBUTTON_1 { get; } = new CaptionMember
        {
            Id = 17,
            Default = string.Empty
        };

        public CaptionMember DLG_124_PUSHBUTTON_2 { get; } = new CaptionMember
        {
            Id = 18,
            Default = string.Empty
        };

        public CaptionMember DLG_124_PUSHBUTTON_3 { get; } = new CaptionMember
        {
            Id = 19,
            Default = string.Empty
        };

        public CaptionMember DLG_124_PUSHBUTTON_4 { get; } = new CaptionMember
        {
            Id = 20,
            Default = string.Empty
        };

        public CaptionMember DLG_124_PUSHBUTTON_5 { get; } = new CaptionMember
        {
            Id = 21,
            Default = string.Empty
        };

        public CaptionMember DLG_124_PUSHBUTTON_6 { get; } = new CaptionMember
        {
            Id = 22,
            Default = string.Empty
        };

        /// <summary>
        /// This is the only member here with DeferredPropertyChangeEvents turned off.
        /// </summary>
        public CaptionMember DLG_124_TEXT_4 { get; } = new CaptionMember
        {
            Id = 23,
            Default = string.Empty,
            DeferredPropertyChangeEvents = false
        };

        /// <summary>
        /// The job grid. Column A holds the job number, E the transfer method text, checked for the
        /// HBCI and EBICS prefixes, F a type code compared with CU3 and CU4, and H a note searched
        /// for mit Prüfung. Multi-select is on, and SelectedValues is the working set that the send
        /// passes narrow and refill.
        /// </summary>
        public SListTableMember DLG_124_LBOX_1 { get; } = new SListTableMember
        {
            Id = 24,
            MultiSelect = true,
            Headings = Captions.DLG_124_LBOX_1_Headings
        };

        /// <summary>
        /// Hidden in the constructor. Its Id 25 is the button that DoCheckButtonChangeDateCommand
        /// presses.
        /// </summary>
        public CheckbuttonMember DLG_124_CHECKBOX_NICHT_ANZEIGEN { get; } = new CheckbuttonMember
        {
            Id = 25,
            Checked = false
        };

        public StringMember DLG_124_TEXT_11 { get; } = new StringMember
        {
            Id = 26
        };

        public StringMember DLG_124_EDIT_STARTDATUM { get; } = new StringMember
        {
            Id = 27
        };

        public CaptionMember DLG_124_PUSHBUTTON_DATUM_SENDEN { get; } = new CaptionMember
        {
            Id = 28,
            Default = string.Empty
        };

        public StringMember DLG_124_TEXT_147 { get; } = new StringMember
        {
            Id = 29
        };

        public SListMember DLG_124_LISTBUTTON_STARTSTUNDE { get; } = new SListMember
        {
            Id = 30
        };

        public SListMember DLG_124_LISTBUTTON_STARTMINUTE { get; } = new SListMember
        {
            Id = 31
        };

        public CheckbuttonMember DLG_124_CHECKBOX_BEENDEN { get; } = new CheckbuttonMember
        {
            Id = 32
        };

        public CaptionMember DLG_124_PUSHBUTTON_INTERNET { get; } = new CaptionMember
        {
            Id = 33,
            Default = string.Empty
        };

        public StringMember DLG_124_TEXT_17 { get; } = new StringMember
        {
            Id = 34
        };

        public StringMember DLG_124_TEXT_18 { get; } = new StringMember
        {
            Id = 35
        };

        public StringMember DLG_124_TEXT_19 { get; } = new StringMember
        {
            Id = 36
        };

        public StringMember DLG_124_TEXT_33 { get; } = new StringMember
        {
            Id = 37
        };

        public StringMember DLG_124_TEXT_34 { get; } = new StringMember
        {
            Id = 38
        };

        public StringMember DLG_124_TEXT_35 { get; } = new StringMember
        {
            Id = 39
        };

        public StringMember DLG_124_TEXT_36 { get; } = new StringMember
        {
            Id = 40
        };

        #endregion

        #region JobExectution-Handling

        /// <summary>
        ///     Type of job request.
        /// </summary>
        public enum JobAction
        {
            /// <summary>
            /// Set by ExecuteOkCommand from START when at least one selected job is HBCI with VOP.
            /// The end of that transfer shows the VOP responses and reselects the released jobs.
            /// </summary>
            GET_VOP_REPORTS,
            /// <summary>
            /// Sends the VOP jobs the user released. After this transfer, sendNonVopJobs continues
            /// with the jobs that were set aside.
            /// </summary>
            SEND_VOP,
            /// <summary>
            /// Sends the jobs set aside in ListOfNonVopJobs, or the whole selection when no job
            /// needed VOP. The end of this transfer returns to START.
            /// </summary>
            SEND_NON_VOP,
            /// <summary>
            /// Signing an HBCI VOP job that has no report yet. A send-and-sign pass fetches the
            /// report, and the end of the transfer then asks for release.
            /// </summary>
            SIGN_GET_VOP_REPORT,
            /// <summary>
            /// Signing a released HBCI job in view 1070. The end of this transfer shows the
            /// collections and returns to START.
            /// </summary>
            SIGN_EU_HBCI,
            END_OF_TRANSFER,
            /// <summary>
            /// Idle state. The next send starts by splitting the selection into VOP and non-VOP
            /// jobs.
            /// </summary>
            START
        }

        /// <summary>
        ///     Step of job request handling.
        /// </summary>
        private JobAction JobTransfer = JobAction.START;

        /// <summary>
        /// Jobs that filterJobsVopNonVop removed from the selection. prepareNonVopJobList selects
        /// them again after the VOP jobs have been sent.
        /// </summary>
        private List<NonVopJob> ListOfNonVopJobs = new List<NonVopJob>();

        /// <summary>
        /// The backend reads this through DLG_124_JOB_SEND_TYPE. ExecutePreSendCommand sets it to
        /// true only around its own press of button 1, which reports 1 (send and sign) instead of
        /// 0.
        /// </summary>
        private bool prepareSigning;

        /// <summary>
        /// The backend reads this through DLG_124_JOB_HBCI_STAY. ExecuteOkCommand resets it to
        /// false on every call, and sets it to true when a later HBCI pass still follows.
        /// </summary>
        private bool jobHbciStay;

        /// <summary>
        /// Set while RowClick removes rows from the selection. A RowClick call arriving in that
        /// time returns at once in view 1071.
        /// </summary>
        bool changingSelectedValues;

        #endregion

        #region Constructors

        private IPrintCollection printCollection;

        private IVopRespCollection vopRespCollection;

        private IVopNameCollection vopNameCollection;

        private IJobsService jobsService;

        private IConfigurationService configurationService;

        private IUserService userService;

        private IMainWindowViewModel mainWindow;

        /// <summary>
        /// Its Init receives the job grid in InitFromModel; the row queries made through it here
        /// come after that call.
        /// </summary>
        private JobRowValueService jobRowValueService;

        /// <summary>
        /// All collaborators are injected here; apart from hiding one checkbox, the dialog state
        /// waits for InitFromModel.
        /// </summary>
        public JobExecutionViewModel(IPrintCollection printCollection, IVopRespCollection vopRespCollection,
            IVopNameCollection vopNameCollection, IJobsService jobsService, IConfigurationService configurationService,
            IUserService userService, IMainWindowViewModel mainWindow, JobRowValueService jobRowValueService) :
            base(Captions.RibbonButton_JobExecutionCaption)
        {
            this.printCollection = printCollection;
            this.vopRespCollection = vopRespCollection;
            this.vopNameCollection = vopNameCollection;
            this.jobsService = jobsService;
            this.configurationService = configurationService;
            this.userService = userService;
            this.mainWindow = mainWindow;
            this.jobRowValueService = jobRowValueService;
            DLG_124_CHECKBOX_NICHT_ANZEIGEN.Visible = false;
        }

        #endregion

        /// <summary>
        /// Replaces the grid selection with the rows of the jobs in ListOfNonVopJobs that are still
        /// listed. It returns 0 when none of them was found, 2 when any set-aside job is HBCI, and
        /// 1 otherwise. Example: two set-aside EBICS jobs that are both still listed give 1; if one
        /// of them were HBCI, the result would be 2. The HBCI check looks at the whole list, not
        /// only at the rows found.
        /// </summary>
        private int prepareNonVopJobList(bool hasErros)
        {
            DLG_124_LBOX_1.SelectedValues.Clear();
            foreach (var job in ListOfNonVopJobs)
            {
                // Rows are matched by the job number in column A; set-aside jobs that are no
                // longer in the grid are skipped.
                var nonVopj = DLG_124_LBOX_1.Values.FirstOrDefault(x => x.A.Value == job.jobNum);
                if (nonVopj != null)
                {
                    DLG_124_LBOX_1.SelectedValues.Add(nonVopj);
                }
            }

            if (DLG_124_LBOX_1.SelectedValues.Any())
            {
                if (ListOfNonVopJobs.Any(job => job.isHbci))
                {
                    return 2;
                }

                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Continues a mixed send. If set-aside jobs were reselected, a new 1032 pass starts under
        /// SEND_NON_VOP. Otherwise the cycle ends at START with the print and VOP-name collections
        /// shown.
        /// </summary>
        private void sendNonVopJobs(bool hasErrors)
        {
            // Check for blocked HBCI jobs
            int preparedNonVopJobListResult = prepareNonVopJobList(hasErrors);
            // HbciStop runs for results 0 and 1, that is, unless a set-aside HBCI job is about to
            // be sent.
            if ((preparedNonVopJobListResult == 0) ||
                (preparedNonVopJobListResult == 1))
            {
                WindowMessageHandler.HbciStop();
            }

            if (preparedNonVopJobListResult > 0)
            {
                JobTransfer = JobAction.SEND_NON_VOP;
                SendCommand("1032");
            }
            else
            {
                JobTransfer = JobAction.START;
                printCollection.Show();
                vopNameCollection.Show();
            }
        }

        #region Overrides / Eventhandling

        /// <summary>
        /// Must run before any command, and ExecuteDashboardAction calls it as well. It registers
        /// the backend callback, records the job view, sets the title, icon and button states for
        /// the four known views, calls the backend with the view as parameter, restarts the timer
        /// and resets JobTransfer to START. An unknown view code leaves the title and button states
        /// as they were.
        /// </summary>
        public override void InitFromModel(string data = "")
        {
            // The base is called with its default argument; the view code reaches the backend
            // through the param of the CallBackend call below.
            base.InitFromModel();

            RegisterCustomCallback(CustomCallback);
            jobView = data;

            switch (data)
            {
                case "1032":
                case "11029":
                    closeViewsWhileSending = true;
                    DisplayName = Captions.RibbonButton_JobExecutionCaption;
                    HeaderIcon = "32px/execute";
                    JobSendenEnabled = true;
                    UnterschriftEnabled = false;
                    break;
                case "1070":
                    DisplayName = Captions.RibbonButton_SignJob_Hbci;
                    HeaderIcon = "32px/clipboard_blue_tool-pen";
                    JobSendenEnabled = false;
                    UnterschriftEnabled = true;
                    break;
                case "1071":
                    DisplayName = Captions.RibbonButton_SignJob_Ebics;
                    HeaderIcon = "32px/clipboard_blue_tool-pen";
                    JobSendenEnabled = false;
                    UnterschriftEnabled = true;
                    break;
            }

            // The action is empty; this call only hands the job view to the backend as param.
            CallBackend(DLG, (db, win) =>
            {
            }, param: data);
            updateCheckTimer?.Dispose();
            // System.Threading.Timer with due time 0 and period 5000: the first tick comes at
            // once, then one every five seconds on a thread-pool thread.
            updateCheckTimer = new Timer(CheckUpdate, null, 0, 5000);

            JobTransfer = JobAction.START;

            // Hands the grid to the row value service, whose later queries read its rows.
            jobRowValueService.Init(DLG_124_LBOX_1);
        }

        #endregion

        #region Eventhandling

        /// <summary>
        /// Shows the loading panel while button 8 is pressed on a worker thread; ConfirmClose
        /// refuses to close during that time. The panel is hidden again after the awaited task has
        /// finished.
        /// </summary>
        private async void DLG_124_LISTBUTTON_KONTO_KAT_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ShowLoadingPanel = true;
            await Task.Run(async () =>
            {
                CallBackend(DLG, (db, win) =>
                {
                    db.dlg_button(win, 8);
                });
            });
            ShowLoadingPanel = false;
        }

        public async Task LoadData()
        {
        }

        /// <summary>
        /// Nothing is loading, so there is nothing to abort; it returns a completed task.
        /// </summary>
        public Task AbortLoading()
        {
            return Task.CompletedTask;
        }

        #endregion

        /// <summary>
        /// Closing is allowed only while the loading panel is hidden.
        /// </summary>
        public override bool ConfirmClose()
        {
            return !ShowLoadingPanel;
        }
        /// <summary>
        /// Opens the 1032 view, makes the given job the only selected row and presses the edit
        /// button. isDashboardAction is set around this so that an edit-dialog callback runs its
        /// dashboard action. If the job number is not in the grid, nothing is edited and the flag
        /// is cleared again.
        /// </summary>
        public void ExecuteDashboardAction(int jobNr)
        {
            InitFromModel("1032");
            isDashboardAction = true;
            var jb = DLG_124_LBOX_1.Values.FirstOrDefault(x => x.A.Value == jobNr);
            if (jb != null)
            {
                DLG_124_LBOX_1.SelectedValue = jb;
                DLG_124_LBOX_1.SelectedValues.Clear();
                DLG_124_LBOX_1.SelectedValues.Add(jb);
                Edit();
            }
            isDashboardAction = false;
        }

        /// <summary>
        /// Presses button 3, the Id of DLG_124_PUSHBUTTON_BEARBEITEN, for the current selection.
        /// </summary>
        private void Edit()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 3);
            });
        }

        /// <summary>
        /// Presses button 4, the Id of DLG_124_PUSHBUTTON_RUNDRUF.
        /// </summary>
        private void Broadcast()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 4);
            });
        }

        /// <summary>
        /// Presses button 9, the Id of DLG_124_PUSHBUTTON_MARK_NOT_OK.
        /// </summary>
        private void MarkNotOk()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 9);
            });
        }

        private void Loaded(RoutedEventArgs e)
        {
            DLG_124_LISTBUTTON_KONTO_KAT.PropertyChanged += DLG_124_LISTBUTTON_KONTO_KAT_PropertyChanged;
        }

        /// <summary>
        /// Does the same as Edit: it presses button 3 on dialog 124.
        /// </summary>
        private void RowDoubleClick(RowDoubleClickEventArgs e)
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 3);
            });
        }

        /// <summary>
        /// Recomputes the button states from the selection. In view 1071, a single row enables
        /// signing only if it is not EBICS opt-in, and with several rows every EBICS opt-in row is
        /// dropped from the selection. In view 1032, signing is enabled only for exactly one row
        /// that has an amount and is not EBICS opt-in. For example, one HBCI row with an amount
        /// enables it, while two selected rows disable it.
        /// </summary>
        private void RowClick()
        {
            JobBearbeitenEnabled = DLG_124_LBOX_1.SelectedValues.Count == 1;

            if ("1071".Equals(jobView))
            {
                if (changingSelectedValues)
                {
                    return;
                }

                if (JobBearbeitenEnabled)
                {
                    UnterschriftEnabled =
                        !jobRowValueService.IsEbicsOptIn(DLG_124_LBOX_1.SelectedValues.First());
                }
                else
                {
                    // Loops over a copy, because rows are removed from SelectedValues inside the
                    // loop.
                    foreach (var item in DLG_124_LBOX_1.SelectedValues.ToList())
                    {
                        if (jobRowValueService.IsEbicsOptIn(item))
                        {
                            changingSelectedValues = true;
                            DLG_124_LBOX_1.SelectedValues.Remove(item);
                            changingSelectedValues = false;
                        }
                    }
                }
            }

            if ("1032".Equals(jobView))
            {
                bool unterschriftAktivieren = false;
                if (DLG_124_LBOX_1.SelectedValues.Count == 1)
                {
                    var hatBetrag = jobRowValueService.HasBetrag(DLG_124_LBOX_1.SelectedValues.First());
                    var istEbics = jobRowValueService.IsEbicsOptIn(DLG_124_LBOX_1.SelectedValues.First());
                    if (!istEbics && hatBetrag)
                    {
                        unterschriftAktivieren = true;
                    }
                }

                if (unterschriftAktivieren)
                {
                    if (!UnterschriftEnabled)
                    {
                        UnterschriftEnabled = true;
                    }
                }
                else
                {
                    if (UnterschriftEnabled)
                    {
                        UnterschriftEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the selection in three passes once the views are closed where needed. CU3 rows
        /// get one shared question and go through deleteCu3Job. CU4 rows get one shared question
        /// and go through updateRtpAndDeleteJob. The rows still selected after that go to backend
        /// button 5. Cancel in either question stops the whole deletion; No keeps those jobs but
        /// deselects them, so the later passes and the backend skip them.
        /// </summary>
        private async void Delete()
        {
            bool activated = !closeViewsWhileSending;
            if (!activated)
            {
                activated = await mainWindow.CloseAllDockingViews(new[] { typeof(IJobExecutionViewModel) });
            }
            if (activated)
            {
                // ToList takes a snapshot, because the loop below removes rows from
                // SelectedValues.
                var cu3Jobs = DLG_124_LBOX_1.SelectedValues
                                                     .Where(sv => "CU3".Equals(sv.F.Value))
                                                     .ToList();
                if (cu3Jobs.Count > 0)
                {
                    string message = "";
                    if(cu3Jobs.Count > 1)
                    {
                        message = string.Format("Sollen die {0} markierten Jobs mit Zahlungsauforderungen wirklich gelöscht bzw. storniert werden?", cu3Jobs.Count);
                    }
                    else
                    {
                        message = "Soll der markierte Job mit einer Zahlungsanforderung wirklich gelöscht bzw. storniert werden?";
                    }
                    // Rückfrage bei gesenden Jobs
                    var res = mainWindow.ShowMessageBox(
                                message,
                                caption: "Profi cash",
                                buttons: MessageBoxButton.YesNoCancel,
                                icon: MessageBoxImage.Question,
                                defaultResult: MessageBoxResult.Cancel);

                    if (res == MessageBoxResult.Cancel)
                    {
                        return;
                    }

                    // With Yes, a row leaves the grid only if its job was actually deleted. A No
                    // answer or a failed delete keeps the row listed, but the row is deselected
                    // either way.
                    foreach (var sj in cu3Jobs)
                    {
                        if (res == MessageBoxResult.Yes)
                        {
                            var jobNr = sj.A.Value.Value;
                            var removed = deleteCu3Job(jobNr);
                            if (removed)
                            {
                                DLG_124_LBOX_1.Values.Remove(sj);
                            }
                        }
                        DLG_124_LBOX_1.SelectedValues.Remove(sj);
                    }
                }

                var rtpJobs = DLG_124_LBOX_1.SelectedValues
                                                     .Where(sv => "CU4".Equals(sv.F.Value))
                                                     .ToList();
                if (rtpJobs.Count > 0)
                {
                    string message = "";
                    if (rtpJobs.Count > 1)
                    {
                        message = string.Format("Sollen die {0} markierten Jobs zur Beantwortung von Zahlungsanforderungen wirklich gelöscht werden?", rtpJobs.Count);
                    }
                    else
                    {
                        message = "Soll der markierte Job zur Beantwortung einer Zahlungsanforderung wirklich gelöscht werden?";
                    }
                    // Rückfrage bei gesenden Jobs
                    var res = mainWindow.ShowMessageBox(
                                message,
                                caption: "Profi cash",
                                buttons: MessageBoxButton.YesNoCancel,
                                icon: MessageBoxImage.Question,
                                defaultResult: MessageBoxResult.Cancel);

                    if (res == MessageBoxResult.Cancel)
                    {
                        return;
                    }

                    foreach (var sj in rtpJobs)
                    {
                        if (res == MessageBoxResult.Yes)
                        {
                            var jobNr = sj.A.Value.Value;
                            var removed = updateRtpAndDeleteJob(jobNr);
                            if (removed)
                            {
                                DLG_124_LBOX_1.Values.Remove(sj);
                            }
                        }
                        DLG_124_LBOX_1.SelectedValues.Remove(sj);
                    }
                }

                // Every CU3 and CU4 row was deselected above, so only rows of other types reach
                // the backend delete.
                if (DLG_124_LBOX_1.SelectedValues.Count() > 0)
                {
                    // Rückfrage bei erteilten Aufträgen unterscheiden
                    if (DLG_124_PUSHBUTTON_LOE.Value == Captions.Jex_Delete)
                    {
                        // While the delete caption is still Jex_Delete, the mode is 1032.
                        // Otherwise the first selected row decides: an HBCI method gives 1070, and
                        // any other method gives 1071.
                        jobType = "1032";
                    }
                    else
                    {
                        var sv = DLG_124_LBOX_1.SelectedValues[0];
                        if (IsJobHBCI(sv))
                        {
                            jobType = "1070";
                        }
                        else
                        {
                            jobType = "1071";
                        }
                    }

                    // Button 5 is the Id of DLG_124_PUSHBUTTON_LOE.
                    CallBackend(DLG, (db, win) =>
                    {
                        db.dlg_button(win, 5);
                    });
                }
            }
        }

        /// <summary>
        /// Signs the first selected job. A job that is not both HBCI and VOP goes straight to view
        /// 1070 if it is HBCI, or to 1071 otherwise. For an HBCI VOP job, signature number 0 starts
        /// a send-and-sign pass that fetches its report. With 1 or 2 and an existing report file,
        /// the VOP dialog decides: 1 signs through 1070, 2 stops, and any other result ends without
        /// sending. A missing report file starts the same pre-send pass as number 0.
        /// </summary>
        private async void Unterschrift()
        {
            var job = DLG_124_LBOX_1.SelectedValues.FirstOrDefault();
            if (job == null) return;

            bool isHBCI = IsJobHBCI(job);

            var isVopJob = isJobVop(job);

            if (isHBCI && isVopJob)
            {
                var userSignsLeftHb = 0;
                var signNumber = getHbciJobSignatureNumber(job);
                if (signNumber == 0)
                {
                    JobTransfer = JobAction.SIGN_GET_VOP_REPORT;
                    ExecutePreSendCommand();
                }
                if (signNumber > 0)
                {
                    var file = getVopFile(job);
                    if (!string.IsNullOrEmpty(file))
                    {
                        var rc = await showJobVopResp(job, file, true);
                        userSignsLeftHb = rc;
                        if (userSignsLeftHb == 1)
                        {
                            JobTransfer = JobAction.SIGN_EU_HBCI;
                            this.SendCommand("1070");
                        }
                        else if (userSignsLeftHb == 2)
                        {
                            return;
                        }
                    }
                    else
                    {
                        JobTransfer = JobAction.SIGN_GET_VOP_REPORT;
                        ExecutePreSendCommand();
                    }
                }

                prepareSigning = false;
            }
            else
            {
                SendCommand(isHBCI ? "1070" : "1071");
            }
        }

        private async void JobSenden()
        {
            // Shows VOP feedback first: a negative dialog result stops sending, and result 2
            // deselects that job.
            var activated = await showVopDetailsForHbciJobs();
            if (!activated)
            {
                return;
            }

            // With rows left, reviewed EBICS files are copied for VOP before a 1032 send. With an
            // empty selection, only the print collection is shown.
            if (DLG_124_LBOX_1.SelectedValues.Any())
            {
                saveJobFileForEbics();
                SendCommand("1032");
            }
            else
            {
                if (printCollection != null)
                {
                    printCollection.Show();
                }
            }
        }

        #region Command-Handling

        /// <summary>
        /// Records the job mode the backend reads through DLG_124_JOB_MODE, then starts the send
        /// step for the current JobTransfer.
        /// </summary>
        private void SendCommand(string type)
        {
            jobType = type;
            ExecuteOkCommand();
        }

        /// <summary>
        /// Runs when send button 1 returns -1. If the row value service reports zero HBCI
        /// signatures, the job gets error code 3 with a not-legitimised message, and its three VOP
        /// files are removed. A job number of 0 or less skips the job update. A job that the
        /// service cannot find shows an error, but its files are still removed when a file name is
        /// known. In every case the collections are shown and the cycle returns to START.
        /// </summary>
        private void handle_job_no_legitimation()
        {
            // Check for signatures (only for HBCI jobs).
            // If number of signatures is zero, the job is devalued
            var signs = jobRowValueService.NumberOfSignHbci();
            if (signs == 0)
            {
                // Cancel HBCI job (devalue)
                IJobs jb = null;
                int jobNum = jobRowValueService.JobNr();
                if (jobNum > 0)
                {
                    jb = jobsService.GetByPK(jobNum);
                    if (jb == null)
                    {
                        mainWindow.ShowMessageBoxError($"Fehler bei der Verarbeitung des Jobs {jobNum}!");
                    }
                }

                if (jb != null)
                {
                    jb.Errcode = 3;
                    jb.Errmeld = "Job wurde nach Empfängerüberprüfung nicht legitimiert";
                    jobsService.Update(jb);
                }
                // Remove VOP files 
                var fileName = jobRowValueService.JobFileName();
                if (!string.IsNullOrEmpty(fileName))
                {
                    // File.Delete raises no error for a missing file in an existing folder, so any
                    // subset of the three VOP files may be present.
                    File.Delete(fileName + ".VOP.VID");
                    File.Delete(fileName + ".VOP.XML");
                    File.Delete(fileName + ".VOP.TXT");
                }
            }

            printCollection.Show();
            vopNameCollection.Show();
            JobTransfer = JobAction.START;
        }

        /// <summary>
        /// Decides whether this send needs recipient verification. If any selected job is both HBCI
        /// and VOP, every other selected job is deselected and stored in ListOfNonVopJobs, and the
        /// result is true. Otherwise the selection stays as it is, the list stays empty, and the
        /// result is false. Example: selecting HBCI VOP job 7 and EBICS job 9 leaves 7 selected and
        /// stores 9 with isHbci false.
        /// </summary>
        private bool filterJobsVopNonVop()
        {
            var atLeastOneVopJob = false;
            // Cleared on every call, so jobs set aside in an earlier cycle are not picked up
            // again.
            ListOfNonVopJobs.Clear();

            foreach (var selJob in DLG_124_LBOX_1.SelectedValues)
            {
                var data = jobRowValueService.GetJobRowValue(selJob);
                if (data.isHbci && data.isVopJob)
                {
                    atLeastOneVopJob = true;
                    break;
                }
            }

            if (atLeastOneVopJob)
            {
                // Loops over a copy, because non-VOP rows are removed from the selection inside
                // the loop.
                var allJobs = DLG_124_LBOX_1.SelectedValues.ToList();
                foreach (var job in allJobs)
                {
                    var data = jobRowValueService.GetJobRowValue(job);
                    if (!data.isHbci || !data.isVopJob)
                    {
                        DLG_124_LBOX_1.SelectedValues.Remove(job);
                        ListOfNonVopJobs.Add(new NonVopJob {jobNum = data.jobnr, isHbci = data.isHbci});
                    }
                }
            }

            return atLeastOneVopJob;
        }

        /// <summary>
        /// Presses send button 1 for the current step, but only if JobExec_EventReceiver could be
        /// registered for the end of the transfer. From START it splits the selection and moves to
        /// GET_VOP_REPORTS, staying in HBCI, or to SEND_NON_VOP. SEND_VOP stays in HBCI while
        /// non-VOP jobs are waiting. Any other step shows an error and resets to START without
        /// pressing the button. A button result of -1 runs the no-legitimation handling, and -2
        /// resets the cycle to START.
        /// </summary>
        protected async override void ExecuteOkCommand()
        {
            jobHbciStay = false;

            var activated = !closeViewsWhileSending;
            if (!activated && closeViewsWhileSending)
            {
                activated = await mainWindow.CloseAllDockingViews(new[] { typeof(IJobExecutionViewModel) });
            }
            if (activated)
            {
                if (Bootstrapper.RegisterEndOfDataTransferEventHandler(JobExec_EventReceiver))
                {
                    switch (JobTransfer)
                    {
                        case JobAction.START:
                            if (filterJobsVopNonVop())
                            {
                                JobTransfer = JobAction.GET_VOP_REPORTS;
                                jobHbciStay = true;
                            }
                            else
                            {
                                JobTransfer = JobAction.SEND_NON_VOP;
                            }
                            break;
                        case JobAction.SEND_VOP:
                            if (ListOfNonVopJobs.Count() > 0)
                            {
                                jobHbciStay = true;
                            }
                            break;
                        case JobAction.SEND_NON_VOP:
                            jobHbciStay = false;
                            break;
                        case JobAction.SIGN_EU_HBCI:
                            jobHbciStay = false;
                            break;
                        default:
                            mainWindow.ShowMessageBoxError(
                                $"Fehler beim Senden von Jobs.\nUnerwartete JobAction={JobTransfer}");
                            JobTransfer = JobAction.START;
                            return;
                    }

                    var buttonReturn = -1;
                    // The action runs inside the backend call, so the JobTransfer changes for -1
                    // and -2 happen before CallBackend returns.
                    var result = CallBackend(DLG, (db, win) =>
                    {
                        buttonReturn = db.dlg_button(win, 1);
                        if (buttonReturn == -1)
                        {
                            handle_job_no_legitimation();
                        }
                        else if (buttonReturn == -2)
                        {
                            JobTransfer = JobAction.START;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Has the same preconditions as ExecuteOkCommand, but always uses mode 1032 and holds
        /// prepareSigning true while button 1 is pressed, so DLG_124_JOB_SEND_TYPE reports send and
        /// sign during that press. It does not touch JobTransfer; callers set SIGN_GET_VOP_REPORT
        /// before calling it.
        /// </summary>
        protected async void ExecutePreSendCommand()
        {
            var activated = !closeViewsWhileSending;
            if (!activated && closeViewsWhileSending)
            {
                activated = await mainWindow.CloseAllDockingViews(new[] { typeof(IJobExecutionViewModel) });
            }
            if (activated)
            {
                if (Bootstrapper.RegisterEndOfDataTransferEventHandler(JobExec_EventReceiver))
                {
                    jobType = "1032";
                    var buttonReturn = -1;
                    var result = CallBackend(DLG, (db, win) =>
                    {
                        prepareSigning = true;
                        buttonReturn = db.dlg_button(win, 1);
                        prepareSigning = false;
                    });
                }
            }
        }

        /// <summary>
        /// Cancel closes the view without any backend call.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        #endregion

        #region Aktionen

        /// <summary>
        /// Presses button 25, the Id of DLG_124_CHECKBOX_NICHT_ANZEIGEN.
        /// </summary>
        private void DoCheckButtonChangeDateCommand()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 25);
            });
        }
        #endregion

        #region ViewModelLifecycle

        public override void OnClosed()
        {
            // The timer is disposed and cleared before base cleanup, so no new tick starts after
            // closing.
            updateCheckTimer?.Dispose();
            updateCheckTimer = null;
            base.OnClosed();
        }

        #endregion OnClosed

        #region TimerEvents

        /// <summary>
        /// Timer callback on a thread-pool thread: every five seconds it presses dummy button 999
        /// on dialog 124.
        /// </summary>
        private void CheckUpdate(object state)
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, DLG_124_TIMER_DUMMY_BTN);
            });
        }

        #endregion

        #region Event handle VopDialog and callbacks from backend

        /// <summary>
        /// Answers backend requests by name. Value requests return text of the form 0:value. For
        /// example, DLG_124_JOB_MODE gives 0:1032 while jobType is unset, and DLG_124_JOB_SEND_TYPE
        /// gives 0:1 while prepareSigning is true. Dialog requests open the matching view model and
        /// return 0:, and unknown commands also return 0:.
        /// </summary>
        private string CustomCallback(string command, string parameter)
        {
            switch (command)
            {
                case "open_nav":
                case "open_datatransfer_viewmodel":
                    // These two commands are passed on, and whatever the data transfer view model
                    // returns goes back to the backend.
                    return DataTransferViewModel.OpenNavAndDatatransfer(this, command, parameter);
                case "open_dlg_134":
                    // A new edit view model is resolved for each request and initialised with the
                    // backend parameter before it is shown or run.
                    var jobEditViewModel = IoC.Get<IJobEditViewModel>();
                    jobEditViewModel.InitFromModel(parameter);
                    if (isDashboardAction)
                    {
                        jobEditViewModel.ExecuteDashboardAction();
                    }
                    else
                    {
                        mainWindow?.ShowDialog(Captions.JobEdit_TITLE, jobEditViewModel);
                    }
                    break;
                case "open_dlg_128":
                    var ask128Viewmodel = IoC.Get<IAsk128DialogViewModel>();
                    ask128Viewmodel.InitFromModel(parameter);
                    mainWindow?.ShowDialog(Captions.A128_Title1, ask128Viewmodel);
                    // Disposed once ShowDialog has returned.
                    ask128Viewmodel.Dispose();
                    break;
                case "DLG_124_JOB_MODE":
                    // Falls back to 1032 when no job mode has been set yet in this instance.
                    return "0:" + (jobType ?? "1032");
                case "DLG_124_JOB_VIEW":
                    return "0:" + (jobView ?? "1032");
                case "DLG_124_JOB_SEND_TYPE":
                    return prepareSigning
                        ? string.Format("0:{0}", 1) // sendAndSign
                        : string.Format("0:{0}", 0); // send
                case "DLG_124_JOB_HBCI_STAY":
                    return jobHbciStay
                        ? string.Format("0:{0}", 1) // stay
                        : string.Format("0:{0}", 0); // return to start
                case "ZwangsPinAenderung":
                    this.InvokeDelayed(() =>
                    {
                        ViewModels.HbciAdmin.PinVerwaltenViewModel.ZwangsPinAendernDialog(parameter);
                    });
                    break;
            }
            return "0:";
        }

        /// <summary>
        /// Runs at the end of each transfer; a value of 2 counts as an error result. It first
        /// unregisters itself and ignores the event if that fails, so each registration is handled
        /// once. SIGN_GET_VOP_REPORT releases and signs the first positive job number.
        /// GET_VOP_REPORTS marks every answer, reselects the released jobs and sends them, or else
        /// goes on to the non-VOP jobs. SEND_VOP continues with the non-VOP jobs. SEND_NON_VOP and
        /// SIGN_EU_HBCI end at START, and any other state shows an error.
        /// </summary>
        private async void JobExec_EventReceiver(object sender, IntEventArgs e)
        {
            var hasErrors = (e.Value == 2);
            if (!Bootstrapper.UnRegisterEndOfDataTransferEventHandler(JobExec_EventReceiver))
            {
                return;
            }
            var transferOk = true;

            switch (JobTransfer)
            {
                case JobAction.SIGN_GET_VOP_REPORT:
                    var resp = await vopRespCollection.Show();

                    // Stays -1 for an empty response list; a non-positive first entry also ends
                    // the cycle without signing.
                    var jobNr = -1;
                    if (resp.Any())
                    {
                        jobNr = resp[0];
                    }

                    if (jobNr > 0)
                    {
                        var j = jobsService.GetByPK((jobNr < 0) ? jobNr * -1 : jobNr);
                        j.Errcode = 3;
                        j.Errmeld = "Job wurde nach Empfängerüberprüfung freigegeben";
                        jobsService.Update(j);
                        DLG_124_LBOX_1.SelectedValues.Clear();
                        var jb = DLG_124_LBOX_1.Values.FirstOrDefault(x => x.A.Value == jobNr);
                        // The row is looked up by job number in column A and added to the
                        // selection before signing through view 1070.
                        DLG_124_LBOX_1.SelectedValues.Add(jb);
                        JobTransfer = JobAction.SIGN_EU_HBCI;
                        this.SendCommand("1070");
                    }
                    else
                    {
                        printCollection.Show();
                        vopNameCollection.Show();
                        JobTransfer = JobAction.START;
                    }
                    break;
                case JobAction.SIGN_EU_HBCI:
                    printCollection.Show();
                    vopNameCollection.Show();
                    JobTransfer = JobAction.START;
                    break;
                case JobAction.GET_VOP_REPORTS:
                    var vopJobNrs = await vopRespCollection.Show();

                    DLG_124_LBOX_1.SelectedValues.Clear();
                    // The sign carries the decision. For example, 12 releases and reselects job
                    // 12, while -12 records job 12 as not released and leaves it unselected.
                    foreach (var jobNum in vopJobNrs)
                    {
                        var j = jobsService.GetByPK((jobNum < 0) ? jobNum * -1 : jobNum);
                        if (jobNum > 0)
                        {
                            j = jobsService.GetByPK(jobNum);
                            j.Errcode = 3;
                            j.Errmeld = "Job wurde nach Empfängerüberprüfung freigegeben";
                            jobsService.Update(j);
                            var jb = DLG_124_LBOX_1.Values.FirstOrDefault(x => x.A.Value == jobNum);
                            DLG_124_LBOX_1.SelectedValues.Add(jb);
                        }
                        else
                        {
                            j.Errcode = 3;
                            j.Errmeld = "Job wurde nach Empfängerüberprüfung nicht freigegeben";
                            jobsService.Update(j);
                        }
                    }

                    // If no job was released, the set-aside non-VOP jobs go next, and the rejected
                    // VOP jobs are not sent in this cycle.
                    if (DLG_124_LBOX_1.SelectedValues.Any())
                    {
                        JobTransfer = JobAction.SEND_VOP;
                        SendCommand("1032");
                    }
                    else
                    {
                        sendNonVopJobs(hasErrors);
                    }

                    break;
                case JobAction.SEND_VOP:
                    sendNonVopJobs(hasErrors);
                    break;
                case JobAction.SEND_NON_VOP:
                    JobTransfer = JobAction.START;
                    printCollection.Show();
                    vopNameCollection.Show();
                    break;
                default:
                    transferOk = false;
                    break;
            }

            if (transferOk == false)
            {
                mainWindow.ShowMessageBoxError("Fehler in der Jobverarbeitung: END_OF_TRANSFER");
            }
        }

        /// <summary>
        /// True when the method text in column E starts with HBCI; EBICS and any other prefix give
        /// false.
        /// </summary>
        private bool IsJobHBCI(GenericGridRowData job)
        {
            string method = job.E.Value;
            if (method.StartsWith("HBCI"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps the method text to a signature number: texts starting with HBCI 0, HBCI 1 or HBCI 2
        /// give 0, 1 or 2, and any other text gives 0. Example: HBCI 2 gives 2, and EBICS gives 0.
        /// Because only the prefix is checked, a longer text such as HBCI 1x still gives 1.
        /// </summary>
        private int getHbciJobSignatureNumber(GenericGridRowData job)
        {
            int number = 0;
            string method = job.E.Value;
            if (method.StartsWith("HBCI 0"))
            {
                number = 0;
            }
            else if (method.StartsWith("HBCI 1"))
            {
                number = 1;
            }
            else if (method.StartsWith("HBCI 2"))
            {
                number = 2;
            }

            return number;
        }

        /// <summary>
        /// Looks up the job's VoP value, shows the VOP feedback dialog through the application
        /// dispatcher and returns the dialog's result. A failure to create the dialog shows an
        /// error and returns -1. A result of 2 also shows the print collection. Unterschrift signs
        /// on 1 and stops on 2; showVopDetailsForHbciJobs deselects on 2 and aborts on a negative
        /// result.
        /// </summary>
        private async Task<int> showJobVopResp(GenericGridRowData job, string file, bool isSign)
        {
            int jobnr = job.A.Value.Value;
            int vop = jobsService.GetByPK(jobnr).VoP;
            int rc = -1;
            await Application.Current.Dispatcher.Invoke(async () =>
            {
                try
                {
                    var res = await mainWindow.ShowDialog<IVoPFeedbackDialogViewModel>(vm =>
                    {
                        vm.InitFromModel(jobnr, file, vop, isSign);
                    });
                    rc = res.Result;
                }
                catch (DlgCreateException)
                {
                    mainWindow.ShowMessageBoxError("Die Daten zur Empfängerüberprüfung können aufgrund eines Fehlers nicht angezeigt werden.\n\nDer Dialog wird abgebrochen.");
                    rc = -1;
                }

            });
            if (rc == 2)
            {
                printCollection.Show();
            }

            return rc;
        }

        /// <summary>
        /// For each selected row with an EBICS method whose note contains mit Prüfung, this parses
        /// the job file with Pain00100109. It then copies the file into the vop subfolder, named
        /// after its message id with colons turned into underscores. Example: company 3 and job 45
        /// read 00030045.XML from the data folder. A failure only shows a warning, and sending goes
        /// on.
        /// </summary>
        private void saveJobFileForEbics()
        {
            var localDataPath = configurationService.GetValue<string>("DATEN", "INI", ConfigFile.ProfiCash);
            var vopPath = Path.Combine(localDataPath, "vop");
            // CreateDirectory does nothing if the folder already exists, so it can run on every
            // send.
            Directory.CreateDirectory(vopPath);
            var companyNr = userService.GetCurrentUser().Company.Nr;
            List<GenericGridRowData> jobs = DLG_124_LBOX_1.SelectedValues.ToList();
            foreach (var job in jobs)
            {
                var jobNr = job.A.Value.Value;
                var typ = job.E.Value;
                var hinweis = job.H.Value;
                // D4 pads both numbers to four digits before they are joined.
                var fileName = string.Format("{0:D4}{1:D4}.XML", companyNr, jobNr);
                var filePath = Path.Combine(localDataPath, fileName);
                var targetfilePath = string.Empty;
                if ((hinweis != null) && (typ.StartsWith("EBICS")) && (hinweis.Contains("mit Prüfung")))
                {
                    try
                    {
                        var xmldata = IoC.Get<IXmlParser>().Pain00100109(filePath);
                        var messageId = xmldata.GetMessageId().Replace(":", "_");
                        targetfilePath = Path.Combine(vopPath, messageId + ".XML");
                        File.Copy(filePath, targetfilePath, true);
                    }
                    catch (System.Exception err)
                    {
                        mainWindow.ShowMessageBoxError("Eine Datei kann nicht angelegt werden:\n" + targetfilePath
                                                     + "\n\nDadurch können bei der Empfängerüberprüfung die Beträge der Information nicht hinzugefügt werden.\nMit dieser Einschränkung können Sie jedoch trotzdem zunächst weiterarbeiten." + "\n\nDetails:\n" + err.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Runs before sending. It shows VOP feedback for every selected VOP job that has a report
        /// file, skipping HBCI jobs whose signature number is 0. A result of 2 deselects that job,
        /// and a negative result returns false, which cancels the whole send. It loops over a copy,
        /// because rows can be removed along the way.
        /// </summary>
        private async Task<bool> showVopDetailsForHbciJobs(bool isSigning = false)
        {
            List<GenericGridRowData> jobs = DLG_124_LBOX_1.SelectedValues.ToList();
            foreach (var seljob in jobs)
            {
                var isHbciJob = IsJobHBCI(seljob);
                if (isHbciJob)
                {
                    var sign = getHbciJobSignatureNumber(seljob);
                    if (sign == 0)
                    {
                        continue;
                    }
                }
                // Check if this job is a vop-job
                if (isJobVop(seljob))
                {
                    var file = getVopFile(seljob);
                    if (file != null)
                    {
                        var rc = await showJobVopResp(seljob, file, false);
                        if (rc == 2)
                        {
                            DLG_124_LBOX_1.SelectedValues.Remove(seljob);
                        }
                        else if (rc < 0)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Looks up the job by the row's job number; any nonzero VoP value counts as a VOP job, and
        /// a null row counts as not VOP.
        /// </summary>
        private bool isJobVop(GenericGridRowData job)
        {
            if (job == null)
            {
                return false;
            }

            var jobnr = job.A.Value.Value;
            var vop = jobsService.GetByPK(jobnr).VoP;
            if (vop == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the path of the VOP report file for the row's job in the configured data folder
        /// and returns it only if the file exists; otherwise it returns null. Example: company 12
        /// and job 7 give 00120007.VOP.VID.
        /// </summary>
        private string getVopFile(GenericGridRowData job)
        {
            if (job == null)
            {
                return null;
            }

            var jobnr = job.A.Value.Value;
            var localDataPath = configurationService.GetValue<string>("DATEN", "INI", ConfigFile.ProfiCash);
            var companyNr = userService.GetCurrentUser().Company.Nr;
            var vidFileName = string.Format("{0:D4}{1:D4}.VOP.VID", companyNr, jobnr);
            var vidPath = Path.Combine(localDataPath, vidFileName);
            if (!File.Exists(vidPath))
            {
                return null;
            }

            return vidPath;
        }

        /// <summary>
        /// For EBICS jobs (Extern 0), the user chooses to reactivate the linked payment requests
        /// (job number reset, status RECEIVED) or delete them. The job itself is always
        /// deleted afterwards.
        /// </summary>
        private bool deleteCu3Job(int jobNr)
        {
            var job = jobsService.GetByPK(jobNr);
            var rtpService = IoC.Get<IRequestToPayService>();
            if (job.Extern == 0)   // ebics
            {
                var msg = string.Format("Zahlungsanforderungen zu Job {0} wieder aktivieren?", jobNr);
                var result = mainWindow.ShowMessageBox(
                            messageBoxText: msg,
                            caption: "Profi cash",
                            buttons: MessageBoxButton.YesNo,
                            icon: MessageBoxImage.Question,
                            defaultResult: MessageBoxResult.Yes);
                // The question is asked once per job, and its answer applies to every
                // request-to-pay entry linked to this job number.
                var rtpRequests = rtpService.GetAll().Where(x => x.JobNr == jobNr);
                foreach (var rtpRequest in rtpRequests)
                {
                    if(result == MessageBoxResult.Yes)
                    {
                        rtpRequest.JobNr = 0;
                        // A reactivated request loses its job link, goes back to RECEIVED, and
                        // gets the current date and an HH:mm:ss time stamp.
                        rtpRequest.Status = RequestToPayRequestStatus.RECEIVED.ToString();
                        rtpRequest.UpdateDatum = System.DateTime.Now;
                        rtpRequest.UpdateZeit = System.DateTime.Now.ToString("HH:mm:ss");
                        rtpService.Update(rtpRequest);
                    }
                    else
                    {
                        rtpService.Delete(rtpRequest);
                    }
                }
            }

            // The job is deleted whatever its Extern value; Delete uses the result to decide
            // whether the row leaves the grid.
            var res = jobsService.Delete(job);
            return res;
        }

        /// <summary>
        /// Sends the text JOBRSPDEL: followed by the job number, for example JOBRSPDEL:57, to the
        /// request-to-pay request service's UpdateStatus. It then deletes the job and returns the
        /// result of that delete.
        /// </summary>
        private bool updateRtpAndDeleteJob(int jobNr)
        {
            var job = jobsService.GetByPK(jobNr);
            var rtpService = IoC.Get<IRequestToPayRequestService>();
            string msg = "JOBRSPDEL:" + jobNr;
            rtpService.UpdateStatus(msg);
            var res = jobsService.Delete(job);
            return res;
        }

        #endregion
    }
}
