/*
 * Drives dialog 135 of the native backend: every user action in the view is forwarded through
 * CallBackend as a button or focus event that carries a control id. The ids match the Id values of
 * the member properties. InitFromModel has to run first. It registers the custom callback, opens
 * the backend dialog with the mode string t, subscribes to the list button and picks a title and
 * icon for two known mode strings. The commands are created on first access and cached. The
 * file-or-directory caption is derived again each time the list button raises a property change.
 */
using Caliburn.Micro;
using DatabaseNative;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Windows.Input;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered so that the IoC container resolves it through IJobCreationExternalFileViewModel,
    /// with the InstancePerDependency instantiation type.
    /// </summary>
    [IoCRegistration(typeof(IJobCreationExternalFileViewModel), IoCInstantiationType.InstancePerDependency)]
    public class JobCreationExternalFileViewModel : BackendViewModel, IJobCreationExternalFileViewModel
    {       
        #region Private members

        /// <summary>
        /// Dialog number passed as the first argument to every CallBackend call in this class; the
        /// member properties carry the same number in their DLG_135_ prefix.
        /// </summary>
        private const int DLG = 135;
        private string textSelectFileOrDirectory;
        /// <summary>
        /// Each command field starts as null and is filled on first access by its property getter,
        /// so later gets return the same instance.
        /// </summary>
        private ICommand openSecurityFolderCommand;
        private ICommand createJobsCommand;
        private ICommand showSumCommand;
        private ICommand checkButtonGroupCommand;

        #endregion

        #region Public properties

        /// <summary>
        /// The setter raises change notification, so the view follows the updates made in
        /// InitFromModel and in the list button handler.
        /// </summary>
        public string TextSelectFileOrDirectory
        {
            get
            {
                return textSelectFileOrDirectory;
            }
            set
            {
                textSelectFileOrDirectory = value;
                RaisePropertyChanged(() => TextSelectFileOrDirectory);
            }
        }

        public bool ShowCancelButton { get; set; }

        /// <summary>
        /// Sends control id 7, the Id of DLG_135_PUSHBUTTON_DATEINAME, to the backend; this view
        /// model opens no dialog itself here.
        /// </summary>
        public ICommand OpenSecurityFolderCommand
        {
            get
            {
                    if(openSecurityFolderCommand == null)
                        openSecurityFolderCommand = new DelegateCommand(ShowFileDialog);
                    return openSecurityFolderCommand;
            }       
        }

        /// <summary>
        /// The can-execute delegate always returns true, so this view model never disables the
        /// command; running it sends id 1, the Id of DLG_135_PUSHBUTTON_START.
        /// </summary>
        public ICommand CreateJobsCommand
        {
            get
            {
                    if(createJobsCommand == null)
                        createJobsCommand = new DelegateCommand(DoCreateJobs, () => { return true; });
                    return createJobsCommand;
            }       
        }

         /// <summary>
         /// Always executable; sends id 9, the Id of DLG_135_PUSHBUTTON_SUMMEN.
         /// </summary>
         public ICommand ShowSumCommand
        {
            get
            {
                    if(showSumCommand == null)
                        showSumCommand = new DelegateCommand(DoShowSum, () => { return true; });
                    return showSumCommand;
            }       
        }

        /// <summary>
        /// Sends id 10, the Id of DLG_135_CHECKBOX_AUSF_DATUM, so a change of the check box reaches
        /// the backend as a button press on that control.
        /// </summary>
        public ICommand CheckButtonGroupCommand
        {
            get
            {
                    if(checkButtonGroupCommand == null)
                        checkButtonGroupCommand = new DelegateCommand(() => { DoCheckButtonGroupCommand(); }
                        );
                    return checkButtonGroupCommand;
            }
        }

        /// <summary>
        /// A new command is built on each get. It casts the event's NewValue to bool and reports
        /// focus gained or lost for control id 6, which is the Id of DLG_135_LISTBUTTON_AUFTR_ART.
        /// </summary>
        public ICommand FocusEventCommand
        {
            get
            {
                return new DelegateCommand<System.Windows.DependencyPropertyChangedEventArgs>((e) =>
                {
                    OnFocusEvent((Boolean)e.NewValue, 6);
                }
                );
            }
        }        
        
        /// <summary>
        /// Set only for the two mode strings recognised in InitFromModel; for any other mode it
        /// keeps its default of null.
        /// </summary>
        public string HeaderIcon { get; private set; }
        
       
        // --- Members ---

        public CaptionMember DLG_135_PUSHBUTTON_START { get; private set; } = new CaptionMember()
        {
            Id = 1,
            Default = String.Empty
        };
        /// <summary>
        /// Member Ids are the backend's control ids and do not follow declaration order:
        /// DLG_CANCEL, declared last, has Id 2, and the start button has Id 1.
        /// </summary>
        public StringMember DLG_135_TEXT_3 { get; private
        set; } = new StringMember()
        {
            Id = 3,
        };
        /// <summary>
        /// MultiSelect lets several rows be selected at once; the headings come from the DLG_133
        /// caption resource.
        /// </summary>
        public SListTableMember DLG_135_LBOX_KTO { get; private
        set; } = new SListTableMember()
        {
            Id = 4,
            MultiSelect = true,
            Headings = Captions.DLG_133_LBOX_KTO_Headings
        };
        public StringMember DLG_135_TEXT_28 { get; private
        set; } = new StringMember()
        {
            Id = 5,
        };
        public SListMember DLG_135_LISTBUTTON_AUFTR_ART { get; private
        set; } = new SListMember()
        {
            Id = 6,
        };
        public CaptionMember DLG_135_PUSHBUTTON_DATEINAME { get; private
        set; } = new CaptionMember()
        {
            Id = 7,
            Default = String.Empty
        };
        public StringMember DLG_135_EDIT_DATEINAME { get; private
        set; } = new StringMember()
        {
            Id = 8,
        };
        public CaptionMember DLG_135_PUSHBUTTON_SUMMEN { get; private
        set; } = new CaptionMember()
        {
            Id = 9,
            Default = String.Empty
        };
        public CheckbuttonMember DLG_135_CHECKBOX_AUSF_DATUM { get; private
        set; } = new CheckbuttonMember()
        {
            Id = 10,
        };
        public DateMember DLG_135_EDIT_AUSF_DATUM { get; private
        set; } = new DateMember()
        {
            Id = 11,
        };
        public CaptionMember DLG_135_PUSHBUTTON_DATUM { get; private
        set; } = new CaptionMember()
        {
            Id = 12,
            Default = String.Empty
        };
        /// <summary>
        /// Declared last but carries Id 2; its default caption is Captions.Quit.
        /// </summary>
        public CaptionMember DLG_CANCEL { get; private
        set; } = new CaptionMember()
        {
            Id = 2,
            Default = Captions.Quit
        };

        #endregion

        #region Constructors

        /// <summary>
        /// The caption passed to the base stays the title unless InitFromModel replaces DisplayName
        /// for a known mode string.
        /// </summary>
        public JobCreationExternalFileViewModel() : base(Captions.RibbonGalleryItem_CreateHbciJob_GetTransactions)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The backend dialog is opened with t before the list button handler is subscribed, so any
        /// property change raised before that subscription does not reach the handler. Example: t =
        /// "1341" gives TITLE_2, the icon and a visible cancel button. t = "" matches no case, so
        /// the constructor's title stays, HeaderIcon stays null and ShowCancelButton stays false.
        /// </summary>
        public override void InitFromModel(string t = "")
        {
            base.InitFromModel();
            RegisterCustomCallback(CustomCallback);
            CallBackend(DLG, (db, win) =>
            {

            }, t);
            DLG_135_LISTBUTTON_AUFTR_ART.PropertyChanged += DLG_135_LISTBUTTON_AUFTR_ART_PropertyChanged;
            // Starts on the directory caption; the list button handler may switch it to the file
            // caption later.
            TextSelectFileOrDirectory = Captions.JobCreationExternalFile_DIRECTORY;
            switch (t)
            {
                case "1048":
                    DisplayName = Captions.JobCreationExternalFile__TITLE_1;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowCancelButton = true;
                    break;
                case "1341":
                    DisplayName = Captions.JobCreationExternalFile__TITLE_2;
                    HeaderIcon = "32px/clipboard-new_blue";
                    ShowCancelButton = true;
                    break;
            }
        }

        /// <summary>
        /// Returns "0:" to the backend for every message string s.
        /// </summary>
        private string CustomCallback(string s, string t)
        {
            if (s == "open")
            {
                InvokeDelayed(() =>
                {
                }
                );
            }
            return "0:";
        }

        public override ViewMode ViewMode
        {
            get { return base.ViewMode; }
            set
            {
                // Size limits apply only in dialog mode; other modes keep whatever limits
                // they already have.
                if (value == ViewMode.Dialog)
                {
                    MaxHeight = 900;
                    MaxWidth = 1200;
                }

                base.ViewMode = value;
            }
        }
        /// <summary>
        /// Closes the view without sending any control id to the backend.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        private void ShowFileDialog()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 7);
            });
        }

        /// <summary>
        /// Resolves the main window view model through IoC and passes the current
        /// DLG_135_EDIT_DATEINAME value as the third argument; returns null when no main window
        /// view model is resolved.
        /// </summary>
        private string ShowOpenFileDialog(string description)
        {
            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            if (mainWindowViewModel != null)
            {
                return mainWindowViewModel.ShowOpenFileDialog(
                            description,
                            string.Empty,
                            DLG_135_EDIT_DATEINAME.Value);
            }
            return null;
        }
        private void DoCreateJobs()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 1);
            });
        }
        private void DoShowSum()
        {            
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 9);
            });
        }
        /// <summary>
        /// Only a SelectedItem change is sent to the backend, as id 6, the list button's own Id.
        /// The caption update below runs for any property name. A DLG_135_PUSHBUTTON_DATEINAME
        /// value starting with "_V" selects the directory caption, any other non-null value selects
        /// the file caption, and null leaves the caption as it is. Example: "_Vx" gives the
        /// directory caption and "abc" gives the file caption.
        /// </summary>
        private void DLG_135_LISTBUTTON_AUFTR_ART_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                CallBackend(DLG, (db, win) =>
                {
                    int err = db.dlg_button(win, 6);
                });
            }

            if (DLG_135_PUSHBUTTON_DATEINAME.Value != null)
            {
                if (DLG_135_PUSHBUTTON_DATEINAME.Value.StartsWith("_V"))
                {
                    TextSelectFileOrDirectory = Captions.JobCreationExternalFile_DIRECTORY;
                }
                else
                {
                    TextSelectFileOrDirectory = Captions.JobCreationExternalFile_FILE;
                }
            }
        }

        private void DoCheckButtonGroupCommand()
        {
            CallBackend(DLG, (db, win) =>
            {
                db.dlg_button(win, 10);
            });
        }
        /// <summary>
        /// isFocusOn chooses between dlg_focus_on and dlg_focus_off for the same control id.
        /// </summary>
        private void OnFocusEvent(Boolean isFocusOn, int id)
        {
            CallBackend(DLG, (db, win) =>
            {
                int x = isFocusOn ? db.dlg_focus_on(win, id) : db.dlg_focus_off(win, id);
            }
            );
        }
        #endregion
    }
}
