/*
 * Shows a stored foreign payment order in a docking panel and decides which of its sections and
 * actions are available. Assigning HistoryItem runs InitFromModel, which sets the panel title,
 * checks whether reporting data already exists for the order and its applicant account, and
 * switches to SepaModus for SEPA items. The constructor first copies per-user settings into
 * visibility flags, installs DefaultModus and reads the reporting threshold from a text entry.
 * Related accounts, the bank and the order group are fetched from services on first access and
 * cached in fields. The reporting command opens the reporting input and then checks again for
 * stored reporting data.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Models;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.PaymentOrder.ReportingData;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered so that each resolution of the interface from the container creates a new editor.
    /// </summary>
    [IoCRegistration(typeof(IForeignHistoricalOrderEditorViewModel), IoCInstantiationType.Instance)]
    public class ForeignHistoricalOrderEditorViewModel : DockingViewModel<IForeignHistory>, IForeignHistoricalOrderEditorViewModel
    {
        /// <summary>
        /// Raised from OnClosed after the base close handling has run.
        /// </summary>
        public event EventHandler OnCloseEditorHandler;

        private DelegateCommand closeCommand;
        /// <summary>
        /// Created on first access and kept; it can always execute.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return closeCommand ?? (closeCommand = new DelegateCommand(Close, () => true));
            }
        }

        private DelegateCommand showMeldeDatenCommand;

        /// <summary>
        /// Executability comes from CanShowMeldeDaten, which reads HasReportingData, MedaVisible
        /// and the order's euro amount.
        /// </summary>
        public ICommand ShowMeldeDatenCommand
        {
            get
            {
                return showMeldeDatenCommand ?? (showMeldeDatenCommand = new DelegateCommand(ShowMeldeDaten, CanShowMeldeDaten));
            }
        }

        /// <summary>
        /// Existing reporting data always allows opening. Otherwise the feature must be enabled and
        /// the euro amount must reach minReport. For example, with minReport 12500 an amount of
        /// 15000 allows it, 10000 does not, and a missing amount never does.
        /// </summary>
        private bool CanShowMeldeDaten()
        {
            if (HasReportingData)
            {
                return true;
            }
            if (!MedaVisible)
            {
                return false;
            }
            if (HistoryItem.HisEurGeg.HasValue)
            {
                return HistoryItem.HisEurGeg.Value >= minReport;
            }
            return false;
        }
                
        /// <summary>
        /// Starts collapsed.
        /// </summary>
        private bool groupsCollapsed = true;
        public bool GroupsCollapsed
        {
            get { return groupsCollapsed; }
            set { Set(ref groupsCollapsed, value, "GroupsCollapsed"); }
        }

        public IForeignHistoricalOrderGridViewModel Parent { get; set; }

        private IApplicantAccount aAccount;
        /// <summary>
        /// Looked up by the order's HisAbsId on first access. A null result is not cached, so the
        /// lookup repeats on every read until it finds an account.
        /// </summary>
        public IApplicantAccount AAccount
        {
            get
            {
                if (aAccount == null)
                {
                    var service = IoC.Get<IApplicantAccountService>();
                    aAccount = service.GetByAlias(HistoryItem.HisAbsId);
                }
                return aAccount;
            }
        }

        private IApplicantAccount feesAccount;

        /// <summary>
        /// Loaded only when HisKtoGeb holds a value above zero. Otherwise the getter returns
        /// whatever is cached, which is null until a load has succeeded.
        /// </summary>
        public IApplicantAccount FeesAccount
        {
            get
            {
                if (HistoryItem.HisKtoGeb.HasValue)
                {
                    if (HistoryItem.HisKtoGeb.Value > 0 && feesAccount == null)
                    {
                        var service = IoC.Get<IApplicantAccountService>();
                        feesAccount = service.GetAccountByKtoNr(HistoryItem.HisKtoGeb.Value);
                    }
                }
                return feesAccount;
            }
        }
        private IBank aBank;
        /// <summary>
        /// HisAbsSw is treated as the bank's integer key. A non-numeric value skips the service
        /// call and leaves the result null.
        /// </summary>
        public IBank ABank
        {
            get
            {
                if (aBank == null)
                {
                    int pk;
                    if (int.TryParse(HistoryItem.HisAbsSw, out pk))
                    {
                        var service = IoC.Get<IBankService>();
                        aBank = service.GetByPK(pk);
                    }
                }
                return aBank;
            }
        }
        private double labelMinWidth;

        /// <summary>
        /// Only grows: with 80 stored, a later 60 is ignored and 95 replaces it and raises the
        /// change notification.
        /// </summary>
        public double LabelMinWidth
        {
            get { return labelMinWidth; }
            set
            {
                if (labelMinWidth < value)
                {
                    labelMinWidth = value;
                    RaisePropertyChanged(() => LabelMinWidth);
                }
            }
        }

        private double actualMaxWidth;
        /// <summary>
        /// Also only grows, and each increase is copied into LabelMinWidth so the label width keeps
        /// up with the widest measured value.
        /// </summary>
        public double ActualMaxWidth
        {
            get { return actualMaxWidth; }
            set
            {
                if (actualMaxWidth < value)
                {
                    actualMaxWidth = value;
                    LabelMinWidth = actualMaxWidth;
                    RaisePropertyChanged(() => ActualMaxWidth);
                }
            }
        }
        /// <summary>
        /// True when the order type string contains "L" anywhere. An empty or null type is never a
        /// debit.
        /// </summary>
        public bool IsDebit
        {
            get
            {
                return !string.IsNullOrEmpty(HistoryItem.Typ) && HistoryItem.Typ.Contains("L");
            }
        }
        private IForeignHistoryItemViewModel historyItem;

        public IForeignHistoryItemViewModel HistoryItem
        {
            get { return historyItem; }
            // The field is assigned before InitFromModel runs, because InitFromModel and the
            // account lookups it triggers read HistoryItem rather than the model argument. A null
            // value would throw when its Model is read.
            set
            {
                Set(ref historyItem, value, "HistoryItem");
                InitFromModel(historyItem.Model);
            }
        }

        public IForeignHistoryItemViewModel OriginalItemViewModel { get; set; }

        private bool isBelegNrVisible;
        public bool IsBelegNrVisible
        {
            get { return isBelegNrVisible; }
            set { Set(ref isBelegNrVisible, value, "IsBelegNrVisible"); }
        }

        private bool isOrderGrpVisible;
        public bool IsOrderGrpVisible
        {
            get { return isOrderGrpVisible; }
            set { Set(ref isOrderGrpVisible, value, "IsOrderGrpVisible"); }
        }

        private bool medaVisible;
        public bool MedaVisible
        {
            get { return medaVisible; }
            set { Set(ref medaVisible, value, "MedaVisible"); }
        }

        private bool foreignCustomerIdVisible;
        public bool ForeignCustomerIdVisible
        {
            get { return foreignCustomerIdVisible; }
            set { Set(ref foreignCustomerIdVisible, value, "ForeignCustomerIdVisible"); }
        }

        private bool hasReportingData;
        public bool HasReportingData
        {
            get { return hasReportingData; }
            set { Set(ref hasReportingData, value, "HasReportingData"); }
        }

        private IDataReportingService dataReportingService;
        private IForeignCustomerAccountsService foreignCustomerAccountService;
        private IForeignOrderGroupService foreignOrderGroupService;
        private ITextService textService;

        /// <summary>
        /// Creates a fresh panel id with an empty caption. Services are resolved once here and kept
        /// for the editor's lifetime.
        /// </summary>
        public ForeignHistoricalOrderEditorViewModel() : base(Guid.NewGuid(), "", DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
        {
            dataReportingService = IoC.Get<IDataReportingService>();
            foreignCustomerAccountService = IoC.Get<IForeignCustomerAccountsService>();
            foreignOrderGroupService = IoC.Get<IForeignOrderGroupService>();
            textService = IoC.Get<ITextService>();

            var settingsService = IoC.Get<ISettingsService>();
            var settings = settingsService.GetSettingsCurrentUser();
            // These flags are read only at construction, so a settings change does not reach an
            // open editor.
            IsOrderGrpVisible = settings.IsOrderGrpEnabled();
            IsBelegNrVisible = settings.IsBelegNrEnabled();
            MedaVisible = settings.IsMedaEnabled();
            ForeignCustomerIdVisible = settings.IsForeignCustomerIdEnabled();

            // Must be set before a HistoryItem is assigned, since InitFromModel only replaces it
            // for SEPA items.
            Modus = new DefaultModus(this);

            var text = textService.GetByPK(MinReportTextKey);
            if (text != null)
            {
                // If the text is missing, minReport keeps its initial 0. If parsing fails,
                // TryParse writes 0 into it. Either way any non-negative amount then meets the
                // threshold.
                decimal.TryParse(text.TextValue, out minReport);
            }
        }

        /// <summary>
        /// True only for a present value greater than zero.
        /// </summary>
        private static bool HasValue(int? optional)
        {
            return optional != null && optional.Value > 0;
        }

        public override void InitFromModel(IForeignHistory model)
        {
            base.InitFromModel(model);
            // The title joins the caption with the order's running number, separated by a space.
            DisplayName = string.Format("{0} {1}", Captions.AHis_Title, HistoryItem.HisLfd);
            // AAccount is loaded lazily here, so this is the point where the applicant account is
            // first fetched.
            HasReportingData = dataReportingService.GetByAzvHistOrder(DataStore.Model, AAccount).Count() > 0;

            //SEPA
            if (HistoryItem.IsSepa)
            {
                // For non-SEPA items the mode installed earlier is kept unchanged.
                Modus = new SepaModus();
            }
        }

        private const int MinReportTextKey = 23001;
        private decimal minReport = 0.0m;

        /// <summary>
        /// After the reporting input returns, the stored reporting data is queried again so
        /// CanShowMeldeDaten sees newly saved entries.
        /// </summary>
        private void ShowMeldeDaten()
        {
            DataReportingInputViewModel.ShowDataReporting(HistoryItem.Model, AAccount, IsDebit);
            HasReportingData = dataReportingService.GetByAzvHistOrder(DataStore.Model, AAccount).Count() > 0;
        }

        public override void OnClosed()
        {
            base.OnClosed();
            if (OnCloseEditorHandler != null)
            {
                OnCloseEditorHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises a change notification on replacement, so the whole set of visibility flags
        /// switches at once.
        /// </summary>
        public IModus Modus
        {
            get { return modus; }
            set { Set(ref modus, value, "Modus"); }
        }

        /// <summary>
        /// Scans every foreign customer account and takes the first one whose bank id and account
        /// number both match the order's recipient fields. A null result is not cached.
        /// </summary>
        public IForeignCustomerAccounts EmpAccount
        {
            get {
                if (empAccount == null)
                {
                    empAccount = foreignCustomerAccountService.GetAll().Where(x => x.BanId == HistoryItem.HisEmpId && x.BanKonto == HistoryItem.HisEmpKt).FirstOrDefault();
                }
                return empAccount;
            }
        }

        /// <summary>
        /// Requires HisGrp to hold a value; reading Value of an empty nullable throws
        /// InvalidOperationException.
        /// </summary>
        public IForeignOrderGroup ForeignOrderGroup
        {
            get {
                if (foreignOrderGroup == null)
                {
                    foreignOrderGroup = foreignOrderGroupService.GetByPK(HistoryItem.HisGrp.Value);
                }
                return foreignOrderGroup;
            }
        }

        /// <summary>
        /// Visibility flags for the editor's sections, grouped so that one Modus assignment
        /// switches them together.
        /// </summary>
        public interface IModus
        {
            bool FeesVisible { get; }
            bool DestinationCountryVisible { get; }
            bool RateVisible { get; }
            bool ExchangeValueVisible { get; }
            bool OrderGrpVisible { get; }
            bool BelegNrVisible { get; }
            bool MoreDataVisible { get; }
            bool MedaVisible { get; }
        }

        private IModus modus;
        private IForeignCustomerAccounts empAccount;
        private IForeignOrderGroup foreignOrderGroup;

        /// <summary>
        /// Hides every section, used for SEPA orders.
        /// </summary>
        private class SepaModus : IModus
        {
            public bool FeesVisible
            {
                get { return false; }
            }

            public bool DestinationCountryVisible
            {
                get { return false; }
            }

            public bool RateVisible
            {
                get { return false; }
            }

            public bool ExchangeValueVisible
            {
                get { return false; }
            }

            public bool OrderGrpVisible
            {
                get { return false; }
            }

            public bool BelegNrVisible
            {
                get { return false; }
            }

            public bool MoreDataVisible
            {
                get { return false; }
            }

            public bool MedaVisible
            {
                get { return false; }
            }
        }

        /// <summary>
        /// Shows fees, destination country, rate, exchange value and more-data sections
        /// unconditionally. Order group, document number and reporting visibility are forwarded
        /// from the owning editor.
        /// </summary>
        private class DefaultModus : IModus
        {
            private ForeignHistoricalOrderEditorViewModel vm;

            public bool FeesVisible
            {
                get { return true; }
            }

            public bool DestinationCountryVisible
            {
                get { return true; }
            }

            public bool RateVisible
            {
                get { return true; }
            }

            public bool ExchangeValueVisible
            {
                get { return true; }
            }

            public DefaultModus(ForeignHistoricalOrderEditorViewModel vm)
            {
                this.vm = vm;
            }

            public bool OrderGrpVisible
            {
                // Reads the editor's flag on each access, so the current value is used rather than
                // a copy taken at construction.
                get { return vm.IsOrderGrpVisible; }
            }

            public bool BelegNrVisible
            {
                get { return vm.IsBelegNrVisible; }
            }

            public bool MedaVisible
            {
                get { return vm.MedaVisible; }
            }

            public bool MoreDataVisible
            {
                get { return true; }
            }
        }
    }
}
