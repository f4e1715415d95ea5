using System;

using ProfiCash.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// View model for one applicant account, wrapping the IApplicantAccount record held in the base
    /// class's DataStore. Every property reads from and writes to that record. All of them follow
    /// one pattern: getters return null while no record is loaded, and setters return without
    /// effect in that case.
    /// </summary>
    public class ApplicantAccountItemViewModel : BaseItemViewModel<IApplicantAccount>, IApplicantAccountItemViewModel
    {

    #region Properties

        /// <summary>
        /// No setup happens here; the record is reached only through DataStore, so nothing can be
        /// read or written until the base class has a model loaded.
        /// </summary>
        public ApplicantAccountItemViewModel()
        {
        }

        public string Alias
        {
            // Getters use the null-conditional read, so a missing record shows as null in the view
            // rather than an exception.
            get => base.DataStore.Model?.Alias;
            set
            {
                // Setters follow a fixed order. First, an empty DataStore turns the write into a
                // no-op, so bindings can push values before a record exists without throwing.
                // Second, an unchanged value is dropped, so no change notification fires for it.
                // Only then is the value handed to SetData, with the expression naming the model
                // member to update.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Alias, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Alias), (object)value); } 
            }
        }
                
        public int? Nr
        {
            // The getter lifts the record's number to int? only so that "no record" can be shown
            // as null.
            get => base.DataStore.Model?.Nr;
            set
            {
                // The record's member is compared as a boxed value against the boxed nullable. A
                // non-null int? boxes to a plain int, so 5 and 5 count as equal and the write is
                // skipped. A null value never equals a loaded number and always goes on to
                // SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.Nr, (object)value)) { base.DataStore.SetData<int>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<int>>)(() => DataStore.Model.Nr), (object)value); } 
            }
        }

        public int? BLZ
        {
            get => base.DataStore.Model?.BLZ;
            set
            {
                // Same pattern as Nr. The record holds a plain int, and the getter lifts it to
                // int? only so that "no record" can be shown as null.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.BLZ, (object)value)) { base.DataStore.SetData<int>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<int>>)(() => DataStore.Model.BLZ), (object)value); } 
            }
        }

        public long? KtoNr
        {
            get => base.DataStore.Model?.KtoNr;
            set 
            {
                // Comparison is on boxed long values, so equal account numbers never raise a
                // change notification.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.KtoNr, (object)value)) { base.DataStore.SetData<long>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<long>>)(() => DataStore.Model.KtoNr), (object)value); } 
            }
        }

        public string Inhaber
        {
            get => base.DataStore.Model?.Inhaber;
            set
            {
                // String comparison here is ordinal and case-sensitive through object.Equals. A
                // change that only alters letter case, for example "abc" to "ABC", still counts as
                // a change and is stored. Null and an empty string count as different values.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Inhaber, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Inhaber), (object)value); } 
            }
        }

        public string Zusatz
        {
            get => base.DataStore.Model?.Zusatz;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Zusatz, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Zusatz), (object)value); } 
            }
        }

        public string Fibu
        {
            get => base.DataStore.Model?.Fibu;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Fibu, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Fibu), (object)value); } 
            }
        }

        public long? Zv
        {
            get => base.DataStore.Model?.Zv;
            set
            {
                // Compared as boxed long values, so writing back the value already in the record
                // changes nothing.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.Zv, (object)value)) { base.DataStore.SetData<long>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<long>>)(() => DataStore.Model.Zv), (object)value); } 
            }
        }

        public long? Ums
        {
            get => base.DataStore.Model?.Ums;
            set
            {
                // Compared as boxed long values, so writing back the value already in the record
                // changes nothing.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.Ums, (object)value)) { base.DataStore.SetData<long>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<long>>)(() => DataStore.Model.Ums), (object)value); } 
            }
        }

        public int? Reg
        {
            get => base.DataStore.Model?.Reg;
            set
            {
                // Same int pattern as Nr: equal values are skipped, and a null value always
                // reaches SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.Reg, (object)value)) { base.DataStore.SetData<int>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<int>>)(() => DataStore.Model.Reg), (object)value); } 
            }
        }

        public string Rpf
        {
            get => base.DataStore.Model?.Rpf;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Rpf, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Rpf), (object)value); } 
            }
        }

        public string PIN
        {
            get => base.DataStore.Model?.PIN;
            set
            {
                // The PIN value passes through the same path as every other field: it is compared,
                // then handed to SetData with notification. Nothing in this class alters or
                // withholds it.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.PIN, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.PIN), (object)value); } 
            }
        }

        public string PIN2
        {
            get => base.DataStore.Model?.PIN2;
            set
            {
                // Handled exactly like PIN: compared as a string, then forwarded to SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.PIN2, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.PIN2), (object)value); } 
            }
        }

        public string Kndnr
        {
            get => base.DataStore.Model?.Kndnr;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Kndnr, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Kndnr), (object)value); } 
            }
        }

        public string Filiale
        {
            get => base.DataStore.Model?.Filiale;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Filiale, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Filiale), (object)value); } 
            }
        }

        public string Swift
        {
            get => base.DataStore.Model?.Swift;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Swift, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Swift), (object)value); } 
            }
        }

        public string Untschr
        {
            get => base.DataStore.Model?.Untschr;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Untschr, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Untschr), (object)value); } 
            }
        }

        public string Bpd
        {
            get => base.DataStore.Model?.Bpd;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Bpd, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Bpd), (object)value); } 
            }
        }

        public int? Frei2
        {
            get => base.DataStore.Model?.Frei2;
            set
            {
                // Same int pattern as Nr: equal values are skipped, and a null value always
                // reaches SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.Frei2, (object)value)) { base.DataStore.SetData<int>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<int>>)(() => DataStore.Model.Frei2), (object)value); } 
            }
        }

        public int? SammlerNr
        {
            get => base.DataStore.Model?.SammlerNr;
            set
            {
                // Same int pattern as Nr: equal values are skipped, and a null value always
                // reaches SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.SammlerNr, (object)value)) { base.DataStore.SetData<int>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<int>>)(() => DataStore.Model.SammlerNr), (object)value); } 
            }
        }

        public string DatName
        {
            get => base.DataStore.Model?.DatName;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.DatName, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.DatName), (object)value); } 
            }
        }

        public string KtoArt
        {
            get => base.DataStore.Model?.KtoArt;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.KtoArt, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.KtoArt), (object)value); } 
            }
        }

        public long? Geldkenn
        {
            get => base.DataStore.Model?.Geldkenn;
            set
            {
                // Compared as boxed long values, so writing back the value already in the record
                // changes nothing.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.Geldkenn, (object)value)) { base.DataStore.SetData<long>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<long>>)(() => DataStore.Model.Geldkenn), (object)value); } 
            }
        }

        public bool? ManBu
        {
            // Returns null only when no record is loaded; a loaded record always yields true or
            // false.
            get => base.DataStore.Model?.ManBu;
            set
            {
                // For bool fields, a null from the view never equals the record's stored true or
                // false, so it is always passed on to SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.ManBu, (object)value)) { base.DataStore.SetData<bool>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<bool>>)(() => DataStore.Model.ManBu), (object)value); } 
            }
        }

        public string WKZ
        {
            get => base.DataStore.Model?.WKZ;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.WKZ, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.WKZ), (object)value); } 
            }
        }

        public bool? CATServer
        {
            get => base.DataStore.Model?.CATServer;
            set
            {
                // Flags follow the bool rule: setting the stored value again raises no
                // notification.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.CATServer, (object)value)) { base.DataStore.SetData<bool>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<bool>>)(() => DataStore.Model.CATServer), (object)value); } 
            }
        }

        public string Adr2
        {
            get => base.DataStore.Model?.Adr2;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Adr2, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Adr2), (object)value); } 
            }
        }

        public string Adr3
        {
            get => base.DataStore.Model?.Adr3;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Adr3, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Adr3), (object)value); } 
            }
        }

        public string IBAN
        {
            get => base.DataStore.Model?.IBAN;
            set
            {
                // Stored exactly as given. No format or checksum test happens in this setter; only
                // equality with the current value decides whether SetData runs.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.IBAN, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.IBAN), (object)value); } 
            }
        }

        public string BIC
        {
            get => base.DataStore.Model?.BIC;
            set
            {
                // Stored exactly as given. Only inequality with the current value triggers
                // SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.BIC, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.BIC), (object)value); } 
            }
        }

        public string SEPALSID
        {
            get => base.DataStore.Model?.SEPALSID;
            set 
            {
                // Same string rule as the other text fields: a case-only change counts as a change
                // and is stored.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.SEPALSID, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.SEPALSID), (object)value); } 
            }
        }

        public bool? OhneZV
        {
            get => base.DataStore.Model?.OhneZV;
            set
            {
                // Flags follow the bool rule: setting the stored value again raises no
                // notification.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.OhneZV, (object)value)) { base.DataStore.SetData<bool>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<bool>>)(() => DataStore.Model.OhneZV), (object)value); } 
            }
        }

        public bool? OhneAZV
        {
            get => base.DataStore.Model?.OhneAZV;
            set
            {
                // Flags follow the bool rule: setting the stored value again raises no
                // notification.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.OhneAZV, (object)value)) { base.DataStore.SetData<bool>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<bool>>)(() => DataStore.Model.OhneAZV), (object)value); } 
            }
        }

        public string Kategorie
        {
            get => base.DataStore.Model?.Kategorie;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.Kategorie, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.Kategorie), (object)value); } 
            }
        }

        public bool? SEPAeinzel
        {
            get => base.DataStore.Model?.SEPAeinzel;
            set
            {
                // Flags follow the bool rule: setting the stored value again raises no
                // notification.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.SEPAeinzel, (object)value)) { base.DataStore.SetData<bool>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<bool>>)(() => DataStore.Model.SEPAeinzel), (object)value); } 
            }
        }

        public int? FrmNummer
        {
            get => base.DataStore.Model?.FrmNummer;
            set
            {
                // Same int pattern as Nr: equal values are skipped, and a null value always
                // reaches SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.FrmNummer, (object)value)) { base.DataStore.SetData<int>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<int>>)(() => DataStore.Model.FrmNummer), (object)value); } 
            }
        }

        public bool? CAMT
        {
            get => base.DataStore.Model?.CAMT;
            set
            {
                // Flags follow the bool rule: setting the stored value again raises no
                // notification.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.CAMT, (object)value)) { base.DataStore.SetData<bool>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<bool>>)(() => DataStore.Model.CAMT), (object)value); } 
            }
        }

        public long? KndNrAZV
        {
            get => base.DataStore.Model?.KndNrAZV;
            set
            {
                // Compared as boxed long values; equal numbers are skipped before SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.KndNrAZV, (object)value)) { base.DataStore.SetData<long>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<long>>)(() => DataStore.Model.KndNrAZV), (object)value); } 
            }
        }

        public string CM_Gruppe
        {
            get => base.DataStore.Model?.CM_Gruppe;
            set
            {
                // Text fields in this group are compared and stored exactly as given, with no
                // trimming.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.CM_Gruppe, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.CM_Gruppe), (object)value); } 
            }
        }

        public decimal? CM_Sockel
        {
            // Returns null only when no record is loaded.
            get => base.DataStore.Model?.CM_Sockel;
            set
            {
                // decimal equality compares numeric value, not scale. Changing 1.0 to 1.00 counts
                // as equal and is not forwarded, while 1.0 to 1.5 is.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.CM_Sockel, (object)value)) { base.DataStore.SetData<decimal>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<decimal>>)(() => DataStore.Model.CM_Sockel), (object)value); } 
            }
        }

        public string CM_Sock_SH
        {
            get => base.DataStore.Model?.CM_Sock_SH;
            set
            {
                // Paired with CM_Sockel but updated on its own. Changing one of the two never
                // touches the other.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.CM_Sock_SH, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.CM_Sock_SH), (object)value); } 
            }
        }

        public decimal? CM_SMax
        {
            get => base.DataStore.Model?.CM_SMax;
            set
            {
                // Same decimal rule as CM_Sockel: values that differ only in trailing zeros are
                // treated as unchanged.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.CM_SMax, (object)value)) { base.DataStore.SetData<decimal>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<decimal>>)(() => DataStore.Model.CM_SMax), (object)value); } 
            }
        }

        public string CM_SMax_SH
        {
            get => base.DataStore.Model?.CM_SMax_SH;
            set
            {
                // Paired with CM_SMax but updated on its own. Changing one of the two never
                // touches the other.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.CM_SMax_SH, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.CM_SMax_SH), (object)value); } 
            }
        }

        public decimal? CM_Kredit
        {
            get => base.DataStore.Model?.CM_Kredit;
            set
            {
                // Same decimal rule as CM_Sockel: values that differ only in trailing zeros are
                // treated as unchanged.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.CM_Kredit, (object)value)) { base.DataStore.SetData<decimal>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<decimal>>)(() => DataStore.Model.CM_Kredit), (object)value); } 
            }
        }

        public string CM_Kred_SH
        {
            get => base.DataStore.Model?.CM_Kred_SH;
            set
            {
                // Paired with CM_Kredit but updated on its own. Changing one of the two never
                // touches the other.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.CM_Kred_SH, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.CM_Kred_SH), (object)value); } 
            }
        }

        public string CM_TxtSchl
        {
            get => base.DataStore.Model?.CM_TxtSchl;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.CM_TxtSchl, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.CM_TxtSchl), (object)value); } 
            }
        }

        public int? CM_Verf
        {
            get => base.DataStore.Model?.CM_Verf;
            set
            {
                // Same int pattern as Nr: equal values are skipped, and a null value always
                // reaches SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.CM_Verf, (object)value)) { base.DataStore.SetData<int>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<int>>)(() => DataStore.Model.CM_Verf), (object)value); } 
            }
        }

        public bool? CMM_Ziel
        {
            get => base.DataStore.Model?.CMM_Ziel;
            set
            {
                // Flags follow the bool rule: setting the stored value again raises no
                // notification.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.CMM_Ziel, (object)value)) { base.DataStore.SetData<bool>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<bool>>)(() => DataStore.Model.CMM_Ziel), (object)value); } 
            }
        }

        public string CM_Zweck
        {
            get => base.DataStore.Model?.CM_Zweck;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model?.CM_Zweck, (object)value)) { base.DataStore.SetData<string>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<string>>)(() => DataStore.Model.CM_Zweck), (object)value); } 
            }
        }

        public bool? IP_ZUL
        {
            get => base.DataStore.Model?.IP_ZUL;
            set
            {
                // Flags follow the bool rule: setting the stored value again raises no
                // notification.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.IP_ZUL, (object)value)) { base.DataStore.SetData<bool>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<bool>>)(() => DataStore.Model.IP_ZUL), (object)value); } 
            }
        }

        public bool? SIP_EXC
        {
            get => base.DataStore.Model?.SIP_EXC;
            set
            {
                // Flags follow the bool rule: setting the stored value again raises no
                // notification.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.SIP_EXC, (object)value)) { base.DataStore.SetData<bool>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<bool>>)(() => DataStore.Model.SIP_EXC), (object)value); } 
            }
        }

        public bool? VOP
        {
            get => base.DataStore.Model?.VOP;
            set
            {
                // Flags follow the bool rule: setting the stored value again raises no
                // notification.
                if (base.DataStore.Model == null) return; if (!object.Equals((object)base.DataStore.Model.VOP, (object)value)) { base.DataStore.SetData<bool>((IPropertyChangedBase)this, (System.Linq.Expressions.Expression<Func<bool>>)(() => DataStore.Model.VOP), (object)value); } 
            }
        }

    #endregion
    }
}
