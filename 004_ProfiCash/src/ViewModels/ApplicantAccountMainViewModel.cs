/*
 * Shows applicant accounts as a docked, two-column grid and keeps that list in step with global
 * change notifications. The constructor defines the columns and registers a listener for the
 * "IApplicantAccount" hint. A "list" change reloads everything through LoadData, while an "item"
 * change swaps a single row, found by its old alias, for one rebuilt from the new alias. LoadData
 * builds the view models in a background task and then hands them to the bound collection in a
 * single ReplaceRange call. OnClosed unregisters the listener with the same arguments used in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Settings;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using DevExpress.Xpf.LayoutControl;
using System.Windows.Controls;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IApplicantAccountMainViewModel), IoCInstantiationType.InstancePerResolve)]
    public class ApplicantAccountMainViewModel : DockingViewModel, IApplicantAccountMainViewModel, IDragable
    {
        /// <summary>
        /// The instance is created once and never reassigned; only its contents change, through
        /// ReplaceRange and Replace, so bindings to this collection stay attached.
        /// </summary>
        public ObservableRangeCollection<IApplicantAccountViewModel> ApplicantAccounts { get; } = new ObservableRangeCollection<IApplicantAccountViewModel>();
        private readonly IApplicantAccountService applicantAccountService;

        public ApplicantAccountMainViewModel(IApplicantAccountService applicantAccountService)
            : base(Guid.Empty, Captions.View_ApplicantAccount_Caption, DevExpress.Xpf.LayoutControl.Dock.Left, Orientation.Vertical)
        {
            UniqueName = "ApplicantAccountMainView";
            IsPersistable = true;

            this.applicantAccountService = applicantAccountService;

            var globalChangeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            // The handler, hint and empty string here must match the RemoveListener call in
            // OnClosed, or that call will not unregister this listener.
            globalChangeNotifyRegistry.AddListener(ApplicantAccountMainViewModel_HandleChanged, "IApplicantAccount", "");

            // Both columns sort ascending, Nr first and Alias second, which is the same order
            // LoadData uses: Nr is fixed at 60 pixels and Alias takes the remaining star width.
            Columns = new List<ColumnInfo>
            {
                new()
                {
                    FieldName = "ApplicantAccount.Nr",
                    Header = Captions.Position_Caption,
                    SortIndex = 0,
                    SortOrder = ColumnSortOrder.Ascending,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new(60, DevExpress.Xpf.Grid.GridColumnUnitType.Pixel),
                    MinWidth = 60
                },
                new()
                {
                    FieldName = "ApplicantAccount.Alias",
                    Header = Captions.Account_Caption,
                    SortIndex = 1,
                    SortOrder = ColumnSortOrder.Ascending,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = EditSettingsHorizontalAlignment.Left,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new(70, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                    MinWidth = 70
                }
            };
        }

        /// <summary>
        /// This is an event handler, so the registry does not await it, and a reload started here
        /// finishes after the handler has returned.
        /// </summary>
        private async void ApplicantAccountMainViewModel_HandleChanged(object sender, ChangeArgs e)
        {
            if (e.Hint == "IApplicantAccount")
            {
                if (e.PropertyName == "list")
                {
                    await LoadData();
                }
                else if (e.PropertyName == "item")
                {
                    // The row is matched by its old alias, for example renaming "A" to "B" finds
                    // the row with Alias "A"; if no row matches, nothing changes, and if several
                    // match, only the first is replaced.
                    var vm = ApplicantAccounts.FirstOrDefault(x => x.ApplicantAccount.Alias == (string)e.OldValue);
                    if (vm != null)
                    {
                        // A new view model is built and swapped in, rather than the existing one
                        // being edited, so the row's object itself changes.
                        var newAA = IoC.Get<IApplicantAccountViewModel>();
                        newAA.ApplicantAccount = applicantAccountService.GetByAlias((string)e.NewValue);
                        ApplicantAccounts.Replace(vm, newAA);
                    }
                }
            }
        }

        public IEnumerable<IColumnInfo> Columns { get; }

        /// <summary>
        /// Dragging is allowed for every item from any source.
        /// </summary>
        public bool CanDrag(object itemsSource, IDragableItem dragableItem)
        {
            return true;
        }

        public async Task LoadData()
        {
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                var viewModels = new List<IApplicantAccountViewModel>();
                // The query and view-model creation run on a thread-pool task, and the bound
                // collection is only touched after that task has completed.
                await Task.Run(() =>
                {
                    // Example: Nr 1 with alias "B" and Nr 1 with alias "A" come out as "A", then
                    // "B"; the token is also passed to GetAll.
                    viewModels.AddRange(applicantAccountService.GetAll(tks.Token)
                            .OrderBy(x => x.Nr)
                            .ThenBy(x => x.Alias)
                            .Select(x =>
                            {
                                var viewmodel = IoC.Get<IApplicantAccountViewModel>();
                                viewmodel.ApplicantAccount = x;
                                return viewmodel;
                            }));
                }, tks.Token);

                // If the awaited task throws or is cancelled, this line is not reached and the
                // previous contents remain.
                ApplicantAccounts.ReplaceRange(viewModels);
            });
        }

        private bool showLoadingPanel;

        public bool ShowLoadingPanel
        {
            get => showLoadingPanel;
            set
            {
                // The notification is only raised on a real change, so setting the same value
                // twice notifies once.
                if (showLoadingPanel != value)
                {
                    showLoadingPanel = value;
                    RaisePropertyChanged(() => ShowLoadingPanel);
                }
            }
        }

        public async Task AbortLoading()
        {
            await ILoadDataHelper.AbortLoading(this);
        }

        public override void OnClosed()
        {
            var globalChangeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
            // The arguments mirror the AddListener call in the constructor, and the listener is
            // removed before the base close logic runs.
            globalChangeNotifyRegistry.RemoveListener(ApplicantAccountMainViewModel_HandleChanged, "IApplicantAccount", "");
            
            base.OnClosed();
        }
    }
}
