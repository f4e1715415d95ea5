/*
 * Backs a dockable editor for one history record (IHistory), driven by assigning HistoryItem. That
 * setter runs InitFromModel, which sets the title, category selection, reporting-data flag and
 * Modus, and then loads the linked transaction volume when its three keys are present. Lazy
 * getters resolve account, bank names and group through IoC services and cache non-null results.
 * Save writes the model through the history service, clears both dirty flags and puts a clone of
 * the item into the parent grid. Close asks about unsaved changes first, and the field visibility
 * flags come from the current user's settings at construction.
 */
using Caliburn.Micro;
using DatabaseNative;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.Controls;
using ProfiCash.ViewModels.PaymentOrder.ReportingData;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProfiCash.ViewModels {
  [IoCRegistration(typeof(IHistoricalOrderEditorViewModel), IoCInstantiationType.Instance)]
  public class HistoricalOrderEditorViewModel : DockingViewModel<IHistory>, IHistoricalOrderEditorViewModel {
    #region Variables

    private ICommand saveCommand;
    private ICommand closeCommand;
    private ICommand showMeldeDatenCommand;
    private ICommand showKontoAuszugCommand;
    private IApplicantAccount aAccount;
    private IBank aBank;
    private string eBankName;
    private double labelMinWidth;
    private double actualMaxWidth;
    private string groupNrAndName;
    private ITransactionVolume transactionVolume;
    private IHistoryItemViewModel historyItem;
    private bool isBelegNrVisible;
    private bool isAbwKndVisisble;
    private bool isKategoryVisible;
    private bool isFibuVisible;
    private bool isSkontoVisible;
    private bool isOrderGrpVisible;
    private bool medaVisible;
    private bool hasReportingData;
    private MyModus modus;
    private bool moreDataVisible;
    private readonly IHistoryService historyService;
    private readonly ITransactionVolumeService transactionService;
    private readonly IDataReportingService dataReportingService;
    #endregion
    #region Properties
    #region Commands
    public ICommand SaveCommand {
      get {
        // Created on first access; runs Save without closing, and CanSave decides whether it is
        // enabled.
        return saveCommand ?? (saveCommand = new DelegateCommand(
          () => Save(false),
          () => this.CanSave()));
      }
    }
    public ICommand CloseCommand {
      get {
        return closeCommand ?? (closeCommand = new DelegateCommand(
          Close,
          () => true));
      }
    }
    public ICommand ShowMeldeDatenCommand {
      get {
        return showMeldeDatenCommand ?? (showMeldeDatenCommand = new DelegateCommand(
          ShowMeldeDaten,
          CanShowMeldeDaten));
      }
    }
    /// <summary>
    /// Modus is null until InitFromModel has run, so HistoryItem must be assigned before this is
    /// evaluated.
    /// </summary>
    private bool CanShowMeldeDaten() {
      return this.MedaVisible && this.Modus.IsSepa;
    }
    public ICommand ShowKontoAuszugCommand {
      get { 
        return showKontoAuszugCommand ?? (showKontoAuszugCommand = new DelegateCommand(
          ShowAuszug,
          () => this.TransactionVolume != null));
      }
    }
    #endregion

    public IApplicantAccount AAccount {
      get {
        // Only a non-null result is cached, so a failed alias lookup is repeated on every read.
        if(aAccount == null) {
          var appAccountService = IoC.Get<IApplicantAccountService>();
          aAccount = appAccountService.GetByAlias(this.HistoryItem.AAlias);
        }
        return aAccount;
      }
    }
    public IBank ABank {
      get {
        // HasValue treats a null or non-positive bank code as absent, and a null lookup result is
        // not cached.
        if(aBank == null && HasValue(this.HistoryItem.ABLZ)) {
          var model = IoC.Get<IBankService>().GetByPK(this.HistoryItem.ABLZ.Value);
          aBank = model;
        }
        return aBank;
      }
    }
    public string EBankName {
      get {
        // Resolution order is a positive EBLZ first, then the ESwift BIC through SepaTools. If
        // neither yields a name, the field stays null and the lookup runs again on the next read.
        if(eBankName == null) {
          if (HasValue(this.HistoryItem.EBLZ)) {
            var eBank = IoC.Get<IBankService>().GetByPK(this.HistoryItem.EBLZ.Value);
            return eBankName = eBank?.Name;
          } else if(!string.IsNullOrEmpty(this.HistoryItem.ESwift)) {
            var xmlBLZ = new XMLBLZStruct();
            int pointer = SepaTools.Instance.GetBICInfo(this.HistoryItem.ESwift, ref xmlBLZ);
            if (pointer > 0) { // > 0 stands for succseeded
              return eBankName = xmlBLZ.NameLang;
            }
          }
        }
        return eBankName;
      }
    }
    // Ausrichtung der einzelnen Felder
    public double LabelMinWidth {
      get {
        return labelMinWidth;
      }
      set {
        // The width only grows, so the widest label wins across all fields; e.g. at 120, setting
        // 100 leaves 120.
        if(labelMinWidth < value) {
          labelMinWidth = value;
          this.RaisePropertyChanged(() => LabelMinWidth);
        }
      }
    }
    public double ActualMaxWidth {
      get {
        return actualMaxWidth;
      }
      set {
        // Also only grows, and each new maximum is passed on to LabelMinWidth, which applies the
        // same rule.
        if (actualMaxWidth < value) {
          actualMaxWidth = value;
          LabelMinWidth = actualMaxWidth;
          this.RaisePropertyChanged(() => ActualMaxWidth);
        }
      }
    }
    /// <summary>
    /// TxtSchl is parsed as a number and keys below 60 count as debit; e.g. "51" is debit, "66" is
    /// not. A non-numeric key makes Convert.ToInt32 throw.
    /// </summary>
    public bool IsDebit => !string.IsNullOrEmpty(HistoryItem.TxtSchl) && Convert.ToInt32(HistoryItem.TxtSchl) < 60;

    public string GroupNrAndName {
      get {
        // Only a non-empty result is cached. A positive group number is looked up, otherwise the
        // raw number text is used, so 0 gives "0" and null gives null.
        if (string.IsNullOrEmpty(groupNrAndName)) {
          if (HasValue(this.HistoryItem.Gruppe)) {
            var groupService = IoC.Get<IOrderGroupService>();
            IOrderGroup group = groupService.GetByPK(this.HistoryItem.Gruppe.Value);
            groupNrAndName = group?.NrAndName;
          } else {
            groupNrAndName = this.HistoryItem.Gruppe?.ToString();
          }
        }
        return groupNrAndName;
      }
    }

    public string TurnusText {
      get {
        // Not cached: every read queries the text service and takes the first entry whose KeyField
        // equals Turnus.
        if (!string.IsNullOrEmpty(HistoryItem.Turnus)) {
          var textService = IoC.Get<ITextService>();
          return textService.GetByNr(10000, 5).Where(t => t.KeyField == this.HistoryItem.Turnus).
            FirstOrDefault()?.TextValue;
        }
        return null;
      }
    }
        
    public string TurnusCheckboxText {
      get {
        // Picks one of two caption pairs: the literal Turnus value selects the first pair, any
        // other value the second, and Modus.IsDebit chooses within the pair. Modus must already be
        // set.
        if("e  (e" == this.HistoryItem.Turnus) {
          if(this.Modus.IsDebit) {
            return Captions.Por_BnkLastschrift;
          } else return Captions.Por_BnkTUeb;
        }
        if (this.Modus.IsDebit) {
          return Captions.Por_BnkDls;
        } else return Captions.Por_BnkDau;
      }
    }

    public CategorySelectionViewModel CategorySelectionViewModel { get => categorySelectionViewModel;  }

    public decimal ValueWithoutTax {
      get {
        // Net amount is Betrag minus Mwstabs, e.g. 119 - 19 = 100. It is 0 when the amount is
        // missing or not positive, or when no tax amount is set.
        if (HistoryItem.Betrag.HasValue) {
          if(HistoryItem.Betrag.Value <= decimal.Zero) {
            return 0.0m;
          } else {
            if (HistoryItem.Mwstabs.HasValue) {
              return HistoryItem.Betrag.Value - HistoryItem.Mwstabs.Value;
            }
          }
        }
        return 0.0m;
      }
    }

    public ITransactionVolume TransactionVolume {
      get { return transactionVolume; }
      // Set raises the change notification that the Kontoauszug command's enabled state depends
      // on.
      set { Set(ref transactionVolume, value); }
    }

    public IHistoryItemViewModel HistoryItem {
      get { return historyItem; }
      set {
        // The order matters: the field is stored before InitFromModel, because that method reads
        // HistoryItem. The transaction volume is looked up only when UmsBuDat, UmsLfdnr and
        // UmsZeit all have values.
        Set(ref historyItem, value);
        historyItem.RaiseAllPropertiesChanged();
        InitFromModel(historyItem.Model);
        if (HistoryItem.UmsBuDat.HasValue && HistoryItem.UmsLfdnr.HasValue && HistoryItem.UmsZeit.HasValue) {
          this.TransactionVolume = transactionService.GetByPK(HistoryItem.AAlias, HistoryItem.UmsBuDat.Value, HistoryItem.UmsLfdnr.Value, HistoryItem.UmsZeit.Value);
        }
      }
    }
    #endregion
    #region Constructors

    /// <summary>
    /// Each instance gets a new Guid, an empty title and a client-docked, horizontally oriented
    /// layout.
    /// </summary>
    public HistoricalOrderEditorViewModel(IHistoryService historyService, ITransactionVolumeService transactionVolumeService, IDataReportingService dataReportingService) : base(Guid.NewGuid(), string.Empty, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal) {
      this.historyService = historyService;
      this.transactionService = transactionVolumeService;
      this.dataReportingService = dataReportingService;
      // Settings are read once here. MoreDataVisible combines four of the flags; Skonto, order
      // group and Meda are not part of it.
      var settingsService = IoC.Get<ISettingsService>();
      var settings = settingsService.GetSettingsCurrentUser();
      this.IsOrderGrpVisible = settings.IsOrderGrpEnabled();
      this.IsSkontoVisible = settings.IsSkontoEnabled();
      this.IsAbwKndVisible = settings.IsAlternativeCustomerEnabled();
      this.IsKategoryVisible = settings.IsCategoriesEnabled();
      this.IsFibuVisible = settings.IsFibuEnabled();
      this.IsBelegNrVisible = settings.IsBelegNrEnabled();
      this.MedaVisible = settings.IsMedaEnabled();
      this.MoreDataVisible = this.IsAbwKndVisible || this.IsKategoryVisible || this.IsFibuVisible || this.IsBelegNrVisible;
    }


    #endregion
    #region Methods

    /// <summary>
    /// The base call runs first so that DataStore.Model is populated before the reporting query
    /// below uses it.
    /// </summary>
    public override void InitFromModel(IHistory model) {
      base.InitFromModel(model);
      // The title is the caption followed by the record's LfdNr.
      this.DisplayName = string.Format("{0} {1}", Captions.His_Title, this.HistoryItem.LfdNr);
      var categoryService = IoC.Get<ICategoryService>();
      categorySelectionViewModel.AllCategories = categoryService.GetAll();
      categorySelectionViewModel.SelectedCategory = HistoryItem.Kategorie;
      categorySelectionViewModel.SelectedSubCategory = HistoryItem.UKategorie;
      // Edits in the category selector are written back to HistoryItem by the handler below.
      categorySelectionViewModel.PropertyChanged += CategorySelectionViewModel_PropertyChanged;
      // Modus is computed last because GetModus reads the item's text key, year and account
      // fields.
      this.HasReportingData = this.dataReportingService.GetByHistOrder(DataStore.Model, this.AAccount).Count() > 0;
      this.Modus = GetModus();
    }

    /// <summary>
    /// Wraps a raw model in an item view model resolved from IoC, then assigns it so the full
    /// HistoryItem setter chain runs.
    /// </summary>
    public void InitFromRequestToPay(IHistory historyModel) {
      var historyItem = IoC.Get<IHistoryItemViewModel>();
      historyItem.InitFromModel(historyModel);
      this.HistoryItem = historyItem;
    }
    
    /// <summary>
    /// The field initializer creates the selector before the constructor body, so InitFromModel can
    /// fill it.
    /// </summary>
    private CategorySelectionViewModel categorySelectionViewModel = new CategorySelectionViewModel();

    /// <summary>
    /// Both selection and free-text edits write to the same Kategorie or UKategorie field, so the
    /// last event wins. A null value is stored as an empty string.
    /// </summary>
    private void CategorySelectionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      if(e.PropertyName == "SelectedCategory") {
        this.HistoryItem.Kategorie = CategorySelectionViewModel.SelectedCategory ?? string.Empty; 
      }
      if (e.PropertyName == "EditCategoryItem") {
        this.HistoryItem.Kategorie = CategorySelectionViewModel.EditCategoryItem ?? string.Empty;
      }
      if (e.PropertyName == "SelectedSubCategory") {
        this.HistoryItem.UKategorie = CategorySelectionViewModel.SelectedSubCategory ?? string.Empty;
      }
      if (e.PropertyName == "EditSubCategoryItem") {
        this.HistoryItem.UKategorie = CategorySelectionViewModel.EditSubCategoryItem ?? string.Empty;
      }
    }

    /// <summary>
    /// E.g. null gives false, 0 gives false and 42 gives true.
    /// </summary>
    private static bool HasValue(int? optional) {
      return optional.HasValue && optional.Value > 0;
    }
    /// <summary>
    /// Counts as changed if either this editor's store or the history item is dirty.
    /// </summary>
    private bool CanSave() {
      return this.HasChanges || this.HistoryItem.HasChanges;
    }

    private bool Save(bool closeAfterSave) {
      var historyService = IoC.Get<IHistoryService>();
      // On success both dirty flags are cleared, so CanSave turns false and Close will not prompt
      // again.
      bool saveSucceeded = historyService.Update(this.HistoryItem.Model);
      if (saveSucceeded) {
        this.DataStore.IsDirty = false;
        this.HistoryItem.DataStore.IsDirty = false;
        // A clone is placed in the grid so the grid does not share the edited instance. It
        // replaces the original when that is still listed, otherwise it is appended, and it is
        // then selected.
        var item = (IHistoryItemViewModel)this.HistoryItem.Clone();
        if(this.Parent != null) {
          if(this.OriginalItemViewModel != null) {
            if (this.Parent.ItemViewModels.Contains(this.OriginalItemViewModel)) {
              this.Parent.ItemViewModels.Replace(this.OriginalItemViewModel, item);
            } else {
              this.Parent.ItemViewModels.Add(item);
            }
          } else {
            this.Parent.ItemViewModels.Add(item);
          }
          Parent.SelectedItemViewModel = item;
        }
     
        if(closeAfterSave) { this.Close(); }
        return true;
      } else {
        // On failure an error message is shown, the dirty flags stay set and false is returned.
        var mainvm = IoC.Get<IMainWindowViewModel>();
        mainvm.ShowDbUpdateErrorMessage();
      }
      return false;
    }

    public override void Close() {
      // Starting at None means nothing to save closes directly. Yes saves, No discards, and only
      // Cancel keeps the editor open.
      MessageBoxResult result = MessageBoxResult.None;
      if (this.CanSave()) {
        var mainvm = IoC.Get<IMainWindowViewModel>();
        result = mainvm.ShowSaveMessage(true);
        if (result == MessageBoxResult.Yes) {
          Save(false); //Implicit saving AND closing View/ Abbruch closes anway
        }
      }
      if (result != MessageBoxResult.Cancel)//Close no matter of what happened, except for "cancel"
        base.Close();
    }

    protected override void ExecutePrintCommand() {
      // Printing goes through a native backend helper. The callback answers every command with
      // "0:", and for "open_dlg_115" it also fills a mass selection from the passed parameter and
      // triggers its OK command.
      var backendVM = new Win222DummyBackendViewModel();
      BackendHelper backendHelper = backendVM.Helper;
      backendHelper.RegisterCustomCallback((string command, string param) => {
        if (command == "open_dlg_115") {
          var vm = IoC.Get<IMassSelectionViewModel>();
          vm.InitFromDocD115DatPtr(param);
          vm.TriggerOkCommand();
        }
        return "0:";
      });
      IDbContext backend = backendHelper.GetDbContext(21000, 222, "");
      // LfdNr must have a value. The supplied callback presses the print button on the backend
      // dialog, and the helper is disposed once PrintHistoryItem returns.
      historyService.PrintHistoryItem(this.DataStore.Model, backend, HistoryItem.LfdNr.Value, backendHelper, (object hlp) => {
        var helper = hlp as BackendHelper;
        helper?.CallBackend(222, (native, ptr) => {
          var dsa = native.dlg_button(ptr, backendVM.WIN_222_PUSHBUTTON_DRUCK.Id);
        }, "", false);
      });
      backendHelper.Dispose();
    }
    /// <summary>
    /// Subscribers are notified after the base close handling has finished.
    /// </summary>
    public override void OnClosed() {
      base.OnClosed();
      OnCloseEditorHandler?.Invoke(this, new EventArgs());
    }

    public IHistoricalOrderGridViewModel Parent { get; set; }
    public IHistoryItemViewModel OriginalItemViewModel { get; set; }

    #endregion

    public event EventHandler OnCloseEditorHandler;

    /// <summary>
    /// Stores the current category and subcategory pair through the category service and returns
    /// its success flag.
    /// </summary>
    private bool SaveKategory() {
      var srv = IoC.Get<ICategoryService>();
      return srv.SaveNewCat(HistoryItem.Kategorie, HistoryItem.UKategorie);
    }

    /// <summary>
    /// Queries again after the dialog so that HasReportingData reflects records added or removed
    /// there.
    /// </summary>
    private void ShowMeldeDaten() {
      DataReportingInputViewModel.ShowDataReporting(this.HistoryItem.Model,this.AAccount, this.IsDebit );
      this.HasReportingData = this.dataReportingService.GetByHistOrder(DataStore.Model, this.AAccount).Count() > 0;
    }

    /// <summary>
    /// Builds an item for the linked statement entry, loads its split entries by lfdnr, alias and
    /// booking date, and shows the details dialog for the current user. lfdnr and BuDat must have
    /// values.
    /// </summary>
    private void ShowAuszug() {
      var subModel = IoC.Get<ITransactionVolumeItemViewModel>();
      subModel.InitFromModel(this.TransactionVolume);
      subModel.SubItemViewModels.AddRange(IoC.Get<ISplitEntryService>().GetSplitEntriesForSpecificTransactionVolume<ISplitEntryItemViewModel>(subModel.lfdnr.Value, subModel.Alias, subModel.BuDat.Value, ConvertTransactionSubItemMethod));
      var us = IoC.Get<IUserService>();
      var user = us.GetCurrentUser();
      var detailsVM = IoC.Get<ITransactionVolumeDetailsViewModel>();
      detailsVM.Init(subModel, user);
      IoC.Get<IMainWindowViewModel>().ShowDialog("Kontoauszug", detailsVM);
    }
    /// <summary>
    /// Conversion delegate used by the split-entry query: each model gets its own item view model
    /// from IoC.
    /// </summary>
    protected ISplitEntryItemViewModel ConvertTransactionSubItemMethod(ISplitEntry model) {
      var tsi = IoC.Get<ISplitEntryItemViewModel>();
      tsi.InitFromModel(model);
      return tsi;
    }
    private MyModus GetModus() {
      // MyModus starts with IsInternational and IsSepa true, and these defaults remain when
      // TxtSchl is empty.
      var modus = new MyModus();
      if(!string.IsNullOrEmpty(this.HistoryItem.TxtSchl)) {
        var txtschluessel = Convert.ToInt32(this.HistoryItem.TxtSchl);
        modus.IsDebit = txtschluessel < 60;
        // The switch key joins TxtSchl and Jahr. "51e" only sets IsInternational and leaves IsSepa
        // at true. The numeric cases match only when Jahr adds nothing to the key, and any other
        // key clears both flags.
        switch(this.HistoryItem.TxtSchl + this.HistoryItem.Jahr ) {
          case "51e":
            modus.IsInternational = true;
            break;
          case "66":
          case "16":
          case "67":
          case "17":
          case "68":
          case "18":
          case "69":
            modus.IsInternational = true;
            modus.IsSepa = true;
            break;
          default:
            modus.IsInternational = false;
            modus.IsSepa = false;
            break;
        }
      }

      // Account data then overrides the key: a national entry with an IBAN and no positive account
      // number becomes international, and an international one with a positive EKtoNr and no IBAN
      // becomes national. IsSepa is left unchanged.
      if (modus.IsNational) {
        if(!string.IsNullOrEmpty(this.HistoryItem.EIBAN) && (!this.HistoryItem.EKtoNr.HasValue || this.HistoryItem.EKtoNr == 0)) {
          modus.IsInternational = true;
        }
      } else if(this.HistoryItem.EKtoNr > 0 && string.IsNullOrEmpty(this.HistoryItem.EIBAN)) {
        modus.IsInternational = false;
      }
      return modus;
    }
    /// <summary>
    /// Holds three settable flags; IsCredit, IsNational and IsSepaDebit are derived from them on
    /// each read.
    /// </summary>
    public class MyModus {
      public bool IsDebit { get; set; }
      public bool IsCredit => !IsDebit;
      public bool IsInternational { get; set; } = true;
      public bool IsNational => !IsInternational;
      public bool IsSepa { get; set; } = true;
      public bool IsSepaDebit => IsSepa && IsDebit;
    }
    /// <summary>
    /// Set raises change notification so that bound captions and command states are evaluated
    /// again.
    /// </summary>
    public MyModus Modus {
      get {
        return modus;
      }
      set {
        Set(ref modus, value);
      }
    }
    public bool MoreDataVisible {
      get { return moreDataVisible; }
      set { Set(ref moreDataVisible, value); }
    }
    #region Auffälligkeiten Variablen

    public bool IsBelegNrVisible {
      get { return isBelegNrVisible; }
      set { Set(ref isBelegNrVisible, value); }
    }
    public bool IsAbwKndVisible {
      get { return isAbwKndVisisble; }
      set { Set(ref isAbwKndVisisble, value); }
    }
    public bool IsKategoryVisible {
      get { return isKategoryVisible; }
      set { Set(ref isKategoryVisible, value); }
    }
    public bool IsFibuVisible {
      get { return isFibuVisible; }
      set { Set(ref isFibuVisible, value); }
    }
    public bool IsSkontoVisible {
      get { return isSkontoVisible; }
      set { Set(ref isSkontoVisible, value); }
    }
    public bool IsOrderGrpVisible {
      get { return isOrderGrpVisible; }
      set { Set(ref isOrderGrpVisible, value); }
    }
    public bool MedaVisible {
      get { return medaVisible; }
      set { Set(ref medaVisible, value); }
    }
    /// <summary>
    /// Refreshed in InitFromModel and again after the reporting dialog closes.
    /// </summary>
    public bool HasReportingData {
      get { return hasReportingData; }
      set { Set(ref hasReportingData, value); }
    }
    #endregion
  }
}
