/*
 * Drives an editor grid of order groups, which are listed, created, edited and deleted through an
 * order group service. The constructor stores the services, subscribes to their change
 * notifications and fills the lookup lists once. Later notifications either refill those lists or
 * cancel the current load and start a new one. LoadData reads user settings and the allowed
 * purpose codes, builds one item view model per order group on a worker task, and then swaps them
 * into the grid in one step. OnClosed removes every listener that the constructor added.
 */
using ProfiCash.Interfaces.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Caliburn.Micro;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Settings;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using static DevExpress.Xpf.CodeView.Extensions;
using static DevExpress.Mvvm.Native.DictionaryExtensions;
using static DevExpress.Mvvm.Native.LinqExtensions;
using ProfiCash.Interfaces.Common;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Class OrderGroupEditorViewModel.
    /// Datensätze für zusammenfassungen anlegen, ändern und löschen.
    /// </summary>
    /// <seealso cref="ProfiCash.Interfaces.ViewModels.IOrderGroupEditorViewModel" />
    [IoCRegistration(typeof(IOrderGroupEditorViewModel))]
    public class OrderGroupEditorViewModel : BaseEditorViewModel<IOrderGroupItemViewModel, IOrderGroup>,
        IOrderGroupEditorViewModel
    {
        #region Private Properties

        /// <summary>
        /// The applicant account service.
        /// </summary>
        private IApplicantAccountService applicantAccountService;

        /// <summary>
        /// The order group service
        /// </summary>
        private readonly IOrderGroupService orderGroupService;

        /// <summary>
        /// The purpose service.
        /// </summary>
        private IPurposeService purposeService;

        /// <summary>
        /// The text service.
        /// </summary>
        private ITextService textService;

        /// <summary>
        /// The purpose code service.
        /// </summary>
        private IPurposeCodeService purposeCodeService;

        /// <summary>
        /// The applicant account aliases, purposes and end-to-end references.
        /// </summary>
        private ObservableCollection<string> applicantAccountAlias, purposes, end2EndRefs;

        /// <summary>
        /// The turnus list.
        /// </summary>
        private ObservableCollection<IText> turnusList, orderTypes;

        /// <summary>
        /// The purpose codes.
        /// </summary>
        private ObservableRangeCollection<IText> purposeCodes;

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// Diese Eigenschaft speichert einen Verweis auf den Service, welcher
        /// die Zugriffe auf die Kategorie-Datenbanktabelle bereitstellt.
        /// </summary>
        public ICategoryService categoryService { get; set; }

        /// <summary>
        /// Diese Eigenschaft gibt die Liste aller vorhandenen Kategorien zurück.
        /// </summary>
        public IEnumerable<string> Categories { get; set; }

        /// <summary>
        /// Eigenschaft welche die Liste der Auftraggeberkonto-Aliase bereitstellt.
        /// </summary>
        public ObservableCollection<string> ApplicantAccountAlias => applicantAccountAlias ??= new ObservableCollection<string>();

        /// <summary>
        /// Eigenschaft welche die vorhandenen Verwendungszwecke bereitstellt.
        /// </summary>
        public ObservableCollection<string> Purposes => purposes ??= new ObservableCollection<string>();

        /// <summary>
        /// Eigenschaft welche die vorhandenen End2End-Referenzen bereitstellt.
        /// </summary>
        public ObservableCollection<string> End2EndRefs => end2EndRefs ??= new ObservableCollection<string>();

        /// <summary>
        /// Eigenschaft welche die Turnus-Liste bereitstellt.
        /// </summary>
        public ObservableCollection<IText> TurnusList => turnusList ??= new ObservableCollection<IText>();

        /// <summary>
        /// Eigenschaft welche die Liste der Auftragstypen liefert.
        /// </summary>
        public ObservableCollection<IText> OrderTypes => orderTypes ??= new ObservableCollection<IText>();

        /// <summary>
        /// Die Liste der Verwendungsschlüssel u. deren Text.
        /// </summary>
        public ObservableRangeCollection<IText> PurposeCodes => purposeCodes ??= new ObservableRangeCollection<IText>();

        #endregion Public Properties

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderGroupEditorViewModel"/> class.
        /// </summary>
        /// <param name="orderGroupService">The order group service.</param>
        /// <param name="applicantAccountService">The applicant account service.</param>
        public OrderGroupEditorViewModel(IOrderGroupService orderGroupService,
            IApplicantAccountService applicantAccountService,
            IPurposeService purposeService, ITextService textService, ICategoryService categoryService, IPurposeCodeService purposeCodeService)
            : base(Captions.RibbonButton_OrderGroupsCaption)
        {
            // categoryService is a public settable property, so unlike the private fields it can
            // be replaced from outside after construction.
            this.orderGroupService = orderGroupService;
            this.applicantAccountService = applicantAccountService;
            this.purposeService = purposeService;
            this.textService = textService;
            this.categoryService = categoryService;
            this.purposeCodeService = purposeCodeService;
            // Order group changes reload the grid, while the other three services share
            // OnUpdateCombos; each of these four registrations has a matching removal in OnClosed
            // and the two places must stay paired.
            this.orderGroupService.AddNotifyListener(OnGridDataChanged);
            this.applicantAccountService.AddNotifyListener(OnUpdateCombos);
            this.purposeService.AddNotifyListener(OnUpdateCombos);
            this.textService.AddNotifyListener(OnUpdateCombos);
            // Runs the first fill here, because the listeners only react to later changes.
            UpdateCombos();
        }

        /// <summary>
        /// Executes the print command.
        /// </summary>
        protected override void ExecutePrintCommand() => ServiceContainer.GetService<IGridControlService>().PrintGrid
             (link => AddPrintTemplate(Captions.Grp_Print_Document_Title,
                 new List<DevExpress.Xpf.Printing.TemplatedLink> {link}));

        /// <summary>
        /// Updates the combos.
        /// </summary>
        private void UpdateCombos()
        {
            // Each list is cleared before AddRange, so repeated notifications replace entries
            // rather than duplicating them.
            ApplicantAccountAlias.Clear();
            ApplicantAccountAlias.AddRange(applicantAccountService.GetAllAlias());
            End2EndRefs.Clear();
            // End2EndRefs and Purposes both show only the Zweck text of the purpose service
            // results, each from its own query.
            End2EndRefs.AddRange(purposeService.GetERefs().Select(x => x.Zweck));
            Purposes.Clear();
            Purposes.AddRange(purposeService.GetPurposes().Select(x => x.Zweck));
            TurnusList.Clear();
            // The number arguments are passed to GetByNr as given, and each list receives whatever
            // text entries come back.
            TurnusList.AddRange(textService.GetByNr(10000, 5));
            OrderTypes.Clear();
            OrderTypes.AddRange(textService.GetByNr(10100, 3000));
            // LoadData also replaces PurposeCodes with the allowed purpose codes, so the list
            // holds the result of whichever of the two ran last.
            PurposeCodes.Clear();
            PurposeCodes.AddRange(textService.GetByNr(10200, 4));
        }

        /// <summary>
        /// Called when [update combos].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ChangeArgs"/> instance containing the event data.</param>
        private void OnUpdateCombos(object sender, ChangeArgs e)
        {
            // Notifications whose PropertyName is not found in S_NOTIFY_ALL are ignored, so the
            // lists are only refilled for those change kinds.
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                UpdateCombos();
            }
        }

        /// <summary>
        /// Called when [grid data changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ChangeArgs"/> instance containing the event data.</param>
        private async void OnGridDataChanged(object sender, ChangeArgs e)
        {
            if (GlobalConstants.S_NOTIFY_ALL.Contains(e.PropertyName))
            {
                // The running load is cancelled and awaited before the new one starts, so two
                // loads never fill ItemViewModels at the same time from this handler.
                await AbortLoading();
                await LoadData();
            }
        }

        /// <summary>
        /// Wird nach dem Schliessen der View aufgerufen.
        /// </summary>
        public override void OnClosed()
        {
            // Removes exactly the handlers added in the constructor, before the base class runs
            // its own closing logic.
            orderGroupService.RemoveNotifyListener(OnGridDataChanged);
            applicantAccountService.RemoveNotifyListener(OnUpdateCombos);
            purposeService.RemoveNotifyListener(OnUpdateCombos);
            textService.RemoveNotifyListener(OnUpdateCombos);
            base.OnClosed();
        }

        #endregion Constructor / Destructor

        #region Public Methods

        /// <summary>
        /// Loads the data.
        /// </summary>
        public override async Task LoadData()
        {
            // ILoadDataHelper runs the delegate and hands it a token source, tks, whose token the
            // worker task checks row by row.
            await ILoadDataHelper.LoadData(this, async (tks) =>
            {
                var models = new List<IOrderGroupItemViewModel>();
                // Settings are read once per load and reused for every row, rather than once per
                // item.
                var s = IoC.Get<ISettingsService>();
                var settings = s.GetSettingsCurrentUser();
                var allowedValues = purposeCodeService.ReadAllowedPurposeCodes();
                // ToDictionary throws if two allowed codes share a KeyField, which would fail the
                // whole load before any rows are read.
                var allowedPurpCodes = allowedValues.ToDictionary(x => x.KeyField, x => x.TextValue);
                // Limits the purpose code list to the allowed values, replacing what UpdateCombos
                // put there.
                PurposeCodes.ReplaceRange(allowedValues);
                Categories = categoryService.GetCategories();
                // Passing the token means the task does not start at all if cancellation was
                // already requested.
                await Task.Run(() =>
                {
                    var eRefs = orderGroupService.GetAll(tks.Token);
                    eRefs.ForEach(x =>
                    {
                        // Checked for every order group, so a cancelled load stops partway and the
                        // rows built so far are never shown.
                        tks.Token.ThrowIfCancellationRequested();
                        var itemVM = IoC.Get<IOrderGroupItemViewModel>();

                        // A code that is not in the allowed list yields the default value, so that
                        // row shows no purpose code text.
                        itemVM.VerwSchlText = allowedPurpCodes.GetValueOrDefault(x.VerwSchl!);

                        itemVM.Parent = this;
                        itemVM.IsNew = false;
                        // The visibility flags are set before InitFromModel, so the item is
                        // initialised with the current settings already in place.
                        itemVM.IsKategoryVisible = settings.IsCategoriesEnabled();
                        itemVM.IsFibuVisible = settings.IsFibuEnabled();
                        itemVM.IsSkontoVisible = settings.IsSkontoEnabled();
                        itemVM.IsAbwKndVisible = settings.IsAlternativeCustomerEnabled();
                        itemVM.IsBelegNrVisible = settings.IsBelegNrEnabled();
                        itemVM.InitFromModel(x);
                        models.Add(itemVM);
                    });
                }, tks.Token);
                // The grid service can be absent; then the replace still happens, just without the
                // BeginEdit/EndEdit bracket.
                var grid = ServiceContainer.GetService<IGridControlService>();
                grid?.BeginEdit();
                // ItemViewModels is touched only here, after the worker task has finished, in one
                // ReplaceRange call rather than one change per row.
                ItemViewModels.ReplaceRange(models);

                grid?.EndEdit();
                // Selects the first row, or clears the selection when the load returned no order
                // groups.
                this.SelectedItemViewModel = ItemViewModels.FirstOrDefault();
            });
        }

        /// <summary>
        /// Initializes the columns.
        /// </summary>
        protected override void InitializeColumns()
        {
            Columns.Clear();
            var s = IoC.Get<ISettingsService>();
            var settings = s.GetSettingsCurrentUser();
            // These three settings decide which optional columns exist at all; the remaining
            // columns are always built.
            var categories = settings.IsCategoriesEnabled();
            var alternativeClient = settings.IsAlternativeCustomerEnabled();
            var skonto = settings.IsSkontoEnabled();

            // Seventeen field names, and their order here is the column order in the grid.
            var list = new List<string>
                {
                    "Gruppe",
                    "Purpose",
					"Betrag",
                    "WKZ",
                    "TxtSchlBezeichnung",
                    "VerwSchlText",
                    "Referenz",
                    "Kategorie",
                    "UKategorie",
                    "AAlias",
                    "abweichKnd",
                    "Brutto",
                    "Skontoabs",
                    "Skontopro",
                    "TurnusText",
                    "Faellig",
                    "BelegNr",
                };

            // With categories, alternative customer and skonto all disabled, six names are removed
            // and eleven columns remain.
            if (!categories)
            {
                list.Remove("Kategorie");
                list.Remove("UKategorie");
            }

            if (!alternativeClient)
            {
                list.Remove("abweichKnd");
            }

            if (!skonto)
            {
                list.Remove("Skontoabs");
                list.Remove("Skontopro");
                list.Remove("Brutto");
            }

            // Gruppe is never removed, so it is always the first column and the only one with an
            // ascending sort.
            var firstProperty = list.First();

            // Every column is read-only with an equal star width. Only Gruppe, Purpose, Betrag,
            // WKZ and TxtSchlBezeichnung start visible; amounts are right-aligned with numeric
            // masks, and Faellig gets a date mask.
            list.ForEach(x => Columns.Add(new ColumnInfo
            {
                FieldName = x,
                Header = translationService.GetCaption("Grp", x).Replace("_", ""),
                SortIndex = x == firstProperty ? 0 : -1,
                SortOrder = x == firstProperty ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None,
                ReadOnly = true,
				EditSettingsHorizontalAlignment = (x switch
				{
					"Betrag" => EditSettingsHorizontalAlignment.Right,
					"Brutto" => EditSettingsHorizontalAlignment.Right,
					"Skontoabs" => EditSettingsHorizontalAlignment.Right,
					"Skontopro" => EditSettingsHorizontalAlignment.Right,
					_ => EditSettingsHorizontalAlignment.Default
				}),
                HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                MaskType = x switch
                {
                    "Betrag" => DevExpress.Xpf.Editors.MaskType.Numeric,
                    "Brutto" => DevExpress.Xpf.Editors.MaskType.Numeric,
                    "Skontoabs" => DevExpress.Xpf.Editors.MaskType.Numeric,
                    "Skontopro" => DevExpress.Xpf.Editors.MaskType.Numeric,
                    "Faellig" => DevExpress.Xpf.Editors.MaskType.DateTime,
                    _ => DevExpress.Xpf.Editors.MaskType.None,
                },
                Mask = x switch
                {
                    "Betrag" => FormatStrings.AmountMask,
                    "Brutto" => FormatStrings.AmountMask,
                    "Skontoabs" => FormatStrings.AmountMask,
                    "Skontopro" => FormatStrings.PercentageMask,
                    "Faellig" => FormatStrings.DateMask,
                    _ => null,
                },
                Width = new DevExpress.Xpf.Grid.GridColumnWidth(50d, DevExpress.Xpf.Grid.GridColumnUnitType.Star),
                MinWidth = 50d,
                IsVisible = x switch
                {
                    "VerwSchlText" => false,
                    "Referenz" => false,
                    "Kategorie" => false,
                    "Skontoabs" => false,
                    "Skontopro" => false,
                    "UKategorie" => false,
                    "abweichKnd" => false,
                    "TurnusText" => false,
                    "AAlias" => false,
                    "Brutto" => false,
                    "Faellig" => false,
                    "BelegNr" => false,
                    _ => true
                },
            }));
        }

        /// <summary>
        /// Datensatz bearbeiten.
        /// </summary>
        protected override void Edit()
        {
            base.Edit();
            // Raised only after the base edit logic has run, with null as both sender and
            // arguments.
            OnEditItemVisible?.Invoke(null, null);
        }

        /// <summary>
        /// Will be called after the user did choose this item with a double-click
        /// or pressed RETURN / SPACE and this item isn't already in edit state.
        /// </summary>
        protected override void OnRowDoubleClick()
        {
            base.OnRowDoubleClick();

            // A null IsDetailVisible counts as hidden, so the edit event is raised only when the
            // detail area is explicitly visible.
            if (IsDetailVisible.HasValue && IsDetailVisible.Value) OnEditItemVisible?.Invoke(null, null);
        }

        /// <summary>
        /// Prepares an unsaved order group for the detail editor and does not add it to
        /// ItemViewModels.
        /// </summary>
        public override void New()
        {
            // Clears the selection first, so the grid no longer points at an existing row while
            // the new item is being edited.
            this.SelectedItemViewModel = null;
            // The arguments are passed to GetNew as given; both category fields are then set to
            // empty strings rather than left as they came back.
            var model = orderGroupService.GetNew(1, string.Empty);
            model.Kategorie = string.Empty;
            model.UKategorie = string.Empty;
            var itemVM = IoC.Get<IOrderGroupItemViewModel>();
            itemVM.Parent = this;
            itemVM.IsNew = true;
            var s = IoC.Get<ISettingsService>();
            var settings = s.GetSettingsCurrentUser();
            // Sets the same visibility flags as LoadData, so a new item shows the same optional
            // fields as the loaded rows.
            itemVM.IsBelegNrVisible = settings.IsBelegNrEnabled();
            itemVM.IsKategoryVisible = settings.IsCategoriesEnabled();
            itemVM.IsFibuVisible = settings.IsFibuEnabled();
            itemVM.IsAbwKndVisible = settings.IsAlternativeCustomerEnabled();
            itemVM.IsSkontoVisible = settings.IsSkontoEnabled();
            itemVM.InitFromModel(model);

            // The new item becomes the edit target, even though no row is selected.
            ItemViewModelToEdit = itemVM;
            ItemViewModelToEdit.IsNew = true;

            // The detail area is shown before OnNewItemVisible is raised, so handlers of the event
            // see it as visible.
            IsDetailVisible = true;
            OnNewItemVisible?.Invoke(null, null);
        }

        /// <summary>
        /// Datensatz löschen.
        /// </summary>
        public override void DeleteModel(IOrderGroup model)
        {
            // The group is deleted first, and only then are the payment orders that referenced it
            // updated.
            orderGroupService.Delete(model);
            var paymentOrderService = IoC.Get<IPaymentOrderService>();
            // Loads all payment orders and keeps those whose Gruppe equals the deleted group's Nr.
            var paymentModels = paymentOrderService.GetAll().Where(x => x.Gruppe == model!.Nr);
            foreach (var paymentOrder in paymentModels)
            {
                // Sets Gruppe to 0 on each matching order and saves it separately. Deleting group
                // 7 with three orders in it gives three Update calls, each with Gruppe 0.
                paymentOrder.Gruppe = 0;
                paymentOrderService.Update(paymentOrder);
            }
        }

        #endregion Public Methods

        #region Events

        /// <summary>
        /// Occurs when [on new item visible].
        /// </summary>
        public event EventHandler OnNewItemVisible;

        /// <summary>
        /// Occurs when [on edit item visible].
        /// </summary>
        public event EventHandler OnEditItemVisible;

        #endregion Events
    }
}
