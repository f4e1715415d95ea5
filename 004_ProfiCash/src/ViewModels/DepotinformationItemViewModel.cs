/*
 * Exposes one IDepotinformation record held in the inherited DataStore as bindable properties.
 * Every field property reads straight from DataStore.Model and yields null while no model is
 * attached. Writes go through DataStore.SetData only when a model exists and the value actually
 * differs. A few read-only properties compute the purchase price and the gain or loss from the
 * stored sums. InitFromModel seeds the information list and selection, and Save passes the model
 * to the depot information service before letting the base class finish.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels;

/// <summary>
///     This ViewModel represents the data class DEPOTINFORMATION
/// </summary>
[IoCRegistration(typeof(IDepotinformationItemViewModel), IoCInstantiationType.PerRequest)]
public class DepotinformationItemViewModel : BaseItemViewModel<IDepotinformation>, IDepotinformationItemViewModel
{
    /// <summary>
    /// Backing store for InformationList, created on first access by that getter rather than here
    /// or in the constructor.
    /// </summary>
    private ObservableCollection<string> informationList;

    /// <summary>
    /// Does nothing; the record arrives later through InitFromModel, so until then each field
    /// getter returns null and each setter ignores what it is given.
    /// </summary>
    public DepotinformationItemViewModel()
    {
        //init class
    }

    #region Properties

    /// <summary>
    /// The same read and write pattern repeats for every field property below; only the type, the
    /// attributes and the model member differ.
    /// </summary>
    [Required]
    [MaxLength(35, 0)]
    public string ALIAS
    {
        // The null-conditional read lets bindings query the property before a model exists; they
        // get null instead of an exception.
        get { return DataStore.Model?.ALIAS; }
        // The two nested checks mean SetData runs only with a model present and a changed value,
        // so assigning the stored value again makes no SetData call at all.
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.ALIAS, value))
                    DataStore.SetData(this, () => DataStore.Model.ALIAS, value);
        }
    }

    /// <summary>
    /// For a long? the static Equals compares the boxed values, so null against null counts as
    /// unchanged and no write happens.
    /// </summary>
    [Required]
    [MaxLength(10, 0)]
    public long? LFDNR
    {
        get { return DataStore.Model?.LFDNR; }
        set
        {
            // The outer check has already ruled out a null model, so this line can read
            // DataStore.Model.LFDNR directly.
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.LFDNR, value))
                    DataStore.SetData(this, () => DataStore.Model.LFDNR, value);
        }
    }

    /// <summary>
    /// Boxed decimals compare by numeric value, so assigning 12.50m over a stored 12.5m counts as
    /// unchanged and skips SetData.
    /// </summary>
    [MaxLength(15, 2)]
    public decimal? GESAMTWERT
    {
        get { return DataStore.Model?.GESAMTWERT; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.GESAMTWERT, value))
                    DataStore.SetData(this, () => DataStore.Model.GESAMTWERT, value);
        }
    }

    /// <summary>
    /// String comparison here is ordinal and case-sensitive: "eur" over a stored "EUR" counts as a
    /// change, and "" over a stored null does too.
    /// </summary>
    [MaxLength(3, 0)]
    public string GESAMTWKZ
    {
        get { return DataStore.Model?.GESAMTWKZ; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.GESAMTWKZ, value))
                    DataStore.SetData(this, () => DataStore.Model.GESAMTWKZ, value);
        }
    }

    [MaxLength(8, 0)]
    public DateTime? STICHTAG
    {
        // DateTime? values compare by their full value, time of day included, so a date with a
        // different time counts as a change.
        get { return DataStore.Model?.STICHTAG; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.STICHTAG, value))
                    DataStore.SetData(this, () => DataStore.Model.STICHTAG, value);
        }
    }

    [MaxLength(35, 0)]
    public string WPNAME
    {
        get { return DataStore.Model?.WPNAME; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.WPNAME, value))
                    DataStore.SetData(this, () => DataStore.Model.WPNAME, value);
        }
    }

    [Required]
    [MaxLength(30, 0)]
    public string WPREFCODE
    {
        get { return DataStore.Model?.WPREFCODE; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.WPREFCODE, value))
                    DataStore.SetData(this, () => DataStore.Model.WPREFCODE, value);
        }
    }

    /// <summary>
    /// Same pattern for an int?; a null assignment over a stored number is a change and is written
    /// through.
    /// </summary>
    [Required]
    [MaxLength(1, 0)]
    public int? WPREFART
    {
        get { return DataStore.Model?.WPREFART; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.WPREFART, value))
                    DataStore.SetData(this, () => DataStore.Model.WPREFART, value);
        }
    }

    [MaxLength(15, 3)]
    public decimal? WPANZAHL
    {
        get { return DataStore.Model?.WPANZAHL; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.WPANZAHL, value))
                    DataStore.SetData(this, () => DataStore.Model.WPANZAHL, value);
        }
    }

    [MaxLength(15, 3)]
    public decimal? WPKURS
    {
        get { return DataStore.Model?.WPKURS; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.WPKURS, value))
                    DataStore.SetData(this, () => DataStore.Model.WPKURS, value);
        }
    }

    [MaxLength(3, 0)]
    public string KURSWKZ
    {
        get { return DataStore.Model?.KURSWKZ; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.KURSWKZ, value))
                    DataStore.SetData(this, () => DataStore.Model.KURSWKZ, value);
        }
    }

    [MaxLength(8, 0)]
    public DateTime? KURSDATUM
    {
        get { return DataStore.Model?.KURSDATUM; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.KURSDATUM, value))
                    DataStore.SetData(this, () => DataStore.Model.KURSDATUM, value);
        }
    }

    [MaxLength(15, 2)]
    public decimal? STCKZINS_N
    {
        get { return DataStore.Model?.STCKZINS_N; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.STCKZINS_N, value))
                    DataStore.SetData(this, () => DataStore.Model.STCKZINS_N, value);
        }
    }

    [MaxLength(3, 0)]
    public int? ZINSTAGE_N
    {
        get { return DataStore.Model?.ZINSTAGE_N; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.ZINSTAGE_N, value))
                    DataStore.SetData(this, () => DataStore.Model.ZINSTAGE_N, value);
        }
    }

    [MaxLength(3, 0)]
    public string ZINSWKZ_N
    {
        get { return DataStore.Model?.ZINSWKZ_N; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.ZINSWKZ_N, value))
                    DataStore.SetData(this, () => DataStore.Model.ZINSWKZ_N, value);
        }
    }

    [MaxLength(15, 2)]
    public decimal? STCKZINS_P
    {
        get { return DataStore.Model?.STCKZINS_P; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.STCKZINS_P, value))
                    DataStore.SetData(this, () => DataStore.Model.STCKZINS_P, value);
        }
    }

    [MaxLength(3, 0)]
    public int? ZINSTAGE_P
    {
        get { return DataStore.Model?.ZINSTAGE_P; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.ZINSTAGE_P, value))
                    DataStore.SetData(this, () => DataStore.Model.ZINSTAGE_P, value);
        }
    }

    [MaxLength(3, 0)]
    public string ZINSWKZ_P
    {
        get { return DataStore.Model?.ZINSWKZ_P; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.ZINSWKZ_P, value))
                    DataStore.SetData(this, () => DataStore.Model.ZINSWKZ_P, value);
        }
    }

    /// <summary>
    /// DEVKURS is one of the decimal fields carrying the attribute arguments 15 and 7; the setter
    /// pattern is unchanged.
    /// </summary>
    [MaxLength(15, 7)]
    public decimal? DEVKURS
    {
        get { return DataStore.Model?.DEVKURS; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.DEVKURS, value))
                    DataStore.SetData(this, () => DataStore.Model.DEVKURS, value);
        }
    }

    /// <summary>
    /// WPWERT is the current value that WPCHANGE_IN_EUR subtracts KAUFSUMME from.
    /// </summary>
    [MaxLength(15, 2)]
    public decimal? WPWERT
    {
        get { return DataStore.Model?.WPWERT; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.WPWERT, value))
                    DataStore.SetData(this, () => DataStore.Model.WPWERT, value);
        }
    }

    [MaxLength(3, 0)]
    public string WERTWKZ
    {
        get { return DataStore.Model?.WERTWKZ; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.WERTWKZ, value))
                    DataStore.SetData(this, () => DataStore.Model.WERTWKZ, value);
        }
    }

    [MaxLength(36, 0)]
    public string CODEWORT
    {
        get { return DataStore.Model?.CODEWORT; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.CODEWORT, value))
                    DataStore.SetData(this, () => DataStore.Model.CODEWORT, value);
        }
    }

    [MaxLength(3, 0)]
    public string DEPOTWKZ
    {
        get { return DataStore.Model?.DEPOTWKZ; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.DEPOTWKZ, value))
                    DataStore.SetData(this, () => DataStore.Model.DEPOTWKZ, value);
        }
    }

    [MaxLength(3, 0)]
    public int? WPART
    {
        get { return DataStore.Model?.WPART; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.WPART, value))
                    DataStore.SetData(this, () => DataStore.Model.WPART, value);
        }
    }

    [MaxLength(1, 0)]
    public int? ABRECHART
    {
        get { return DataStore.Model?.ABRECHART; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.ABRECHART, value))
                    DataStore.SetData(this, () => DataStore.Model.ABRECHART, value);
        }
    }

    [MaxLength(2, 0)]
    public string LAGERLAND
    {
        get { return DataStore.Model?.LAGERLAND; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.LAGERLAND, value))
                    DataStore.SetData(this, () => DataStore.Model.LAGERLAND, value);
        }
    }

    [MaxLength(2, 0)]
    public int? VERWAHRART
    {
        get { return DataStore.Model?.VERWAHRART; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.VERWAHRART, value))
                    DataStore.SetData(this, () => DataStore.Model.VERWAHRART, value);
        }
    }

    [MaxLength(5, 0)]
    public int? BRANCHE
    {
        get { return DataStore.Model?.BRANCHE; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.BRANCHE, value))
                    DataStore.SetData(this, () => DataStore.Model.BRANCHE, value);
        }
    }

    [MaxLength(2, 0)]
    public string EMITLAND
    {
        get { return DataStore.Model?.EMITLAND; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.EMITLAND, value))
                    DataStore.SetData(this, () => DataStore.Model.EMITLAND, value);
        }
    }

    [MaxLength(8, 0)]
    public int? EMITKEY
    {
        get { return DataStore.Model?.EMITKEY; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.EMITKEY, value))
                    DataStore.SetData(this, () => DataStore.Model.EMITKEY, value);
        }
    }

    [MaxLength(8, 0)]
    public DateTime? SPERRE
    {
        get { return DataStore.Model?.SPERRE; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.SPERRE, value))
                    DataStore.SetData(this, () => DataStore.Model.SPERRE, value);
        }
    }

    [MaxLength(111, 0)]
    public string SPERRTEXT
    {
        get { return DataStore.Model?.SPERRTEXT; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.SPERRTEXT, value))
                    DataStore.SetData(this, () => DataStore.Model.SPERRTEXT, value);
        }
    }

    [MaxLength(8, 0)]
    public DateTime? FAELLIG
    {
        get { return DataStore.Model?.FAELLIG; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.FAELLIG, value))
                    DataStore.SetData(this, () => DataStore.Model.FAELLIG, value);
        }
    }

    [MaxLength(4, 0)]
    public string SYMBOL
    {
        get { return DataStore.Model?.SYMBOL; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.SYMBOL, value))
                    DataStore.SetData(this, () => DataStore.Model.SYMBOL, value);
        }
    }

    [MaxLength(1, 0)]
    public string SCHLUESSEL
    {
        get { return DataStore.Model?.SCHLUESSEL; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.SCHLUESSEL, value))
                    DataStore.SetData(this, () => DataStore.Model.SCHLUESSEL, value);
        }
    }

    [MaxLength(4, 0)]
    public string VERFALL
    {
        get { return DataStore.Model?.VERFALL; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.VERFALL, value))
                    DataStore.SetData(this, () => DataStore.Model.VERFALL, value);
        }
    }

    [MaxLength(15, 7)]
    public decimal? BASISPREIS
    {
        get { return DataStore.Model?.BASISPREIS; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.BASISPREIS, value))
                    DataStore.SetData(this, () => DataStore.Model.BASISPREIS, value);
        }
    }

    [MaxLength(3, 0)]
    public string BASISWKZ
    {
        get { return DataStore.Model?.BASISWKZ; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.BASISWKZ, value))
                    DataStore.SetData(this, () => DataStore.Model.BASISWKZ, value);
        }
    }

    [MaxLength(1, 0)]
    public int? BUCHVERS
    {
        get { return DataStore.Model?.BUCHVERS; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.BUCHVERS, value))
                    DataStore.SetData(this, () => DataStore.Model.BUCHVERS, value);
        }
    }

    [MaxLength(8, 0)]
    public string UNIT
    {
        get { return DataStore.Model?.UNIT; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.UNIT, value))
                    DataStore.SetData(this, () => DataStore.Model.UNIT, value);
        }
    }

    [MaxLength(18, 0)]
    public string UNDERLYING
    {
        get { return DataStore.Model?.UNDERLYING; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.UNDERLYING, value))
                    DataStore.SetData(this, () => DataStore.Model.UNDERLYING, value);
        }
    }

    /// <summary>
    /// Nullable bool, so null, true and false are three distinct stored states; switching between
    /// any two of them is written through.
    /// </summary>
    [MaxLength(1, 0)]
    public bool? KAUFKURS_J
    {
        get { return DataStore.Model?.KAUFKURS_J; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.KAUFKURS_J, value))
                    DataStore.SetData(this, () => DataStore.Model.KAUFKURS_J, value);
        }
    }

    /// <summary>
    /// KAUFSUMME is the purchase sum used by all three computed properties at the end of this
    /// region.
    /// </summary>
    [MaxLength(15, 2)]
    public decimal? KAUFSUMME
    {
        get { return DataStore.Model?.KAUFSUMME; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.KAUFSUMME, value))
                    DataStore.SetData(this, () => DataStore.Model.KAUFSUMME, value);
        }
    }

    [MaxLength(8, 0)]
    public DateTime? KAUFDATUM
    {
        get { return DataStore.Model?.KAUFDATUM; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.KAUFDATUM, value))
                    DataStore.SetData(this, () => DataStore.Model.KAUFDATUM, value);
        }
    }

    [MaxLength(27, 0)]
    public string KAT
    {
        get { return DataStore.Model?.KAT; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.KAT, value))
                    DataStore.SetData(this, () => DataStore.Model.KAT, value);
        }
    }

    [MaxLength(27, 0)]
    public string UKAT
    {
        get { return DataStore.Model?.UKAT; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.UKAT, value))
                    DataStore.SetData(this, () => DataStore.Model.UKAT, value);
        }
    }

    [MaxLength(35, 0)]
    public string INFO
    {
        get { return DataStore.Model?.INFO; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model?.INFO, value))
                    DataStore.SetData(this, () => DataStore.Model.INFO, value);
        }
    }

    /// <summary>
    /// STATUS closes the list of fields mirrored from the model; the properties after it are
    /// derived rather than stored.
    /// </summary>
    [Required]
    [MaxLength(1, 0)]
    public int? STATUS
    {
        get { return DataStore.Model?.STATUS; }
        set
        {
            if (DataStore.Model != null)
                if (!Equals(DataStore.Model.STATUS, value))
                    DataStore.SetData(this, () => DataStore.Model.STATUS, value);
        }
    }

    /// <summary>
    /// Has no setter; callers add to or clear the same lazily created collection instead of
    /// replacing it.
    /// </summary>
    public ObservableCollection<string> InformationList
    {
        // Creates the collection on the first get and returns that same instance on every later
        // get.
        get { return informationList ?? (informationList = new ObservableCollection<string>()); }
    }

    /// <summary>
    /// Acts as the selection of the information list. It keeps no state of its own and routes
    /// everything through INFO, so selecting an entry goes through INFO's guarded setter.
    /// </summary>
    public string SelectedInformation
    {
        get { return INFO; }
        set { INFO = value; }
    }

    /// <summary>
    /// Expects KAUFSUMME and WPANZAHL to hold values and KURSWKZ to be set. Calling .Value on an
    /// empty nullable throws InvalidOperationException, and a zero WPANZAHL throws
    /// DivideByZeroException for decimals.
    /// </summary>
    public decimal WP_PURCHASE_PRICE
    {
        get
        {
            // When KURSWKZ is exactly "PCT", the ratio is scaled by 100 and returned unrounded.
            // For example, 980 / 1000 * 100 = 98.
            if (KURSWKZ.Equals("PCT"))
                return KAUFSUMME.Value / WPANZAHL.Value * 100;

            // Otherwise the result is the per-unit price rounded to 3 decimals. For example, 1000
            // / 8 gives 125.000, and 100 / 3 gives 33.333.
            return Math.Round(KAUFSUMME.Value / WPANZAHL.Value, 3);
        }
    }

    /// <summary>
    /// Expects WPWERT and KAUFSUMME to hold values. The difference is rounded to 2 decimals, for
    /// example 1100.456 - 1000 = 100.456, which becomes 100.46.
    /// </summary>
    public decimal WPCHANGE_IN_EUR
    {
        // Math.Round on decimals uses banker's rounding by default, so an exact midpoint goes to
        // the even digit: 0.125 becomes 0.12, while 0.135 becomes 0.14.
        get { return Math.Round(WPWERT.Value - KAUFSUMME.Value, 2); }
    }

    /// <summary>
    /// Returns the change relative to the purchase sum, in percent, rounded to 2 decimals.
    /// </summary>
    public decimal WPCHANGE_IN_PERCENT
    {
        get
        {
            // A missing or non-positive KAUFSUMME falls through to 0, so the division below never
            // divides by zero or by a negative sum.
            if (KAUFSUMME.HasValue)
                if (KAUFSUMME.Value > 0.0m)
                    return Math.Round(WPCHANGE_IN_EUR / KAUFSUMME.Value * 100, 2);

            // Also the result when KAUFSUMME is null, 0 or negative.
            return 0.0m;
        }
    }

    #endregion
    
    /// <summary>
    ///     Try to save the current model by using a IService instance.
    /// </summary>
    public override bool Save(bool closeAfterSave)
    {
        // The service is resolved from the IoC container on each Save call rather than held in a
        // field.
        var service = IoC.Get<IDepotinformationService>();

        // Update receives the live model object. Only when it reports success does base.Save run,
        // with closeAfterSave passed through unchanged.
        if (service.Update(DataStore.Model))
        {
            return base.Save(closeAfterSave);
        }

        // On failure the main window shows its database update error message. base.Save is
        // skipped, so closeAfterSave has no effect, and the method returns false.
        IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
        return false;
    }

    #region Public Methods

    /// <summary>
    /// Must run before the view model is used; otherwise DataStore.Model stays null and every field
    /// reads as null.
    /// </summary>
    public override void InitFromModel(IDepotinformation model)
    {
        // The following lines read DataStore.Model.INFO, so they depend on the base call having
        // attached the model first.
        base.InitFromModel(model);

        // Appends model.INFO even when it is null or empty. The list is never cleared here, so a
        // second call with the same model lists the same text twice.
        InformationList.Add(model.INFO);

        // With an empty INFO the selection is set to null. That assignment goes through INFO's
        // setter, so a stored "" becomes null through SetData, while a stored null stays
        // untouched.
        if (string.IsNullOrEmpty(DataStore.Model.INFO))
        {
            SelectedInformation = null;
        }
        else
        {
            // Finds the entry just added, which equals the stored INFO. INFO's setter then sees no
            // change and skips SetData, so loading a record does not itself trigger a write.
            SelectedInformation = InformationList.FirstOrDefault(x => x == DataStore.Model.INFO);
        }
    }

    #endregion
}
