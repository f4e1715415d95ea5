/*
 * Exposes the fields of an IApplicantAccount model as nullable properties, reading and writing
 * through the base class's DataStore. Each getter reads DataStore.Model with null-conditional
 * access, so it yields null while no model is attached. Each setter does three things in order. It
 * returns at once when there is no model. It skips the write when object.Equals finds the new
 * value equal to the current one. Otherwise it calls DataStore.SetData with this instance, a
 * lambda naming the model property and the new value. The only shared state is DataStore.Model,
 * and a write has an effect only while a model is present.
 */
using System;

using ProfiCash.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// The class keeps no fields of its own; every property here goes through base.DataStore, whose
    /// Model is the account being edited. Numeric and flag properties are declared nullable, which
    /// is what allows their getters to return null instead of a default such as 0 or false when no
    /// model is attached.
    /// </summary>
    public class ApplicantAccountItemViewModel : BaseItemViewModel<IApplicantAccount>, IApplicantAccountItemViewModel
    {

    #region Properties

        /// <summary>
        /// Nothing is initialised here. While base.DataStore.Model is null, every getter below
        /// returns null and every setter returns without effect.
        /// </summary>
        public ApplicantAccountItemViewModel()
        {
        }

        /// <summary>
        /// String properties share one pattern: the null-conditional read turns a missing model
        /// into null rather than a NullReferenceException.
        /// </summary>
        public string Alias
        {
            get => base.DataStore.Model?.Alias;
            set
            {
                // The model check must run first, because with no model there is nothing to write
                // to. object.Equals compares strings by value and case-sensitively. Assigning
                // "Main" over "Main" makes no SetData call, but "main" over "Main" does. null over
                // null also counts as unchanged.
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Alias, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Alias, value); } 
            }
        }
                
        /// <summary>
        /// Integer properties surface the model value as int?, so a caller cannot tell a missing
        /// model from an unset field by the value alone.
        /// </summary>
        public int? Nr
        {
            get => base.DataStore.Model?.Nr;
            set
            {
                // Model.Nr is read here without ?. because the statement before has already
                // returned on a null model. Swapping the two statements would let this comparison
                // throw. Both sides are boxed before object.Equals, so 7 assigned over a stored 7
                // is treated as unchanged and SetData is not called.
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.Nr, value)) { base.DataStore.SetData<int>(this, () => DataStore.Model.Nr, value); } 
            }
        }

        public int? BLZ
        {
            get => base.DataStore.Model?.BLZ;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.BLZ, value)) { base.DataStore.SetData<int>(this, () => DataStore.Model.BLZ, value); } 
            }
        }

        /// <summary>
        /// Long-valued fields follow the integer pattern with long? as the exposed type.
        /// </summary>
        public long? KtoNr
        {
            get => base.DataStore.Model?.KtoNr;
            set 
            {
                // Equality is by boxed value. A stored 1234567890 compared with a new 1234567890
                // is equal, so no write happens and nothing SetData would trigger is triggered.
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.KtoNr, value)) { base.DataStore.SetData<long>(this, () => DataStore.Model.KtoNr, value); } 
            }
        }

        /// <summary>
        /// Same guard-compare-write sequence as Alias, applied to the model's Inhaber field.
        /// </summary>
        public string Inhaber
        {
            get => base.DataStore.Model?.Inhaber;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Inhaber, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Inhaber, value); } 
            }
        }

        public string Zusatz
        {
            get => base.DataStore.Model?.Zusatz;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Zusatz, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Zusatz, value); } 
            }
        }

        public string Fibu
        {
            get => base.DataStore.Model?.Fibu;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Fibu, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Fibu, value); } 
            }
        }

        public long? Zv
        {
            get => base.DataStore.Model?.Zv;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.Zv, value)) { base.DataStore.SetData<long>(this, () => DataStore.Model.Zv, value); } 
            }
        }

        public long? Ums
        {
            get => base.DataStore.Model?.Ums;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.Ums, value)) { base.DataStore.SetData<long>(this, () => DataStore.Model.Ums, value); } 
            }
        }

        public int? Reg
        {
            get => base.DataStore.Model?.Reg;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.Reg, value)) { base.DataStore.SetData<int>(this, () => DataStore.Model.Reg, value); } 
            }
        }

        public string Rpf
        {
            get => base.DataStore.Model?.Rpf;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Rpf, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Rpf, value); } 
            }
        }

        /// <summary>
        /// The value is passed through exactly as the model holds it; this property applies no
        /// masking, trimming or transformation on either get or set.
        /// </summary>
        public string PIN
        {
            get => base.DataStore.Model?.PIN;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.PIN, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.PIN, value); } 
            }
        }

        public string PIN2
        {
            get => base.DataStore.Model?.PIN2;
            set
            {
                // An empty string and null are different under object.Equals. Assigning "" when
                // the model holds null therefore does reach SetData, and so does the reverse.
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.PIN2, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.PIN2, value); } 
            }
        }

        public string Kndnr
        {
            get => base.DataStore.Model?.Kndnr;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Kndnr, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Kndnr, value); } 
            }
        }

        public string Filiale
        {
            get => base.DataStore.Model?.Filiale;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Filiale, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Filiale, value); } 
            }
        }

        public string Swift
        {
            get => base.DataStore.Model?.Swift;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Swift, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Swift, value); } 
            }
        }

        public string Untschr
        {
            get => base.DataStore.Model?.Untschr;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Untschr, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Untschr, value); } 
            }
        }

        public string Bpd
        {
            get => base.DataStore.Model?.Bpd;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Bpd, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Bpd, value); } 
            }
        }

        /// <summary>
        /// Same integer pattern as Nr: the null check, then the unguarded read of the model field,
        /// then SetData only on a real change.
        /// </summary>
        public int? Frei2
        {
            get => base.DataStore.Model?.Frei2;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.Frei2, value)) { base.DataStore.SetData<int>(this, () => DataStore.Model.Frei2, value); } 
            }
        }

        public int? SammlerNr
        {
            get => base.DataStore.Model?.SammlerNr;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.SammlerNr, value)) { base.DataStore.SetData<int>(this, () => DataStore.Model.SammlerNr, value); } 
            }
        }

        /// <summary>
        /// Stored verbatim as a string. No path or format checking is done in this setter; any such
        /// rule would have to live in SetData or the model.
        /// </summary>
        public string DatName
        {
            get => base.DataStore.Model?.DatName;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.DatName, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.DatName, value); } 
            }
        }

        public string KtoArt
        {
            get => base.DataStore.Model?.KtoArt;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.KtoArt, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.KtoArt, value); } 
            }
        }

        /// <summary>
        /// Like KtoNr, this compares boxed long values. Only a numerically different value causes a
        /// write.
        /// </summary>
        public long? Geldkenn
        {
            get => base.DataStore.Model?.Geldkenn;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.Geldkenn, value)) { base.DataStore.SetData<long>(this, () => DataStore.Model.Geldkenn, value); } 
            }
        }

        /// <summary>
        /// Flag properties use bool?, so a missing model reads as null, which a binding sees as
        /// distinct from false.
        /// </summary>
        public bool? ManBu
        {
            get => base.DataStore.Model?.ManBu;
            set
            {
                // Assigning true when the model already holds true is skipped. Any switch between
                // true and false goes through SetData.
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.ManBu, value)) { base.DataStore.SetData<bool>(this, () => DataStore.Model.ManBu, value); } 
            }
        }

        public string WKZ
        {
            get => base.DataStore.Model?.WKZ;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.WKZ, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.WKZ, value); } 
            }
        }

        public bool? CATServer
        {
            get => base.DataStore.Model?.CATServer;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.CATServer, value)) { base.DataStore.SetData<bool>(this, () => DataStore.Model.CATServer, value); } 
            }
        }

        public string Adr2
        {
            get => base.DataStore.Model?.Adr2;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Adr2, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Adr2, value); } 
            }
        }

        public string Adr3
        {
            get => base.DataStore.Model?.Adr3;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Adr3, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Adr3, value); } 
            }
        }

        /// <summary>
        /// The text is stored as given. This setter checks neither length, character set nor check
        /// digits, so a value with spaces or lower-case letters is written unchanged.
        /// </summary>
        public string IBAN
        {
            get => base.DataStore.Model?.IBAN;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.IBAN, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.IBAN, value); } 
            }
        }

        /// <summary>
        /// Same behaviour as IBAN: any string that differs from the current one by ordinal
        /// comparison, including only in letter case, is written.
        /// </summary>
        public string BIC
        {
            get => base.DataStore.Model?.BIC;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.BIC, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.BIC, value); } 
            }
        }

        public string SEPALSID
        {
            get => base.DataStore.Model?.SEPALSID;
            set 
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.SEPALSID, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.SEPALSID, value); } 
            }
        }

        /// <summary>
        /// OhneZV and OhneAZV are independent flags. Setting one has no effect on the other in this
        /// class.
        /// </summary>
        public bool? OhneZV
        {
            get => base.DataStore.Model?.OhneZV;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.OhneZV, value)) { base.DataStore.SetData<bool>(this, () => DataStore.Model.OhneZV, value); } 
            }
        }

        public bool? OhneAZV
        {
            get => base.DataStore.Model?.OhneAZV;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.OhneAZV, value)) { base.DataStore.SetData<bool>(this, () => DataStore.Model.OhneAZV, value); } 
            }
        }

        public string Kategorie
        {
            get => base.DataStore.Model?.Kategorie;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.Kategorie, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.Kategorie, value); } 
            }
        }

        public bool? SEPAeinzel
        {
            get => base.DataStore.Model?.SEPAeinzel;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.SEPAeinzel, value)) { base.DataStore.SetData<bool>(this, () => DataStore.Model.SEPAeinzel, value); } 
            }
        }

        /// <summary>
        /// Same integer pattern as Nr, for the model's FrmNummer field.
        /// </summary>
        public int? FrmNummer
        {
            get => base.DataStore.Model?.FrmNummer;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.FrmNummer, value)) { base.DataStore.SetData<int>(this, () => DataStore.Model.FrmNummer, value); } 
            }
        }

        public bool? CAMT
        {
            get => base.DataStore.Model?.CAMT;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.CAMT, value)) { base.DataStore.SetData<bool>(this, () => DataStore.Model.CAMT, value); } 
            }
        }

        public long? KndNrAZV
        {
            get => base.DataStore.Model?.KndNrAZV;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.KndNrAZV, value)) { base.DataStore.SetData<long>(this, () => DataStore.Model.KndNrAZV, value); } 
            }
        }

        public string CM_Gruppe
        {
            get => base.DataStore.Model?.CM_Gruppe;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.CM_Gruppe, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.CM_Gruppe, value); } 
            }
        }

        /// <summary>
        /// Decimal equality ignores scale. With 100.0 stored, assigning 100.00 is judged equal by
        /// object.Equals, so no SetData call is made and the stored value keeps its original scale.
        /// </summary>
        public decimal? CM_Sockel
        {
            get => base.DataStore.Model?.CM_Sockel;
            set
            {
                // Because of that scale rule, a change from 5.10 to 5.1 never reaches the model. A
                // change from 5.10 to 5.11 does.
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.CM_Sockel, value)) { base.DataStore.SetData<decimal>(this, () => DataStore.Model.CM_Sockel, value); } 
            }
        }

        /// <summary>
        /// This string field is not tied to CM_Sockel here; the setter writes it on its own, with
        /// no cross-check against the decimal value.
        /// </summary>
        public string CM_Sock_SH
        {
            get => base.DataStore.Model?.CM_Sock_SH;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.CM_Sock_SH, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.CM_Sock_SH, value); } 
            }
        }

        /// <summary>
        /// Same decimal rule as CM_Sockel: values equal in amount but written with a different
        /// number of decimal places are treated as unchanged.
        /// </summary>
        public decimal? CM_SMax
        {
            get => base.DataStore.Model?.CM_SMax;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.CM_SMax, value)) { base.DataStore.SetData<decimal>(this, () => DataStore.Model.CM_SMax, value); } 
            }
        }

        public string CM_SMax_SH
        {
            get => base.DataStore.Model?.CM_SMax_SH;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.CM_SMax_SH, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.CM_SMax_SH, value); } 
            }
        }

        /// <summary>
        /// Same decimal pattern as CM_Sockel and CM_SMax. A negative amount is passed through
        /// unchanged, since no sign or range check happens here.
        /// </summary>
        public decimal? CM_Kredit
        {
            get => base.DataStore.Model?.CM_Kredit;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.CM_Kredit, value)) { base.DataStore.SetData<decimal>(this, () => DataStore.Model.CM_Kredit, value); } 
            }
        }

        public string CM_Kred_SH
        {
            get => base.DataStore.Model?.CM_Kred_SH;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.CM_Kred_SH, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.CM_Kred_SH, value); } 
            }
        }

        public string CM_TxtSchl
        {
            get => base.DataStore.Model?.CM_TxtSchl;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.CM_TxtSchl, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.CM_TxtSchl, value); } 
            }
        }

        /// <summary>
        /// Same integer pattern as Nr, applied to the model's CM_Verf field.
        /// </summary>
        public int? CM_Verf
        {
            get => base.DataStore.Model?.CM_Verf;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.CM_Verf, value)) { base.DataStore.SetData<int>(this, () => DataStore.Model.CM_Verf, value); } 
            }
        }

        public bool? CMM_Ziel
        {
            get => base.DataStore.Model?.CMM_Ziel;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.CMM_Ziel, value)) { base.DataStore.SetData<bool>(this, () => DataStore.Model.CMM_Ziel, value); } 
            }
        }

        public string CM_Zweck
        {
            get => base.DataStore.Model?.CM_Zweck;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model?.CM_Zweck, value)) { base.DataStore.SetData<string>(this, () => DataStore.Model.CM_Zweck, value); } 
            }
        }

        /// <summary>
        /// IP_ZUL and SIP_EXC are separate flags written independently. No rule in this class ties
        /// one to the other.
        /// </summary>
        public bool? IP_ZUL
        {
            get => base.DataStore.Model?.IP_ZUL;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.IP_ZUL, value)) { base.DataStore.SetData<bool>(this, () => DataStore.Model.IP_ZUL, value); } 
            }
        }

        public bool? SIP_EXC
        {
            get => base.DataStore.Model?.SIP_EXC;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.SIP_EXC, value)) { base.DataStore.SetData<bool>(this, () => DataStore.Model.SIP_EXC, value); } 
            }
        }

        /// <summary>
        /// The final flag follows the same guard, compare and write steps as every other property.
        /// A new property added to this class needs all three steps, with the lambda naming the
        /// same model property that its getter reads.
        /// </summary>
        public bool? VOP
        {
            get => base.DataStore.Model?.VOP;
            set
            {
                if (base.DataStore.Model == null) return; if (!object.Equals(base.DataStore.Model.VOP, value)) { base.DataStore.SetData<bool>(this, () => DataStore.Model.VOP, value); } 
            }
        }

    #endregion
    }
}
