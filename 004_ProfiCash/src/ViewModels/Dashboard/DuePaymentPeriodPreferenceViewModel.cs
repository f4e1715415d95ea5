/*
 * Lets the user edit due-payment-period preferences for one target view. The choices are a
 * preselection mode flag, one of five fixed preset periods, and a numeric value of their own. The
 * constructor fills the list of presets. Initialize must run next: it sets the key for the target
 * view and loads three per-view dictionaries from the application settings, falling back to
 * defaults. OK writes the values back under that key, saves the settings and closes the dialog.
 * Cancel closes without saving. ConfirmClose asks whether to save only when HasChanges is set,
 * which every property setter does.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.Properties;
using ProfiCash.Common.Attributes;
using ProfiCash.ViewModels.Base;
using Dock = DevExpress.Xpf.LayoutControl.Dock;

namespace ProfiCash.ViewModels.Dashboard
{
    [IoCRegistration(typeof(IDuePaymentPeriodPreferenceViewModel), IoCInstantiationType.ContextSingleInstance)]
    public class DuePaymentPeriodPreferenceViewModel : DockingViewModel, IDuePaymentPeriodPreferenceViewModel
    {
        #region Fields

        private string targetView; //Identifier of the view in which this viewmodel is nested at the moment

        /// <summary>
        /// True means the preset period applies rather than the user's own value. Initialize
        /// defaults it to checked.
        /// </summary>
        private bool preselectedModeChecked;
        private ObservableCollection<IDuePaymentPeriodItem> preselectionItems;
        private IDuePaymentPeriodItem selectedPreselectionItem;

        /// <summary>
        /// Initialize defaults this to 1 when no value is stored for the target view.
        /// </summary>
        private int ownSelectionValue;

        #endregion

        #region Properties

        /// <summary>
        /// Every assignment marks the dialog as changed, including the ones Initialize makes while
        /// loading. That is why Initialize clears HasChanges at its end.
        /// </summary>
        public bool PreselectedModeChecked
        {
            get => preselectedModeChecked;
            set
            {
                preselectedModeChecked = value;
                this.RaisePropertyChanged(() => PreselectedModeChecked);

                HasChanges = true;
            }
        }

        /// <summary>
        /// The list is created on first access and filled once by the constructor in a fixed order,
        /// from Today to OneMonth.
        /// </summary>
        public ObservableCollection<IDuePaymentPeriodItem> PreselectionItems =>
            preselectionItems ?? (preselectionItems = new ObservableCollection<IDuePaymentPeriodItem>());

        /// <summary>
        /// Initialize sets this to the preset whose Period matches the stored number. It can be
        /// null if the stored number matches none of them.
        /// </summary>
        public IDuePaymentPeriodItem SelectedPreselectionItem
        {
            get => selectedPreselectionItem;
            set
            {
                selectedPreselectionItem = value;
                this.RaisePropertyChanged(() => SelectedPreselectionItem);

                HasChanges = true;
            }
        }

        public int OwnSelectionValue
        {
            get => ownSelectionValue;
            set
            {
                ownSelectionValue = value;
                this.RaisePropertyChanged(() => OwnSelectionValue);

                HasChanges = true;
            }
        }

        /// <summary>
        /// ConfirmClose reads this flag to decide whether to prompt. SaveChanges and Initialize
        /// reset it to false.
        /// </summary>
        private bool HasChanges { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Each instance gets a new Guid and a fixed caption, fills the client area and is laid out
        /// vertically.
        /// </summary>
        public DuePaymentPeriodPreferenceViewModel() : base(Guid.NewGuid(), Captions.DuePaymentPeriodPreference_Caption, Dock.Client, Orientation.Vertical)
        {
            #region PreselectionItems
            PreselectionItems.Add(new DuePaymentPeriodItem
            {
                Period = DuePaymentPeriod.Today,
                Label = Captions.DuePaypmentPeriodPreference_CurrentDay
            });

            PreselectionItems.Add(new DuePaymentPeriodItem
            {
                Period = DuePaymentPeriod.OneDay,
                Label = Captions.DuePaypmentPeriodPreference_OneDay
            });

            PreselectionItems.Add(new DuePaymentPeriodItem
            {
                Period = DuePaymentPeriod.OneWeek,
                Label = Captions.DuePaypmentPeriodPreference_OneWeek
            });

            PreselectionItems.Add(new DuePaymentPeriodItem
            {
                Period = DuePaymentPeriod.TwoWeeks,
                Label = Captions.DuePaypmentPeriodPreference_TwoWeeks
            });

            PreselectionItems.Add(new DuePaymentPeriodItem
            {
                Period = DuePaymentPeriod.OneMonth,
                Label = Captions.DuePaypmentPeriodPreference_OneMonth
            });
            #endregion
            
        }

        #endregion

        #region Methods

        /// <summary>
        /// The targetView string is the key for all three settings dictionaries, both here and in
        /// SaveChanges. It must be set before saving.
        /// </summary>
        public void Initialize(string targetView)
        {
            this.targetView = targetView;

            // The dictionaries stay null until SaveChanges creates them, so both the null check
            // and the key check are needed before reading.
            if (Settings.Default.DashboardDuePaymentPeriodPreselectionModes != null && Settings.Default.DashboardDuePaymentPeriodPreselectionModes.ContainsKey(targetView))
            {
                PreselectedModeChecked = Settings.Default.DashboardDuePaymentPeriodPreselectionModes[targetView];
            }
            else
            {
                PreselectedModeChecked = true; //Default for the preselection checkbox is checked
            }

            if (Settings.Default.DashboardDuePaymentPeriodPreselectionValues != null && Settings.Default.DashboardDuePaymentPeriodPreselectionValues.ContainsKey(targetView))
            {
                // The enum Period is cast to int to match the stored integer. For example, a
                // stored value equal to (int)DuePaymentPeriod.OneWeek selects the OneWeek preset.
                SelectedPreselectionItem = PreselectionItems.FirstOrDefault(x => (int)x.Period == Settings.Default.DashboardDuePaymentPeriodPreselectionValues[targetView]);
            }
            else
            {
                SelectedPreselectionItem = PreselectionItems.FirstOrDefault(x => x.Period == DuePaymentPeriod.Today); //Default for the preselection radios is current day
            }

            if (Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues != null && Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues.ContainsKey(targetView))
            {
                OwnSelectionValue = Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues[targetView];
            }
            else
            {
                OwnSelectionValue = 1; //Default for the own selection value is 1
            }

            // Clearing the flag here undoes the true value set by the three property assignments
            // above, so merely opening the dialog never triggers the save prompt.
            HasChanges = false;
        }

        /// <summary>
        /// The default close argument of true makes SaveChanges close the dialog after saving.
        /// </summary>
        protected override void ExecuteOkCommand()
        {
            SaveChanges();
        }

        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        /// <summary>
        /// The method returns false only when the user picks Cancel in the save prompt. If the user
        /// picks Yes, it saves without closing again and returns true. If the user picks No, it
        /// returns true and the edits are discarded. If there is no main window or nothing changed,
        /// resultButton stays None and the method returns true.
        /// </summary>
        public override bool ConfirmClose()
        {
            var mainWindow = IoC.Get<IMainWindowViewModel>();

            var resultButton = MessageBoxResult.None;

            if (mainWindow != null)
            {
                if (HasChanges)
                {
                    resultButton = mainWindow.ShowSaveMessage(true);

                    if (MessageBoxResult.Yes == resultButton)
                    {
                        return SaveChanges(false);
                    }
                }
            }

            return resultButton != MessageBoxResult.Cancel;
        }

        /// <summary>
        /// Each dictionary is created on demand, and the entry for the target view is then
        /// overwritten, so saving again only replaces that view's values. The method always returns
        /// true.
        /// </summary>
        private bool SaveChanges(bool close = true)
        {
            if (Settings.Default.DashboardDuePaymentPeriodPreselectionModes == null)
            {
                Settings.Default.DashboardDuePaymentPeriodPreselectionModes = new SerializableBooleanDictionary();
            }
            Settings.Default.DashboardDuePaymentPeriodPreselectionModes[targetView] = PreselectedModeChecked;

            if (Settings.Default.DashboardDuePaymentPeriodPreselectionValues == null)
            {
                Settings.Default.DashboardDuePaymentPeriodPreselectionValues = new SerializableIntegerDictionary();
            }
            // The period is stored as an int, in the same form that Initialize compares against.
            Settings.Default.DashboardDuePaymentPeriodPreselectionValues[targetView] = (int)SelectedPreselectionItem.Period;

            if (Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues == null)
            {
                Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues = new SerializableIntegerDictionary();
            }
            Settings.Default.DashboardDuePaymentPeriodOwnSelectionValues[targetView] = OwnSelectionValue;

            //Save and close the viewmodel
            Settings.Default.Save();

            // The flag is cleared before any close, so ConfirmClose will not prompt again for
            // changes that are already saved.
            HasChanges = false;

            // ConfirmClose passes false here because it runs when a close is already being
            // decided.
            if (close)
            {
                Close();
            }
            return true;
        }

        #endregion
    }
}
