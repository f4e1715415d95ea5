/*
 * Exposes each field of the company model held in DataStore.Model as a property of the same name
 * and a nullable type, with no values cached in the view model itself. Every getter reads straight
 * through to the model and yields null while no model is loaded. Every setter does nothing while
 * no model is loaded. Otherwise it compares the stored and the new value with the static
 * object.Equals and passes only real changes to DataStore.SetData, together with this view model
 * and a lambda that selects the model member. The model is therefore the only state, and DataStore
 * itself must exist before any property is read or written.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Derives from BaseItemViewModel&lt;ICompany&gt;, which supplies DataStore. A new model field
    /// needs the same three parts to fit in: a null-conditional getter, the Model null guard and
    /// the Equals check before SetData.
    /// </summary>
    public class CompanyItemViewModel : BaseItemViewModel<ICompany>, ICompanyItemViewModel
    {
        /// <summary>
        /// Takes no arguments and adds no setup of its own; DataStore is only read from the base
        /// class. Every getter dereferences DataStore without a null check, so only Model, not
        /// DataStore, may be null when a property is read.
        /// </summary>
        public CompanyItemViewModel()
        {
        }

        /// <summary>
        /// The getter returns null when no model is loaded instead of throwing, so a view model
        /// without a model reads as all nulls; int? keeps that null apart from a stored 0.
        /// </summary>
        public int? Nr
        {
            get => DataStore.Model?.Nr;
            set
            {
                // With no model loaded the assigned value is dropped without an error and is not
                // kept for a model loaded later, so Model must be set before the fields are
                // written.
                if (DataStore.Model != null)
                {
                    // object.Equals boxes both int? values. A stored 5 against 5 is equal and
                    // skips SetData, null against null is equal too, and null against 5 is unequal
                    // and is written, so SetData runs only for actual changes.
                    if (!Equals(DataStore.Model.Nr, value))
                        DataStore.SetData(this, () => DataStore.Model.Nr, value);
                }
            }
        }

        /// <summary>
        /// Text is compared with object.Equals, so null and an empty string differ. If the model
        /// holds null and an empty string is assigned, Equals(null, "") is false and SetData runs;
        /// assigning "abc" over "abc" does not.
        /// </summary>
        public string Name
        {
            get => DataStore.Model?.Name;
            set
            {
                if (DataStore.Model != null)
                {
                    // This ?. is reached only after the null guard above has passed, so it does
                    // not short-circuit; the comparison behaves as a plain member access would.
                    if (!Equals(DataStore.Model?.Name, value))
                        DataStore.SetData(this, () => DataStore.Model.Name, value);
                }
            }
        }

        /// <summary>
        /// Same text rule as Name; whitespace takes part in the comparison, so "A" and "A " differ
        /// and the second is written.
        /// </summary>
        public string Zusatz
        {
            get => DataStore.Model?.Zusatz;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zusatz, value))
                        DataStore.SetData(this, () => DataStore.Model.Zusatz, value);
                }
            }
        }

        /// <summary>
        /// Addr1 and Addr2 are separate members; each setter compares and writes only its own, so
        /// changing one never touches the other.
        /// </summary>
        public string Addr1
        {
            get => DataStore.Model?.Addr1;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Addr1, value))
                        DataStore.SetData(this, () => DataStore.Model.Addr1, value);
                }
            }
        }


        public string Addr2
        {
            get => DataStore.Model?.Addr2;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Addr2, value))
                        DataStore.SetData(this, () => DataStore.Model.Addr2, value);
                }
            }
        }

        /// <summary>
        /// long? values are boxed as Int64 before the comparison; 1L against 1L is equal and is
        /// skipped, and 1L against null is written.
        /// </summary>
        public long? IzvNr
        {
            get => DataStore.Model?.IzvNr;
            set
            {
                if (DataStore.Model != null)
                {
                    // Model.IzvNr is read here without ?., which is safe only because the guard on
                    // the line above has already excluded a null model; removing that guard would
                    // make this read throw.
                    if (!Equals(DataStore.Model.IzvNr, value))
                        DataStore.SetData(this, () => DataStore.Model.IzvNr, value);
                }
            }
        }

        public int? DtaNr
        {
            get => DataStore.Model?.DtaNr;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.DtaNr, value))
                        DataStore.SetData(this, () => DataStore.Model.DtaNr, value);
                }
            }
        }
        /// <summary>
        /// Like the other text properties, no trimming happens before the comparison, so leading or
        /// trailing spaces reach the model unchanged.
        /// </summary>
        public string Disk_Lw
        {
            get => DataStore.Model?.Disk_Lw;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Disk_Lw, value))
                        DataStore.SetData(this, () => DataStore.Model.Disk_Lw, value);
                }
            }
        }

        /// <summary>
        /// Zero and null are distinct: assigning 0 while the model holds null writes 0, and
        /// assigning null afterwards writes null again.
        /// </summary>
        public int? Anz_B_Z
        {
            get => DataStore.Model?.Anz_B_Z;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.Anz_B_Z, value))
                        DataStore.SetData(this, () => DataStore.Model.Anz_B_Z, value);
                }
            }
        }

        /// <summary>
        /// Vorbelg and VorbelgAZV are separate members; setting one compares only against its own
        /// stored value and leaves the other as it is.
        /// </summary>
        public int? Vorbelg
        {
            get => DataStore.Model?.Vorbelg;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.Vorbelg, value))
                        DataStore.SetData(this, () => DataStore.Model.Vorbelg, value);
                }
            }
        }

        public int? VorbelgAZV
        {
            get => DataStore.Model?.VorbelgAZV;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.VorbelgAZV, value))
                        DataStore.SetData(this, () => DataStore.Model.VorbelgAZV, value);
                }
            }
        }

        /// <summary>
        /// bool? holds three states and false and null compare unequal, so moving from null to
        /// false is written, while false to false is skipped.
        /// </summary>
        public bool? Fibu
        {
            get => DataStore.Model?.Fibu;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.Fibu, value))
                        DataStore.SetData(this, () => DataStore.Model.Fibu, value);
                }
            }
        }

        /// <summary>
        /// Same three-state rule as Fibu; null is reported both when the model holds null and when
        /// no model is loaded, and the getter cannot tell these cases apart.
        /// </summary>
        public bool? Kurzprot
        {
            get => DataStore.Model?.Kurzprot;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.Kurzprot, value))
                        DataStore.SetData(this, () => DataStore.Model.Kurzprot, value);
                }
            }
        }

        /// <summary>
        /// A bool? like the flags around it, compared by value; true over true never reaches
        /// SetData.
        /// </summary>
        public bool? KundenID
        {
            get => DataStore.Model?.KundenID;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.KundenID, value))
                        DataStore.SetData(this, () => DataStore.Model.KundenID, value);
                }
            }
        }

        public bool? KndID_AZV
        {
            get => DataStore.Model?.KndID_AZV;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.KndID_AZV, value))
                        DataStore.SetData(this, () => DataStore.Model.KndID_AZV, value);
                }
            }
        }

        /// <summary>
        /// Same guard, comparison and SetData call as the other bool? properties; only the model
        /// member named in the lambda differs.
        /// </summary>
        public bool? DATEVMT940
        {
            get => DataStore.Model?.DATEVMT940;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.DATEVMT940, value))
                        DataStore.SetData(this, () => DataStore.Model.DATEVMT940, value);
                }
            }
        }
        /// <summary>
        /// The TORDEREL_ properties are each bound to their own model member; no setter here checks
        /// or adjusts another, so changing one does not touch the others.
        /// </summary>
        public string TORDEREL_EXT
        {
            get => DataStore.Model?.TORDEREL_EXT;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.TORDEREL_EXT, value))
                        DataStore.SetData(this, () => DataStore.Model.TORDEREL_EXT, value);
                }
            }
        }

        public string TORDEREL_Pfad
        {
            get => DataStore.Model?.TORDEREL_Pfad;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.TORDEREL_Pfad, value))
                        DataStore.SetData(this, () => DataStore.Model.TORDEREL_Pfad, value);
                }
            }
        }

        /// <summary>
        /// A three-state flag in the TORDEREL_ group; a value of null is a stored state of its own
        /// and is distinct from false.
        /// </summary>
        public bool? TORDERELAscii
        {
            get => DataStore.Model?.TORDERELAscii;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.TORDERELAscii, value))
                        DataStore.SetData(this, () => DataStore.Model.TORDERELAscii, value);
                }
            }
        }

        /// <summary>
        /// The int? in the TORDEREL_ group takes any integer without a range check, and null as
        /// well, provided it differs from the stored value.
        /// </summary>
        public int? TORDEREL_ZS
        {
            get => DataStore.Model?.TORDEREL_ZS;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.TORDEREL_ZS, value))
                        DataStore.SetData(this, () => DataStore.Model.TORDEREL_ZS, value);
                }
            }
        }

        /// <summary>
        /// Same long? handling as IzvNr; a null model makes the getter return null instead of a
        /// number.
        /// </summary>
        public long? KalkNr
        {
            get => DataStore.Model?.KalkNr;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.KalkNr, value))
                        DataStore.SetData(this, () => DataStore.Model.KalkNr, value);
                }
            }
        }

        /// <summary>
        /// Three-state flag: null, false and true each differ from one another in the comparison.
        /// </summary>
        public bool? Stkrz
        {
            get => DataStore.Model?.Stkrz;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.Stkrz, value))
                        DataStore.SetData(this, () => DataStore.Model.Stkrz, value);
                }
            }
        }
        /// <summary>
        /// Skertrag and Skaufwand are plain text members with the same null versus empty string
        /// rule as Name.
        /// </summary>
        public string Skertrag
        {
            get => DataStore.Model?.Skertrag;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Skertrag, value))
                        DataStore.SetData(this, () => DataStore.Model.Skertrag, value);
                }
            }
        }
        public string Skaufwand
        {
            get => DataStore.Model?.Skaufwand;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Skaufwand, value))
                        DataStore.SetData(this, () => DataStore.Model.Skaufwand, value);
                }
            }
        }

        /// <summary>
        /// decimal equality compares the numeric value and ignores scale. With 1.0m stored,
        /// assigning 1.00m counts as equal and is not written, so the stored value keeps the scale
        /// 1.0m; assigning 2m over 1.00m is written.
        /// </summary>
        public decimal? St1
        {
            get => DataStore.Model?.St1;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.St1, value))
                        DataStore.SetData(this, () => DataStore.Model.St1, value);
                }
            }
        }

        /// <summary>
        /// Same decimal rule as St1; St1, St2 and St3 are independent members, and none of the
        /// three setters looks at the others.
        /// </summary>
        public decimal? St2
        {
            get => DataStore.Model?.St2;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.St2, value))
                        DataStore.SetData(this, () => DataStore.Model.St2, value);
                }
            }
        }

        /// <summary>
        /// The setter does no range check, so negative or very large decimals are forwarded as long
        /// as they differ from the stored value.
        /// </summary>
        public decimal? St3
        {
            get => DataStore.Model?.St3;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.St3, value))
                        DataStore.SetData(this, () => DataStore.Model.St3, value);
                }
            }
        }

        /// <summary>
        /// Vstkto1 to Vstkto3 are stored as text, so leading zeros matter in the comparison: with
        /// "0100" stored, assigning "100" differs and is written.
        /// </summary>
        public string Vstkto1
        {
            get => DataStore.Model?.Vstkto1;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Vstkto1, value))
                        DataStore.SetData(this, () => DataStore.Model.Vstkto1, value);
                }
            }
        }
        public string Vstkto2
        {
            get => DataStore.Model?.Vstkto2;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Vstkto2, value))
                        DataStore.SetData(this, () => DataStore.Model.Vstkto2, value);
                }
            }
        }

        public string Vstkto3
        {
            get => DataStore.Model?.Vstkto3;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Vstkto3, value))
                        DataStore.SetData(this, () => DataStore.Model.Vstkto3, value);
                }
            }
        }

        /// <summary>
        /// Ustkto1 to Ustkto3 follow the same pattern with their own members; a change to any one
        /// of them writes only that member.
        /// </summary>
        public string Ustkto1
        {
            get => DataStore.Model?.Ustkto1;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Ustkto1, value))
                        DataStore.SetData(this, () => DataStore.Model.Ustkto1, value);
                }
            }
        }

        public string Ustkto2
        {
            get => DataStore.Model?.Ustkto2;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Ustkto2, value))
                        DataStore.SetData(this, () => DataStore.Model.Ustkto2, value);
                }
            }
        }
        public string Ustkto3
        {
            get => DataStore.Model?.Ustkto3;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Ustkto3, value))
                        DataStore.SetData(this, () => DataStore.Model.Ustkto3, value);
                }
            }
        }

        /// <summary>
        /// MgeNr and MgeDNr are separate long? members; each compares only against its own stored
        /// number.
        /// </summary>
        public long? MgeNr
        {
            get => DataStore.Model?.MgeNr;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.MgeNr, value))
                        DataStore.SetData(this, () => DataStore.Model.MgeNr, value);
                }
            }
        }

        public long? MgeDNr
        {
            get => DataStore.Model?.MgeDNr;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.MgeDNr, value))
                        DataStore.SetData(this, () => DataStore.Model.MgeDNr, value);
                }
            }
        }

        /// <summary>
        /// The Ohne flags from here to OhneBlgNr are each a bool? with its own member; setting one
        /// leaves the rest unchanged.
        /// </summary>
        public bool? OhneFrage
        {
            get => DataStore.Model?.OhneFrage;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.OhneFrage, value))
                        DataStore.SetData(this, () => DataStore.Model.OhneFrage, value);
                }
            }
        }

        public bool? OhneKat
        {
            get => DataStore.Model?.OhneKat;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.OhneKat, value))
                        DataStore.SetData(this, () => DataStore.Model.OhneKat, value);
                }
            }
        }

        public bool? OhneSkonto
        {
            get => DataStore.Model?.OhneSkonto;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.OhneSkonto, value))
                        DataStore.SetData(this, () => DataStore.Model.OhneSkonto, value);
                }
            }
        }

        public bool? OhneGrp
        {
            get => DataStore.Model?.OhneGrp;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.OhneGrp, value))
                        DataStore.SetData(this, () => DataStore.Model.OhneGrp, value);
                }
            }
        }

        public bool? OhneFUeb
        {
            get => DataStore.Model?.OhneFUeb;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.OhneFUeb, value))
                        DataStore.SetData(this, () => DataStore.Model.OhneFUeb, value);
                }
            }
        }

        /// <summary>
        /// The last of that run of Ohne flags; null, false and true are all stored values that the
        /// comparison tells apart.
        /// </summary>
        public bool? OhneBlgNr
        {
            get => DataStore.Model?.OhneBlgNr;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.OhneBlgNr, value))
                        DataStore.SetData(this, () => DataStore.Model.OhneBlgNr, value);
                }
            }
        }

        /// <summary>
        /// Any int, including 0 and negative numbers, passes through when it differs from the
        /// stored value; no list of allowed values is checked here.
        /// </summary>
        public int? K_Liste
        {
            get => DataStore.Model?.K_Liste;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.K_Liste, value))
                        DataStore.SetData(this, () => DataStore.Model.K_Liste, value);
                }
            }
        }

        /// <summary>
        /// PtkLoesch, HisLoesch, UmsLoesch and VmkLoesch are int? with no range check: a negative
        /// value such as -1 is forwarded to SetData just like a positive one.
        /// </summary>
        public int? PtkLoesch
        {
            get => DataStore.Model?.PtkLoesch;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.PtkLoesch, value))
                        DataStore.SetData(this, () => DataStore.Model.PtkLoesch, value);
                }
            }
        }

        public int? HisLoesch
        {
            get => DataStore.Model?.HisLoesch;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.HisLoesch, value))
                        DataStore.SetData(this, () => DataStore.Model.HisLoesch, value);
                }
            }
        }

        public int? UmsLoesch
        {
            get => DataStore.Model?.UmsLoesch;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.UmsLoesch, value))
                        DataStore.SetData(this, () => DataStore.Model.UmsLoesch, value);
                }
            }
        }

        /// <summary>
        /// Same int? handling: equal numbers are skipped, and null against a number is written.
        /// </summary>
        public int? RNummer
        {
            get => DataStore.Model?.RNummer;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.RNummer, value))
                        DataStore.SetData(this, () => DataStore.Model.RNummer, value);
                }
            }
        }

        public int? VmkLoesch
        {
            get => DataStore.Model?.VmkLoesch;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.VmkLoesch, value))
                        DataStore.SetData(this, () => DataStore.Model.VmkLoesch, value);
                }
            }
        }

        /// <summary>
        /// SichAlle and OhneSich are separate flags; neither setter adjusts the other, so both may
        /// be true at once as far as this class is concerned.
        /// </summary>
        public bool? SichAlle
        {
            get => DataStore.Model?.SichAlle;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.SichAlle, value))
                        DataStore.SetData(this, () => DataStore.Model.SichAlle, value);
                }
            }
        }

        public bool? OhneSich
        {
            get => DataStore.Model?.OhneSich;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.OhneSich, value))
                        DataStore.SetData(this, () => DataStore.Model.OhneSich, value);
                }
            }
        }

        /// <summary>
        /// int? without a range check; 0, negative values and null are forwarded as they are.
        /// </summary>
        public int? SichTurn
        {
            get => DataStore.Model?.SichTurn;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.SichTurn, value))
                        DataStore.SetData(this, () => DataStore.Model.SichTurn, value);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. A Utc value and a Local value
        /// with the same ticks count as equal, so assigning one over the other is skipped and the
        /// stored Kind stays; a difference of one tick is written.
        /// </summary>
        public DateTime? LastSich
        {
            get => DataStore.Model?.LastSich;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.LastSich, value))
                        DataStore.SetData(this, () => DataStore.Model.LastSich, value);
                }
            }
        }

        /// <summary>
        /// Text member with the same rules as Name: ordinal comparison and null distinct from an
        /// empty string.
        /// </summary>
        public string SEPALSID
        {
            get => DataStore.Model?.SEPALSID;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.SEPALSID, value))
                        DataStore.SetData(this, () => DataStore.Model.SEPALSID, value);
                }
            }
        }

        /// <summary>
        /// Text member; no trimming or validation takes place before the value reaches SetData.
        /// </summary>
        public string Disk_Name
        {
            get => DataStore.Model?.Disk_Name;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Disk_Name, value))
                        DataStore.SetData(this, () => DataStore.Model.Disk_Name, value);
                }
            }
        }

        /// <summary>
        /// Three-state flag; as with the others, only a change between null, false and true reaches
        /// SetData.
        /// </summary>
        public bool? MitAssist
        {
            get => DataStore.Model?.MitAssist;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.MitAssist, value))
                        DataStore.SetData(this, () => DataStore.Model.MitAssist, value);
                }
            }
        }

        public bool? Printtext
        {
            get => DataStore.Model?.Printtext;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.Printtext, value))
                        DataStore.SetData(this, () => DataStore.Model.Printtext, value);
                }
            }
        }

        /// <summary>
        /// Plain bool? pass-through to the model member of the same name.
        /// </summary>
        public bool? VMK2UMS
        {
            get => DataStore.Model?.VMK2UMS;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.VMK2UMS, value))
                        DataStore.SetData(this, () => DataStore.Model.VMK2UMS, value);
                }
            }
        }
        /// <summary>
        /// The directory text is passed on without any check that it exists or is well formed; only
        /// inequality with the stored text decides whether SetData runs.
        /// </summary>
        public string Key_Dir
        {
            get => DataStore.Model?.Key_Dir;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Key_Dir, value))
                        DataStore.SetData(this, () => DataStore.Model.Key_Dir, value);
                }
            }
        }

        /// <summary>
        /// Three-state flag handled like the rest; the class does not tie it to Key_Dir or any
        /// other member.
        /// </summary>
        public bool? DTA_Crypt
        {
            get => DataStore.Model?.DTA_Crypt;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.DTA_Crypt, value))
                        DataStore.SetData(this, () => DataStore.Model.DTA_Crypt, value);
                }
            }
        }

        /// <summary>
        /// Text member; case differences count as changes, so "a" over "A" is written.
        /// </summary>
        public string TxtSchl
        {
            get => DataStore.Model?.TxtSchl;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.TxtSchl, value))
                        DataStore.SetData(this, () => DataStore.Model.TxtSchl, value);
                }
            }
        }

        /// <summary>
        /// Belongs to the TORDEREL_ group by name but is declared apart from it; declaration order
        /// has no effect on behavior, and it is compared as int? like TORDEREL_ZS.
        /// </summary>
        public int? TORDEREL_DATS
        {
            get => DataStore.Model?.TORDEREL_DATS;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.TORDEREL_DATS, value))
                        DataStore.SetData(this, () => DataStore.Model.TORDEREL_DATS, value);
                }
            }
        }

        /// <summary>
        /// Text member with the null versus empty string rule; nothing here checks the value
        /// against a file system.
        /// </summary>
        public string DATEVDATEI
        {
            get => DataStore.Model?.DATEVDATEI;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.DATEVDATEI, value))
                        DataStore.SetData(this, () => DataStore.Model.DATEVDATEI, value);
                }
            }
        }

        public bool? VDO2KTO
        {
            get => DataStore.Model?.VDO2KTO;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.VDO2KTO, value))
                        DataStore.SetData(this, () => DataStore.Model.VDO2KTO, value);
                }
            }
        }

        /// <summary>
        /// int? without a range check; null and 0 are distinct stored values.
        /// </summary>
        public int? ZE_Sepa_LS
        {
            get => DataStore.Model?.ZE_Sepa_LS;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.ZE_Sepa_LS, value))
                        DataStore.SetData(this, () => DataStore.Model.ZE_Sepa_LS, value);
                }
            }
        }

        public bool? OhneMeda
        {
            get => DataStore.Model?.OhneMeda;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.OhneMeda, value))
                        DataStore.SetData(this, () => DataStore.Model.OhneMeda, value);
                }
            }
        }

        public bool? SEPA_Anz
        {
            get => DataStore.Model?.SEPA_Anz;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.SEPA_Anz, value))
                        DataStore.SetData(this, () => DataStore.Model.SEPA_Anz, value);
                }
            }
        }

        /// <summary>
        /// Unlike the other Ohne members this one is int?, so it is compared numerically and takes
        /// any integer, not just two or three states.
        /// </summary>
        public int? OhneRueckF
        {
            get => DataStore.Model?.OhneRueckF;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.OhneRueckF, value))
                        DataStore.SetData(this, () => DataStore.Model.OhneRueckF, value);
                }
            }
        }

        /// <summary>
        /// Same long? handling as IzvNr and KalkNr; a null model yields null.
        /// </summary>
        public long? AzvNr
        {
            get => DataStore.Model?.AzvNr;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.AzvNr, value))
                        DataStore.SetData(this, () => DataStore.Model.AzvNr, value);
                }
            }
        }

        /// <summary>
        /// Same DateTime rule as LastSich: only the ticks decide, so a change of Kind alone is not
        /// written.
        /// </summary>
        public DateTime? DtaDat
        {
            get => DataStore.Model?.DtaDat;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.DtaDat, value))
                        DataStore.SetData(this, () => DataStore.Model.DtaDat, value);
                }
            }
        }

        /// <summary>
        /// int? compared by value; with no model loaded the assignment is dropped.
        /// </summary>
        public int? DtaLtNr
        {
            get => DataStore.Model?.DtaLtNr;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.DtaLtNr, value))
                        DataStore.SetData(this, () => DataStore.Model.DtaLtNr, value);
                }
            }
        }

        /// <summary>
        /// Three-state flag; the class does not link it to CAMT_Pfad, so each is set on its own.
        /// </summary>
        public bool? CAMTexport
        {
            get => DataStore.Model?.CAMTexport;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.CAMTexport, value))
                        DataStore.SetData(this, () => DataStore.Model.CAMTexport, value);
                }
            }
        }

        /// <summary>
        /// Path text with the ordinal string comparison. A path differing only in case or in a
        /// trailing separator counts as changed. TORDEREL_Pfad and Key_Dir behave the same way.
        /// </summary>
        public string CAMT_Pfad
        {
            get => DataStore.Model?.CAMT_Pfad;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.CAMT_Pfad, value))
                        DataStore.SetData(this, () => DataStore.Model.CAMT_Pfad, value);
                }
            }
        }

        public bool? MitUltimat
        {
            get => DataStore.Model?.MitUltimat;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.MitUltimat, value))
                        DataStore.SetData(this, () => DataStore.Model.MitUltimat, value);
                }
            }
        }

        public int? KursTage
        {
            get => DataStore.Model?.KursTage;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.KursTage, value))
                        DataStore.SetData(this, () => DataStore.Model.KursTage, value);
                }
            }
        }

        public int? PwrStat
        {
            get => DataStore.Model?.PwrStat;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.PwrStat, value))
                        DataStore.SetData(this, () => DataStore.Model.PwrStat, value);
                }
            }
        }

        public string PwrCode
        {
            get => DataStore.Model?.PwrCode;
            set
            {
                if (DataStore.Model != null)
                {
                    // Model.PwrCode is read without ?. here, unlike in most of the text setters;
                    // the guard on the line above makes both forms behave the same.
                    if (!Equals(DataStore.Model.PwrCode, value))
                        DataStore.SetData(this, () => DataStore.Model.PwrCode, value);
                }
            }
        }

        /// <summary>
        /// Held as text rather than DateTime, so the comparison goes character by character and two
        /// different spellings of one date count as different; the new spelling is then written.
        /// </summary>
        public string PwrDate
        {
            get => DataStore.Model?.PwrDate;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.PwrDate, value))
                        DataStore.SetData(this, () => DataStore.Model.PwrDate, value);
                }
            }
        }

        /// <summary>
        /// int? pass-through with no range check, like PwrStat.
        /// </summary>
        public int? PwrFbst
        {
            get => DataStore.Model?.PwrFbst;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.PwrFbst, value))
                        DataStore.SetData(this, () => DataStore.Model.PwrFbst, value);
                }
            }
        }

        /// <summary>
        /// Saldenausgabe and the Salden text members below are stored independently; setting the
        /// text does not change this flag, and clearing the flag does not clear the text.
        /// </summary>
        public bool? Saldenausgabe
        {
            get => DataStore.Model?.Saldenausgabe;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.Saldenausgabe, value))
                        DataStore.SetData(this, () => DataStore.Model.Saldenausgabe, value);
                }
            }
        }

        public string Saldenadatei
        {
            get => DataStore.Model?.Saldenadatei;
            set
            {
                if (DataStore.Model != null)
                {
                    // Read without ?. behind the guard, as in PwrCode; the behavior matches the
                    // text setters that use ?. here.
                    if (!Equals(DataStore.Model.Saldenadatei, value))
                        DataStore.SetData(this, () => DataStore.Model.Saldenadatei, value);
                }
            }
        }

        /// <summary>
        /// Text member; null and an empty string are distinct stored values.
        /// </summary>
        public string Saldenagvzs
        {
            get => DataStore.Model?.Saldenagvzs;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.Saldenagvzs, value))
                        DataStore.SetData(this, () => DataStore.Model.Saldenagvzs, value);
                }
            }
        }

        /// <summary>
        /// Text member; trailing spaces take part in the comparison and reach the model unchanged.
        /// </summary>
        public string Saldensbsng
        {
            get => DataStore.Model?.Saldensbsng;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.Saldensbsng, value))
                        DataStore.SetData(this, () => DataStore.Model.Saldensbsng, value);
                }
            }
        }

        /// <summary>
        /// Last of the bool? properties; with no model the getter returns null and the setter drops
        /// the value, like every other property in the class.
        /// </summary>
        public bool? Vopaktiv
        {
            get => DataStore.Model?.Vopaktiv;
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model.Vopaktiv, value))
                        DataStore.SetData(this, () => DataStore.Model.Vopaktiv, value);
                }
            }
        }
    }
}
