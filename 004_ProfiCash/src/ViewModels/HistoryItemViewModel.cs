/*
 * Wraps one IHistory record for display and editing. Each record field is mirrored by a property
 * that reads from the model held in DataStore. Writes go back through DataStore.SetData only when
 * a model exists and the value differs. On top of these sit derived display texts: a joined
 * purpose text, a recurrence text and an order type looked up through ITextService, and an order
 * group name fetched from IOrderGroupService. The group name and order type are looked up lazily
 * and cached in fields, while the recurrence text is rebuilt on every read. InitFromModel must run
 * before derived properties get change notifications, because it attaches the handler that
 * re-raises them when their source fields change.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System;
using System.ComponentModel;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered as transient, so each resolution of IHistoryItemViewModel yields a fresh instance
    /// with its own empty caches.
    /// </summary>
    [IoCRegistration(typeof(IHistoryItemViewModel), IoCInstantiationType.Transient)]
    public class HistoryItemViewModel : BaseItemViewModel<IHistory>, IHistoryItemViewModel
    {
        /// <summary>
        /// Text number handed to ITextService.GetByNr when building the recurrence text in
        /// Wiederkehrend.
        /// </summary>
        private const int TurnusTextId = 10000;
        /// <summary>
        /// Backing field for PurpCodeText; it does not come from the model and starts as null.
        /// </summary>
        private string purpCodeText;
        /// <summary>
        /// Cache for the group name; null means not yet computed, while an empty string is a cached
        /// result for a missing or zero group.
        /// </summary>
        private string grpname = null;
        #region Properties
        /// <summary>
        /// Cache for Typ; it stays null until the first read, and a read retries the lookup
        /// whenever the previous lookup returned null.
        /// </summary>
        private string orderType = null;
        /// <summary>
        /// Read-only; each read delegates to GetGruppenName, so the first access may trigger a
        /// service lookup.
        /// </summary>
        public string AuftrGruppe { get => GetGruppenName();
        }
        /// <summary>
        /// Resolves the display name of the order group referenced by Gruppe and stores it in
        /// grpname on every path, so the service is asked at most once per instance and later reads
        /// return the stored value.
        /// </summary>
        private string GetGruppenName()
        {
            if( grpname != null)
            {
                return grpname;
            }
            // A null Gruppe is treated like 0 and gives an empty name.
            if (Gruppe == null || Gruppe == 0)
            {
                return grpname = "";
            }
            // The service is located through Caliburn.Micro's static IoC container on the uncached
            // call rather than injected.
            IOrderGroupService o = IoC.Get<IOrderGroupService>();
            IOrderGroup order = o.GetByPK((int)Gruppe);
            // Prefers the group's Name and falls back to its number when Name is empty, e.g. a
            // group with Name "" and Nr 7 gives "7"; a key with no group gives an empty string.
            grpname = (order != null) ? ((order.Name.Length > 0) ? order.Name : order.Nr.ToString()) : "";
            return grpname;
        }

        /// <summary>
        /// Runs the base initialisation first, then subscribes the handler that keeps derived
        /// properties in step with their source fields.
        /// </summary>
        public override void InitFromModel(IHistory model)
        {
            base.InitFromModel(model);
            PropertyChanged += OnPropertyChanged;
        }

        #region Events
        /// <summary>
        /// Maps a changed source property to the derived property whose displayed value depends on
        /// it, so bindings to Zweck, Wiederkehrend and Typ refresh; any other property name is
        /// ignored.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            switch (propertyChangedEventArgs.PropertyName)
            {
                // Only the first four purpose lines feed Zweck, so only they trigger its
                // notification.
                case nameof(Zweck1):
                case nameof(Zweck2):
                case nameof(Zweck3):
                case nameof(Zweck4):
                    RaisePropertyChanged(nameof(Zweck));
                    break;

                case nameof(Turnus):
                    RaisePropertyChanged(nameof(Wiederkehrend));
                    break;

                case nameof(TxtSchl):
                    RaisePropertyChanged(nameof(Typ));
                    break;
            }
        }

        #endregion Events

        /// <summary>
        /// Shortcut to the model held by the base class's DataStore; it may be null, which every
        /// mirrored getter handles with the null-conditional operator.
        /// </summary>
        public IHistory Model => DataStore.Model;

        /// <summary>
        /// Maps the text key TxtSchl to an order type text through ITextService on first read and
        /// caches the result in orderType.
        /// </summary>
        public string Typ
        {
            get
            {
                if (orderType == null)
                {
                    ITextService textService = IoC.Get<ITextService>();
                    orderType = textService.GetOrderTypeByTxtKey(TxtSchl);
                }
                return orderType;
            }
        }

        /// <summary>
        /// Builds the recurrence label from the text list for TurnusTextId. The list is read on
        /// every access. While the result is still empty, the current text becomes the fallback.
        /// Any text whose KeyField equals Turnus replaces it, so the last match wins.
        /// </summary>
        public string Wiederkehrend
        {
            get
            {
                ITextService textService = IoC.Get<ITextService>();
                var textList = textService.GetByNr(TurnusTextId, 5);
                string retVal = "";
                foreach (IText txt in textList)
                {
                    if (retVal == "")
                    {
                        retVal = txt.TextValue;
                    }
                    retVal = txt.KeyField == Turnus ? txt.TextValue : retVal;
                }
                // Drops the first three characters, then surrounding parentheses and blanks, e.g.
                // "xy (abc)" gives "(abc)" and then "abc"; an empty list or a text shorter than
                // three characters makes Substring throw.
                retVal = retVal.Substring(3).Trim(')').Trim('(').Trim();
                // The pattern match on bool? succeeds only when a value is present and true; null
                // and false leave the text without the caption prefix.
                if (bank_vw is true)
                {
                    retVal = Captions.PaymentOrders_BankVW + " " + retVal;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Trims each of the first four purpose lines, joins them with newlines and strips only the
        /// outer newlines. Null lines concatenate as empty, e.g. " A ", null, "B", null gives
        /// "A\n\nB", keeping the inner blank line.
        /// </summary>
        public string Zweck => (Zweck1?.Trim() + "\n" + Zweck2?.Trim() + "\n" + Zweck3?.Trim() + "\n" + Zweck4?.Trim()).Trim('\n');

        /// <summary>
        /// Plain notifying property; setting an equal value raises no change event.
        /// </summary>
        public string PurpCodeText
        {
            get { return this.purpCodeText; }
            set
            {
                if (this.purpCodeText != value)
                {
                    this.purpCodeText = value;
                    // Uses the expression-based overload, so the property name is taken from the
                    // lambda.
                    this.RaisePropertyChanged(() => this.PurpCodeText);
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// Parameterless so the container can create instances; the model is supplied later through
        /// InitFromModel.
        /// </summary>
        public HistoryItemViewModel()
        {
        }

        #region IHistoryItem Properties

        /// <summary>
        /// Each mirrored property below follows one pattern. The getter returns null when no model
        /// is loaded. The setter ignores writes without a model and skips equal values, comparing
        /// nullable value types with Nullable.Equals and strings with object.Equals, before routing
        /// the change through DataStore.SetData.
        /// </summary>
        public long? LfdNr { get => Model?.LfdNr; set { if (Model != null && !Model.LfdNr.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.LfdNr, value); } } }
        public string AAlias { get => Model?.AAlias; set { if (Model != null && !object.Equals(Model?.AAlias, value)) { DataStore.SetData(this, () => DataStore.Model.AAlias, value); } } }
        public int? ABLZ { get => Model?.ABLZ; set { if (Model != null && !Model.ABLZ.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.ABLZ, value); } } }
        public long? AKtoNr { get => Model?.AKtoNr; set { if (Model != null && !Model.AKtoNr.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.AKtoNr, value); } } }
        public string EName { get => Model?.EName; set { if (Model != null && !object.Equals(Model?.EName, value)) { DataStore.SetData(this, () => DataStore.Model.EName, value); } } }
        public int? EBLZ { get => Model?.EBLZ; set { if (Model != null && !Model.EBLZ.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.EBLZ, value); } } }
        public long? EKtoNr { get => Model?.EKtoNr; set { if (Model != null && !Model.EKtoNr.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.EKtoNr, value); } } }
        public string Zweck1 { get => Model?.Zweck1; set { if (Model != null && !object.Equals(Model?.Zweck1, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck1, value); } } }
        public string Zweck2 { get => Model?.Zweck2; set { if (Model != null && !object.Equals(Model?.Zweck2, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck2, value); } } }
        public decimal? Betrag { get => Model?.Betrag; set { if (Model != null && !Model.Betrag.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.Betrag, value); } } }
        /// <summary>
        /// Uses a null-conditional form of the check; Model is already known to be non-null here,
        /// so it behaves like the plain Equals test used elsewhere.
        /// </summary>
        public DateTime? faellig { get => Model?.faellig; set { if (Model != null && !Model?.faellig.Equals(value) == true) { DataStore.SetData(this, () => DataStore.Model.faellig, value); } } }
        /// <summary>
        /// Turnus is compared with the KeyField of each text in Wiederkehrend, and a change to it
        /// re-raises that property through OnPropertyChanged.
        /// </summary>
        public string Turnus { get => Model?.Turnus; set { if (Model != null && !object.Equals(Model?.Turnus, value)) { DataStore.SetData(this, () => DataStore.Model.Turnus, value); } } }
        public int? Gruppe { get => Model?.Gruppe; set { if (Model != null && !Model.Gruppe.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.Gruppe, value); } } }
        /// <summary>
        /// A change here re-raises Typ through OnPropertyChanged.
        /// </summary>
        public string TxtSchl { get => Model?.TxtSchl; set { if (Model != null && !object.Equals(Model?.TxtSchl, value)) { DataStore.SetData(this, () => DataStore.Model.TxtSchl, value); } } }
        public string Jahr { get => Model?.Jahr; set { if (Model != null && !object.Equals(Model?.Jahr, value)) { DataStore.SetData(this, () => DataStore.Model.Jahr, value); } } }
        public decimal? Brutto { get => Model?.Brutto; set { if (Model != null && !Model.Brutto.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.Brutto, value); } } }
        public decimal? Skontopro { get => Model?.Skontopro; set { if (Model != null && !Model.Skontopro.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.Skontopro, value); } } }
        public decimal? Skontoabs { get => Model?.Skontoabs; set { if (Model != null && !Model.Skontoabs.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.Skontoabs, value); } } }
        public string Zweck3 { get => Model?.Zweck3; set { if (Model != null && !object.Equals(Model?.Zweck3, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck3, value); } } }
        public string Zweck4 { get => Model?.Zweck4; set { if (Model != null && !object.Equals(Model?.Zweck4, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck4, value); } } }
        /// <summary>
        /// Purpose lines from the fifth on are mirrored like the others but are not part of Zweck.
        /// </summary>
        public string Zweck5 { get => Model?.Zweck5; set { if (Model != null && !object.Equals(Model?.Zweck5, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck5, value); } } }
        public string Zweck6 { get => Model?.Zweck6; set { if (Model != null && !object.Equals(Model?.Zweck6, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck6, value); } } }
        public string Zweck7 { get => Model?.Zweck7; set { if (Model != null && !object.Equals(Model?.Zweck7, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck7, value); } } }
        public string Zweck8 { get => Model?.Zweck8; set { if (Model != null && !object.Equals(Model?.Zweck8, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck8, value); } } }
        public string Zweck9 { get => Model?.Zweck9; set { if (Model != null && !object.Equals(Model?.Zweck9, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck9, value); } } }
        public string Zweck10 { get => Model?.Zweck10; set { if (Model != null && !object.Equals(Model?.Zweck10, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck10, value); } } }
        public string Zweck11 { get => Model?.Zweck11; set { if (Model != null && !object.Equals(Model?.Zweck11, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck11, value); } } }
        public string Zweck12 { get => Model?.Zweck12; set { if (Model != null && !object.Equals(Model?.Zweck12, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck12, value); } } }
        public string Zweck13 { get => Model?.Zweck13; set { if (Model != null && !object.Equals(Model?.Zweck13, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck13, value); } } }
        public string Zweck14 { get => Model?.Zweck14; set { if (Model != null && !object.Equals(Model?.Zweck14, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck14, value); } } }
        public string Absname { get => Model?.Absname; set { if (Model != null && !object.Equals(Model?.Absname, value)) { DataStore.SetData(this, () => DataStore.Model.Absname, value); } } }
        public string Empname { get => Model?.Empname; set { if (Model != null && !object.Equals(Model?.Empname, value)) { DataStore.SetData(this, () => DataStore.Model.Empname, value); } } }
        public int? Jobnr { get => Model?.Jobnr; set { if (Model != null && !Model.Jobnr.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.Jobnr, value); } } }
        public decimal? Summe { get => Model?.Summe; set { if (Model != null && !Model.Summe.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.Summe, value); } } }
        public string BelegNr { get => Model?.BelegNr; set { if (Model != null && !object.Equals(Model?.BelegNr, value)) { DataStore.SetData(this, () => DataStore.Model.BelegNr, value); } } }
        public DateTime? UmsBuDat { get => Model?.UmsBuDat; set { if (Model != null && !Model?.UmsBuDat.Equals(value) == true) { DataStore.SetData(this, () => DataStore.Model.UmsBuDat, value); } } }
        public int? UmsZeit { get => Model?.UmsZeit; set { if (Model != null && !Model.UmsZeit.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.UmsZeit, value); } } }
        public long? UmsLfdnr { get => Model?.UmsLfdnr; set { if (Model != null && !Model.UmsLfdnr.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.UmsLfdnr, value); } } }
        public int? SplLfdnr { get => Model?.SplLfdnr; set { if (Model != null && !Model.SplLfdnr.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.SplLfdnr, value); } } }
        public string Kategorie { get => Model?.Kategorie; set { if (Model != null && !object.Equals(Model?.Kategorie, value)) { DataStore.SetData(this, () => DataStore.Model.Kategorie, value); } } }
        public string UKategorie { get => Model?.UKategorie; set { if (Model != null && !object.Equals(Model?.UKategorie, value)) { DataStore.SetData(this, () => DataStore.Model.UKategorie, value); } } }
        public string Fibu { get => Model?.Fibu; set { if (Model != null && !object.Equals(Model?.Fibu, value)) { DataStore.SetData(this, () => DataStore.Model.Fibu, value); } } }
        public decimal? Mwstpro { get => Model?.Mwstpro; set { if (Model != null && !Model.Mwstpro.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.Mwstpro, value); } } }
        public decimal? Mwstabs { get => Model?.Mwstabs; set { if (Model != null && !Model.Mwstabs.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.Mwstabs, value); } } }
        public decimal? Netto { get => Model?.Netto; set { if (Model != null && !Model.Netto.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.Netto, value); } } }
        public string EFibu { get => Model?.EFibu; set { if (Model != null && !object.Equals(Model?.EFibu, value)) { DataStore.SetData(this, () => DataStore.Model.EFibu, value); } } }
        public string AFibu { get => Model?.AFibu; set { if (Model != null && !object.Equals(Model?.AFibu, value)) { DataStore.SetData(this, () => DataStore.Model.AFibu, value); } } }
        public string StFibu { get => Model?.StFibu; set { if (Model != null && !object.Equals(Model?.StFibu, value)) { DataStore.SetData(this, () => DataStore.Model.StFibu, value); } } }
        public string SkFibu { get => Model?.SkFibu; set { if (Model != null && !object.Equals(Model?.SkFibu, value)) { DataStore.SetData(this, () => DataStore.Model.SkFibu, value); } } }
        public long? LfdNrIZV { get => Model?.LfdNrIZV; set { if (Model != null && !Model.LfdNrIZV.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.LfdNrIZV, value); } } }
        public string WKZ { get => Model?.WKZ; set { if (Model != null && !object.Equals(Model?.WKZ, value)) { DataStore.SetData(this, () => DataStore.Model.WKZ, value); } } }
        public string EIBAN { get => Model?.EIBAN; set { if (Model != null && !object.Equals(Model?.EIBAN, value)) { DataStore.SetData(this, () => DataStore.Model.EIBAN, value); } } }
        public string ESwift { get => Model?.ESwift; set { if (Model != null && !object.Equals(Model?.ESwift, value)) { DataStore.SetData(this, () => DataStore.Model.ESwift, value); } } }
        /// <summary>
        /// Read by Wiederkehrend to decide whether the bank caption is put in front of the
        /// recurrence text.
        /// </summary>
        public bool? bank_vw { get => Model?.bank_vw; set { if (Model != null && !Model.bank_vw.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.bank_vw, value); } } }
        public string AIBAN { get => Model?.AIBAN; set { if (Model != null && !object.Equals(Model?.AIBAN, value)) { DataStore.SetData(this, () => DataStore.Model.AIBAN, value); } } }
        public string ABIC { get => Model?.ABIC; set { if (Model != null && !object.Equals(Model?.ABIC, value)) { DataStore.SetData(this, () => DataStore.Model.ABIC, value); } } }
        public string Ref_Auftr { get => Model?.Ref_Auftr; set { if (Model != null && !object.Equals(Model?.Ref_Auftr, value)) { DataStore.SetData(this, () => DataStore.Model.Ref_Auftr, value); } } }
        public string Ref_Mandat { get => Model?.Ref_Mandat; set { if (Model != null && !object.Equals(Model?.Ref_Mandat, value)) { DataStore.SetData(this, () => DataStore.Model.Ref_Mandat, value); } } }
        /// <summary>
        /// Date properties use the same null-conditional equality check as faellig.
        /// </summary>
        public DateTime? Dat_Mandat { get => Model?.Dat_Mandat; set { if (Model != null && !Model?.Dat_Mandat.Equals(value) == true) { DataStore.SetData(this, () => DataStore.Model.Dat_Mandat, value); } } }
        public int? LS_Art { get => Model?.LS_Art; set { if (Model != null && !Model.LS_Art.Equals(value)) { DataStore.SetData(this, () => DataStore.Model.LS_Art, value); } } }
        public string VerwSchl { get => Model?.VerwSchl; set { if (Model != null && !object.Equals(Model?.VerwSchl, value)) { DataStore.SetData(this, () => DataStore.Model.VerwSchl, value); } } }
        public string abweichAG { get => Model?.abweichAG; set { if (Model != null && !object.Equals(Model?.abweichAG, value)) { DataStore.SetData(this, () => DataStore.Model.abweichAG, value); } } }
        public string abweichKnd { get => Model?.abweichKnd; set { if (Model != null && !object.Equals(Model?.abweichKnd, value)) { DataStore.SetData(this, () => DataStore.Model.abweichKnd, value); } } }
        #endregion IHistoryItem Properties
    }
}
