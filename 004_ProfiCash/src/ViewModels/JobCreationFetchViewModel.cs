/*
 * Backs a dialog whose controls live in the backend dialog numbered by DLG. InitFromModel
 * registers a callback, asks the backend to render that dialog for the code passed in t, and then
 * picks the window title, header icon and folder label from that code. The members exposed to the
 * view carry numeric Ids for their controls. The folder command fills the path member from a
 * folder browser that the main window view model provides. The start command forwards a press of
 * button 1 to the same backend dialog.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IJobCreationFetchViewModel), IoCInstantiationType.Scoped)]
    public class JobCreationFetchViewModel : BackendViewModel, IJobCreationFetchViewModel
    {
        #region members
        /// <summary>
        /// Backend dialog number used by both CallBackend calls in this class: the render call in
        /// InitFromModel and the start button in DoCreateJobs.
        /// </summary>
        private const int DLG = 133;

        /// <summary>
        /// The Id values across these members run from 1 to 11, and each value is used by exactly
        /// one member.
        /// </summary>
        public StringMember DLG_133_TEXT_3 { get; } = new StringMember { Id = 3 };

        /// <summary>
        /// MultiSelect allows more than one row to be selected, and the column headings come from
        /// the resource captions.
        /// </summary>
        public SListTableMember DLG_133_LBOX_KTO { get; } = new SListTableMember
        {
            Id = 4,
            MultiSelect = true,
            Headings = Captions.DLG_133_LBOX_KTO_Headings
        };

        public StringMember DLG_133_TEXT_DATUM { get; } = new StringMember { Id = 5 };

        public DateMember DLG_133_EDIT_DATUM { get; } = new DateMember { Id = 6 };

        public CaptionMember DLG_133_PUSHBUTTON_DATUM_AB { get; } = new CaptionMember
        {
            Id = 7,
            Default = string.Empty
        };

        public StringMember DLG_133_TEXT_18 { get; } = new StringMember { Id = 8 };

        public SListMember DLG_133_LISTBUTTON_TURNUS { get; } = new SListMember { Id = 9 };

        public StringMember DLG_133_EDIT_EKA_PFAD { get; } = new StringMember { Id = 10 };

        public CaptionMember DLG_133_PUSHBUTTON_EKA_PFAD { get; } = new CaptionMember()
        {
            Id = 11,
            Default = string.Empty
        };

        public CaptionMember DLG_133_PUSHBUTTON_START { get; } = new CaptionMember
        {
            Id = 1,
            Default = string.Empty
        };

        /// <summary>
        /// Unlike the other caption members, which default to an empty string, the cancel button
        /// starts with the Quit caption.
        /// </summary>
        public CaptionMember DLG_CANCEL { get; } = new CaptionMember
        {
            Id = 2,
            Default = Captions.Quit
        };

        private string directoryLabel;

        private ICommand openSecurityFolderCommand;

        private ICommand createJobsCommand;

        public string DirectoryLabel
        {
            get => directoryLabel;
            set => Set(ref directoryLabel, value);
        }

        /// <summary>
        /// This is a plain auto-property with no change notification. InitFromModel sets it to
        /// true.
        /// </summary>
        public bool ShowCancelButton { get; set; }
        #endregion

        #region commands
        /// <summary>
        /// The command is created on first read and then reused, so every read returns the same
        /// instance.
        /// </summary>
        public ICommand OpenSecurityFolderCommand => openSecurityFolderCommand
                                                     ?? (openSecurityFolderCommand
                                                         = new DelegateCommand(
                                                             ShowSecurityFolderDialog));

        /// <summary>
        /// The can-execute delegate always returns true.
        /// </summary>
        public ICommand CreateJobsCommand => createJobsCommand
                                             ?? (createJobsCommand
                                                 = new DelegateCommand(DoCreateJobs, () => true));
        #endregion

        /// <summary>
        /// Stays null when t matches none of the switch cases in InitFromModel, because that switch
        /// is the only place that assigns it.
        /// </summary>
        public string HeaderIcon { get; private set; }

        public JobCreationFetchViewModel()
            : base(Captions.RibbonGalleryItem_CreateHbciJob_GetTransactions)
        {
        }

        #region base overrides

        public override void InitFromModel(string t = "")
        {
            // The base call receives no code. Here t is used only for the backend render call and
            // the switch below.
            base.InitFromModel();

            RegisterCustomCallback(CustomCallback);

            // The action passed to the backend is empty, so nothing is read from or written to the
            // dialog at this point. Only t is handed on.
            CallBackend(DLG, (db, win) => { }, t);//for rendering the dialog

            ShowCancelButton = true;
            // Holds the caption by default. Codes 1086 and 1404 overwrite it below with a literal
            // label.
            DirectoryLabel = Captions.JobCreationFetch_DIRECTORY;

            // Each listed code sets a title and the same icon. For example, t = "1086" gives
            // TITLE_2 and the label "Verzeichnis", while t = "" matches no case, so DisplayName is
            // left as it was and HeaderIcon stays null.
            switch (t)
            {
                case "1035":
                    DisplayName = Captions.JobCreationFetch_TITLE_1;
                    HeaderIcon = "32px/clipboard-new_blue";
                    break;
                case "1044":
                    DisplayName = Captions.JobCreationFetch_TITLE_3;
                    HeaderIcon = "32px/clipboard-new_blue";
                    break;
                case "1060":
                    DisplayName = Captions.JobCreationFetch_TITLE_6;
                    HeaderIcon = "32px/clipboard-new_blue";
                    break;
                case "1086":
                    DisplayName = Captions.JobCreationFetch_TITLE_2;
                    HeaderIcon = "32px/clipboard-new_blue";
                    DirectoryLabel = "Verzeichnis";
                    break;
                case "1343":
                    DisplayName = Captions.JobCreationFetch_TITLE_4;
                    HeaderIcon = "32px/clipboard-new_blue";
                    break;
                case "1345":
                    DisplayName = Captions.JobCreationFetch_TITLE_5;
                    HeaderIcon = "32px/clipboard-new_blue";
                    break;
                case "1404":
                    DisplayName = Captions.JobCreationFetch_TITLE_7;
                    HeaderIcon = "32px/clipboard-new_blue";
                    DirectoryLabel = "Verzeichnis";
                    break;
                case "1407":
                    DisplayName = Captions.JobCreationFetch_TITLE_8;
                    HeaderIcon = "32px/clipboard-new_blue";
                    break;
                case "1408":
                    DisplayName = Captions.JobCreationFetch_TITLE_9;
                    HeaderIcon = "32px/clipboard-new_blue";
                    break;
                case "1409":
                    DisplayName = Captions.JobCreationFetch_TITLE_10;
                    HeaderIcon = "32px/clipboard-new_blue";
                    break;                    
            }
        }

        /// <summary>
        /// Returns "0:" whatever s and t are. An extra delayed invocation is queued only when s is
        /// "open".
        /// </summary>
        private string CustomCallback(string s, string t)
        {
            if (s == "open")
            {
                InvokeDelayed(() =>
                {
                });
            }

            return "0:";
        }

        public override ViewMode ViewMode
        {
            get => base.ViewMode;
            set
            {
                // The size limits are applied only when switching to Dialog mode; other modes keep
                // whatever limits were last set.
                if (value == ViewMode.Dialog)
                {
                    MaxHeight = 900;
                    MaxWidth = 1200;
                }

                // The limits are assigned before the base setter runs, so they are already set
                // when the mode change is applied.
                base.ViewMode = value;
            }
        }
        #endregion

        //user clicked quit
        protected override void ExecuteCancelCommand()
        {
            // Closes without any backend call, unlike the start button.
            Close();
        }

        #region toolbar and context menu commands
        private void ShowSecurityFolderDialog()
        {
            // The browser starts at the current path. A null or empty result leaves the path as it
            // was.
            var folder = ShowFolderBrowserDialog(DLG_133_EDIT_EKA_PFAD.Value, Captions.JobCreationFetch_FolderEKA);
            if (!string.IsNullOrEmpty(folder))
            {
                DLG_133_EDIT_EKA_PFAD.Value = folder;
            }
        }



        private string ShowFolderBrowserDialog(string startPath, string description)
        {
            var mainWindowVM = IoC.Get<IMainWindowViewModel>();
            // The view model is resolved on each call. If the lookup yields null, the
            // null-conditional returns null and the caller keeps the old path.
            return mainWindowVM?.ShowFolderBrowserDialog(startPath, description);
        }
        #endregion

        private void DoCreateJobs()
        {
            // Sends a press of button 1, the Id of DLG_133_PUSHBUTTON_START, to backend dialog
            // DLG. No code t is passed on this call.
            CallBackend(DLG, (db, win) => { db.dlg_button(win, 1); });
        }
    }
}
