/*
 * Wraps one IForeignOrders record for display and editing. Nearly every property reads through
 * DataStore.Model and writes through DataStore.SetData, and a write happens only when a model is
 * loaded and the value differs. Typ and AufEmpName are exceptions: they live in fields of this
 * view model and never touch the model. A few read-only properties turn the numeric text in
 * AufGebZuL and AufArt into short codes or German labels and cache the result in private fields.
 * Only the AufGebZuL setter clears its caches and announces the change. IsSepa and Zweck are
 * computed again on every read.
 */
namespace ProfiCash.ViewModels
{
    using Interfaces.Models;
    using Common.Attributes;
    using Interfaces.ViewModels;
    using Interfaces.ViewModels.Base;
    using System;
    using Base;

    /// <summary>
    /// Registered against IForeignOrdersItemViewModel with the Transient instantiation type. The
    /// parameterless constructor further down is the only one this class declares.
    /// </summary>
    [IoCRegistration(typeof(IForeignOrdersItemViewModel), IoCInstantiationType.Transient)]
    public class ForeignOrdersItemViewModel : BaseItemViewModel<IForeignOrders>, IForeignOrdersItemViewModel
    {
        /// <summary>
        /// Typ and AufEmpName are held only in fields here, not in the model, so writing them never
        /// goes through DataStore.SetData.
        /// </summary>
        private string typ;
        /// <summary>
        /// Cache for Fees. Null means either not derived yet or not derivable from the current
        /// AufGebZuL. Only the AufGebZuL setter sets it back to null.
        /// </summary>
        private string fees;
        /// <summary>
        /// Cache for FeesText. It stays null whenever Fees is null or is not one of the three
        /// mapped codes, and in that case it is evaluated again on each read.
        /// </summary>
        private string feesText;
        /// <summary>
        /// Cache for AuftragsArt. Once it holds a non-empty text, nothing in this class sets it
        /// back to null or empty.
        /// </summary>
        private string auftragsArt;
        private string aufEmpName;

        /// <summary>
        /// Only the base initialization runs here. The fees, feesText and auftragsArt caches are
        /// not touched, so values cached before this call stay in use.
        /// </summary>
        public override void InitFromModel(IForeignOrders model)
        {
            base.InitFromModel(model);
        }

        /// <summary>
        /// Exposes the record the DataStore holds. It can be null before a model is loaded, which
        /// is why every model-backed getter uses ?. and every model-backed setter checks for null
        /// first.
        /// </summary>
        public IForeignOrders Model => DataStore.Model;

        public string Typ
        {
            get => typ;
            set
            {
                // The inequality check keeps RaisePropertyChanged from firing when the same text
                // is assigned again. String inequality is ordinal and case-sensitive, so "abc"
                // replacing "ABC" still counts as a change.
                if (typ != value)
                {
                    typ = value;
                    // The notification is raised only after the field is updated, so a listener
                    // that reads Typ in response sees the new value.
                    RaisePropertyChanged(() => Typ);
                }
            }
        }

        /// <summary>
        /// Maps the integer held in AufGebZuL to one of three short codes. Any other integer is
        /// passed back unchanged as the original text.
        /// </summary>
        public string Fees
        {
            get
            {
                // The code is derived once and cached in fees; the null check means a mapped value
                // is only recomputed after AufGebZuL changes. If AufGebZuL is not an integer,
                // fees stays null, so FeesText also returns null.
                if (fees == null && int.TryParse(this.AufGebZuL, out int status))
                {
                    // Example: AufGebZuL "01" parses to 1 and gives "our". " 2 " also parses,
                    // because int.TryParse accepts surrounding whitespace, and gives "ben". "7"
                    // gives "7" through the default branch. "x" or null never reaches this switch.
                    switch (status)
                    {
                        case 0:
                            fees = "sha";
                            break;
                        case 1:
                            fees = "our";
                            break;
                        case 2:
                            fees = "ben";
                            break;
                        default:
                            // An unmapped integer is cached as the raw AufGebZuL text, not in its
                            // parsed form, so "+5" stays "+5" rather than becoming "5".
                            fees = this.AufGebZuL;
                            break;
                    }
                }

                return fees;
            }
        }

        /// <summary>
        /// Describes the code that Fees returns. Reading it also triggers the lazy derivation
        /// inside Fees, so both caches fill on the first read of FeesText.
        /// </summary>
        public string FeesText
        {
            get
            {
                // The null check alone decides whether to derive, so a text that has been found is
                // reused until the AufGebZuL setter clears it.
                if (feesText == null)
                {
                    // Only the three codes produced for 0, 1 and 2 have a description. An echoed
                    // raw value such as "7" matches no case, so feesText stays null and this
                    // switch runs again on every read until AufGebZuL changes.
                    switch (Fees)
                    {
                        case "sha":
                            // The embedded newline makes this description span two lines wherever
                            // it is shown as-is.
                            feesText = "00 = Transfergebühren zu Lasten Auftraggeber /\n fremde Gebühren zu Lasten Empfänger";
                            break;
                        case "our":
                            feesText = "01 = zu Lasten Auftraggeber";
                            break;
                        case "ben":
                            feesText = "02 = zu Lasten Empfänger";
                            break;
                    }
                }

                return feesText;
            }
        }

        /// <summary>
        /// Turns the integer in AufArt into a numbered German description. The codes with their own
        /// text are 0 to 3, 10, 11, 13 to 15, 20 to 23 and 30 to 33.
        /// </summary>
        public string AuftragsArt
        {
            get
            {
                // Unlike Fees, the test is IsNullOrEmpty, and the AufArt setter neither clears
                // this cache nor raises a change for AuftragsArt. Once a non-empty result is
                // stored, later changes to AufArt on the same instance are not reflected here.
                if (string.IsNullOrEmpty(auftragsArt) && int.TryParse(this.AufArt, out int status))
                {
                    // Example: AufArt "1" gives "01 = SEPA-Überweisung", and "12" has no case so
                    // it falls to the default. A null or non-numeric AufArt leaves the cache
                    // unset, so the getter returns null.
                    switch (status)
                    {
                        case 0:
                            auftragsArt = "00 = Standardübermittlung";
                            break;
                        case 1:
                            auftragsArt = "01 = SEPA-Überweisung";
                            break;
                        case 2:
                            auftragsArt = "02 = SEPA - Basis - Lastschrift";
                            break;
                        case 3:
                            auftragsArt = "03 = SEPA-Firmen-Lastschrift";
                            break;
                        case 10:
                            auftragsArt = "10 = Telex-Zahlung oder Swift-Eilig in EURO oder Währung";
                            break;
                        case 11:
                            auftragsArt = "11 = Taggleiche Eilüberweisung in EURO (EUE-Überweisung)";
                            break;
                        case 13:
                            auftragsArt = "13 = EURO-STP-fähige Zahlung";
                            break;
                        case 14:
                            auftragsArt = "14 = EURO-Zahlung ohne Meldeteil";
                            break;
                        case 15:
                            auftragsArt = "15 = Massenzahlung via TIPANET";
                            break;
                        case 20:
                            auftragsArt = "20 = Scheckziehung, Versandform freigestellt";
                            break;
                        case 21:
                            auftragsArt = "21 = Scheckziehung, Versandform per Einschreiben";
                            break;
                        case 22:
                            auftragsArt = "22 = Scheckziehung, Versandform per Eilboten";
                            break;
                        case 23:
                            auftragsArt = "23 = Scheckziehung, Versandform per Einschreiben/Eilboten";
                            break;
                        case 30:
                            auftragsArt = "30 = Scheckziehung an Auftraggeber, Versandform freigestellt";
                            break;
                        case 31:
                            auftragsArt = "31 = Scheckziehung an Auftraggeber, Versandform per Einschreiben";
                            break;
                        case 32:
                            auftragsArt = "32 = Scheckziehung an Auftraggeber, Versandform per Eilboten";
                            break;
                        case 33:
                            auftragsArt = "33 = Scheckziehung an Auftraggeber, Versandform per Einschreiben/Eilboten";
                            break;
                        default:
                            // Any other integer, such as "4" or "-1", is cached as the unparsed
                            // AufArt text. That text cannot be empty because it parsed, so this
                            // result is kept from then on.
                            auftragsArt = this.AufArt;
                            break;
                    }
                }

                return auftragsArt;
            }
        }

        /// <summary>
        /// Recomputed from AufArt on every read with no cache, so it follows the current AufArt
        /// even when the cached AuftragsArt does not.
        /// </summary>
        public bool IsSepa
        {
            get
            {
                if (int.TryParse(this.AufArt, out int status))
                {
                    // Codes 1, 2 and 3 are the ones AuftragsArt labels as SEPA. "03" parses to 3
                    // and counts, while 13 and 0 do not.
                    return status == 1 || status == 2 || status == 3;
                }

                // A null, empty or non-numeric AufArt ends here, because TryParse fails for all
                // three.
                return false;
            }
        }

        /// <summary>
        /// Each part is trimmed, and a null part concatenates as an empty string, before the four
        /// are joined with newlines. Trim('\n') then strips only outer newlines, so inner blank
        /// lines remain. Example: " A ", null, "B", null gives "A\n\nB\n" and finally "A\n\nB";
        /// four nulls give an empty string. Setting an AufZweck property raises no change for
        /// Zweck.
        /// </summary>
        public string Zweck => (this.AufZweck1?.Trim() + "\n" + this.AufZweck2?.Trim() + "\n" + this.AufZweck3?.Trim() + "\n" + this.AufZweck4?.Trim()).Trim('\n');

        public string AufEmpName
        {
            get => aufEmpName;
            // Stored through the base class's Set helper on the local field. Unlike the
            // model-backed properties, this never goes through DataStore.
            set => Set(ref aufEmpName, value);
        }

        /// <summary>
        /// Adds nothing to the base constructor. The model-backed state comes from the DataStore,
        /// and the remaining state lives in the fields above.
        /// </summary>
        public ForeignOrdersItemViewModel()
            : base()
        {
        }

        /// <summary>
        /// Required and MaxLength are only attributes on the property. This setter enforces
        /// neither, so a value of any length or a null still reaches SetData.
        /// </summary>
        [Required]
        [MaxLength(10)]
        public long? AufLfd
        {
            // Returns null both when no model is loaded and when the model's own value is null,
            // and callers cannot tell these two apart.
            get => DataStore.Model?.AufLfd;
            set
            {
                // Every model-backed setter below follows this pattern. A write with no model
                // loaded is dropped without notice. object.Equals, which handles null and boxed
                // nullable values, skips writes of an equal value, so SetData is called only for
                // real changes.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufLfd, value))
                {
                    // The expression names the model member that SetData writes, and this view
                    // model is passed as the first argument. Notification for the property is left
                    // to SetData, since the setter raises nothing itself.
                    DataStore.SetData(this, () => DataStore.Model.AufLfd, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufAbsId
        {
            get => DataStore.Model?.AufAbsId;
            set
            {
                // Strings are compared ordinally, so changing only letter case, for example "abc"
                // to "ABC", counts as a difference and is written.
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufAbsId, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufAbsId, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufEmpId
        {
            get => DataStore.Model?.AufEmpId;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufEmpId, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufEmpId, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufEmpSw
        {
            get => DataStore.Model?.AufEmpSw;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufEmpSw, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufEmpSw, value);
                }
            }
        }

        [MaxLength(34)]
        public string AufEmpKt
        {
            get => DataStore.Model?.AufEmpKt;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufEmpKt, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufEmpKt, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? AufFaell
        {
            get => DataStore.Model?.AufFaell;
            set
            {
                // DateTime equality compares ticks only and ignores DateTimeKind. Assigning the
                // same instant with a different Kind is therefore skipped, while a different time
                // of day on the same date is written.
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufFaell, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufFaell, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufArt
        {
            get => DataStore.Model?.AufArt;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufArt, value))
                {
                    // Only the model value changes here. No change is raised for AuftragsArt or
                    // IsSepa, and the auftragsArt cache keeps its earlier text.
                    DataStore.SetData(this, () => DataStore.Model.AufArt, value);
                }
            }
        }

        [MaxLength(30)]
        public string AufZusa
        {
            get => DataStore.Model?.AufZusa;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufZusa, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufZusa, value);
                }
            }
        }

        [MaxLength(16, 2)]
        public decimal? AufBetr
        {
            get => DataStore.Model?.AufBetr;
            set
            {
                // Decimal equality is numeric, so assigning 10.50 over a stored 10.5 counts as
                // equal and nothing is written. The stored scale stays as it was.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufBetr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufBetr, value);
                }
            }
        }

        [MaxLength(16, 6)]
        public decimal? AufKurs
        {
            get => DataStore.Model?.AufKurs;
            set
            {
                // Same numeric comparison as AufBetr. A rate that differs only in trailing zeros,
                // such as 1.2000 against 1.2, is not written.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufKurs, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufKurs, value);
                }
            }
        }

        [MaxLength(16, 2)]
        public decimal? AufGeb
        {
            get => DataStore.Model?.AufGeb;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufGeb, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufGeb, value);
                }
            }
        }

        [MaxLength(16, 2)]
        public decimal? AufNetto
        {
            get => DataStore.Model?.AufNetto;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufNetto, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufNetto, value);
                }
            }
        }

        /// <summary>
        /// AufZweck1 to AufZweck4 are the four lines that Zweck joins. Setting one of them updates
        /// only its own model field.
        /// </summary>
        [MaxLength(35)]
        public string AufZweck1
        {
            get => DataStore.Model?.AufZweck1;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufZweck1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufZweck1, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufZweck2
        {
            get => DataStore.Model?.AufZweck2;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufZweck2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufZweck2, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufZweck3
        {
            get => DataStore.Model?.AufZweck3;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufZweck3, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufZweck3, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufZweck4
        {
            get => DataStore.Model?.AufZweck4;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufZweck4, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufZweck4, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? AufDatAus1
        {
            get => DataStore.Model?.AufDatAus1;
            set
            {
                // Like AufFaell, equality here ignores DateTimeKind, so only a different tick
                // count causes a write.
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufDatAus1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufDatAus1, value);
                }
            }
        }

        [MaxLength(16)]
        public string AufAbsRef
        {
            get => DataStore.Model?.AufAbsRef;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufAbsRef, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufAbsRef, value);
                }
            }
        }

        [MaxLength(5)]
        public string AufTrCode
        {
            get => DataStore.Model?.AufTrCode;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufTrCode, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufTrCode, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? AufDatRec1
        {
            get => DataStore.Model?.AufDatRec1;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufDatRec1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufDatRec1, value);
                }
            }
        }

        [MaxLength(16)]
        public string AufEmpRef
        {
            get => DataStore.Model?.AufEmpRef;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufEmpRef, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufEmpRef, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? AufDatAus2
        {
            get => DataStore.Model?.AufDatAus2;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufDatAus2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufDatAus2, value);
                }
            }
        }

        [MaxLength(3)]
        public string AufWkz
        {
            get => DataStore.Model?.AufWkz;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufWkz, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufWkz, value);
                }
            }
        }

        [MaxLength(1)]
        public bool? AufMeldkz
        {
            get => DataStore.Model?.AufMeldkz;
            set
            {
                // For a nullable bool, null and false differ, so clearing a stored false to null
                // is written, and so is the reverse.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufMeldkz, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufMeldkz, value);
                }
            }
        }

        [MaxLength(3)]
        public string AufMeldAnz
        {
            get => DataStore.Model?.AufMeldAnz;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufMeldAnz, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufMeldAnz, value);
                }
            }
        }

        [MaxLength(1)]
        public string AufNeu
        {
            get => DataStore.Model?.AufNeu;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufNeu, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufNeu, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufGebZuL
        {
            get => DataStore.Model?.AufGebZuL;
            set
            {
                // This is the only model-backed setter that does more than write the value,
                // because Fees and FeesText are derived from it.
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufGebZuL, value))
                {
                    // SetData runs first so that the caches cleared next are rebuilt from the new
                    // AufGebZuL, not the old one.
                    DataStore.SetData(this, () => DataStore.Model.AufGebZuL, value);
                    // Both caches are reset because FeesText is derived from Fees. Leaving
                    // feesText set would keep the old description next to a new code.
                    fees = null;
                    feesText = null;
                    // The notifications come after the reset, so a listener that reads Fees or
                    // FeesText in response gets freshly derived values. Example: changing "0" to
                    // "2" turns Fees from "sha" to "ben" and FeesText to the 02 description.
                    RaisePropertyChanged(() => Fees);
                    RaisePropertyChanged(() => FeesText);
                }
            }
        }

        [MaxLength(2)]
        public int? AufW1
        {
            get => DataStore.Model?.AufW1;
            set
            {
                // AufW1 to AufW4 are nullable ints passed straight through. Boxed comparison
                // treats null and 0 as different, so either change is written.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufW1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufW1, value);
                }
            }
        }

        [MaxLength(2)]
        public int? AufW2
        {
            get => DataStore.Model?.AufW2;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufW2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufW2, value);
                }
            }
        }

        [MaxLength(2)]
        public int? AufW3
        {
            get => DataStore.Model?.AufW3;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufW3, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufW3, value);
                }
            }
        }

        [MaxLength(2)]
        public int? AufW4
        {
            get => DataStore.Model?.AufW4;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufW4, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufW4, value);
                }
            }
        }

        [MaxLength(25)]
        public string AufWText
        {
            get => DataStore.Model?.AufWText;
            set
            {
                // No derived property in this class reads this text, so a change here affects only
                // the model field.
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufWText, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufWText, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufOrd1
        {
            get => DataStore.Model?.AufOrd1;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufOrd1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufOrd1, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufOrd2
        {
            get => DataStore.Model?.AufOrd2;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufOrd2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufOrd2, value);
                }
            }
        }

        [MaxLength(1)]
        public int? AufLfdBan
        {
            get => DataStore.Model?.AufLfdBan;
            set
            {
                // Nullable int compared by value after boxing. Equal numbers are skipped, while
                // moving between null and any number is written.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufLfdBan, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufLfdBan, value);
                }
            }
        }

        [MaxLength(1)]
        public int? AufRW1
        {
            get => DataStore.Model?.AufRW1;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufRW1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufRW1, value);
                }
            }
        }

        [MaxLength(3)]
        public int? AufGrp
        {
            get => DataStore.Model?.AufGrp;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufGrp, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufGrp, value);
                }
            }
        }

        [MaxLength(5)]
        public string AufTurnus
        {
            get => DataStore.Model?.AufTurnus;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufTurnus, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufTurnus, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? AufEnde
        {
            get => DataStore.Model?.AufEnde;
            set
            {
                // Like the other date properties, a write happens only when the tick count differs
                // or one side is null.
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufEnde, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufEnde, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? AufLAusf
        {
            get => DataStore.Model?.AufLAusf;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufLAusf, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufLAusf, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? AufBegin
        {
            get => DataStore.Model?.AufBegin;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufBegin, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufBegin, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? AufNFael
        {
            get => DataStore.Model?.AufNFael;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufNFael, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufNFael, value);
                }
            }
        }

        [MaxLength(1)]
        public bool? AufAbr
        {
            get => DataStore.Model?.AufAbr;
            set
            {
                // Same nullable bool rule as AufMeldkz: null, false and true are three distinct
                // values, and each change between them is written.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufAbr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufAbr, value);
                }
            }
        }

        [MaxLength(16, 2)]
        public decimal? AufEurGeg
        {
            get => DataStore.Model?.AufEurGeg;
            set
            {
                // Numeric decimal comparison, so values differing only in trailing zeros count as
                // equal and the stored value keeps its scale.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufEurGeg, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufEurGeg, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufStell
        {
            get => DataStore.Model?.AufStell;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufStell, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufStell, value);
                }
            }
        }

        [MaxLength(12, 6)]
        public decimal? AufKursEur
        {
            get => DataStore.Model?.AufKursEur;
            set
            {
                // Compared the same way as AufKurs. The attribute arguments differ from AufKurs,
                // but this setter checks neither.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufKursEur, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufKursEur, value);
                }
            }
        }

        [MaxLength(16, 2)]
        public decimal? AufBetr95
        {
            get => DataStore.Model?.AufBetr95;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufBetr95, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufBetr95, value);
                }
            }
        }

        [MaxLength(12, 2)]
        public decimal? AufKurs95
        {
            get => DataStore.Model?.AufKurs95;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufKurs95, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufKurs95, value);
                }
            }
        }

        [MaxLength(1)]
        public string AufUPD
        {
            get => DataStore.Model?.AufUPD;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufUPD, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufUPD, value);
                }
            }
        }

        [MaxLength(14)]
        public string AufBelegNr
        {
            get => DataStore.Model?.AufBelegNr;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufBelegNr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufBelegNr, value);
                }
            }
        }

        [MaxLength(35)]
        public string AufAbsIdGe
        {
            get => DataStore.Model?.AufAbsIdGe;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufAbsIdGe, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufAbsIdGe, value);
                }
            }
        }

        [MaxLength(10)]
        public long? AufKtoGeb
        {
            get => DataStore.Model?.AufKtoGeb;
            set
            {
                // Nullable long compared by value after boxing. Setting 0 over null is written,
                // because null and 0 are not equal.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufKtoGeb, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufKtoGeb, value);
                }
            }
        }

        [MaxLength(8)]
        public int? AufBLZGeb
        {
            get => DataStore.Model?.AufBLZGeb;
            set
            {
                // Stored as a nullable int. Any leading zeros a user types are not kept, because
                // the value is numeric rather than text.
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufBLZGeb, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufBLZGeb, value);
                }
            }
        }

        [MaxLength(3)]
        public string AufWKZGeb
        {
            get => DataStore.Model?.AufWKZGeb;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.AufWKZGeb, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufWKZGeb, value);
                }
            }
        }

        [MaxLength(2)]
        public int? AufHBCIkz
        {
            get => DataStore.Model?.AufHBCIkz;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufHBCIkz, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufHBCIkz, value);
                }
            }
        }

        [MaxLength(3)]
        public int? AufHBCIlkz
        {
            get => DataStore.Model?.AufHBCIlkz;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.AufHBCIlkz, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AufHBCIlkz, value);
                }
            }
        }

        [MaxLength(35)]
        public string Ref_Auftr
        {
            get => DataStore.Model?.Ref_Auftr;
            set
            {
                // Ordinal string comparison as in AufAbsId. Text that differs only by trailing
                // spaces counts as a change and is written unchanged, without trimming.
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.Ref_Auftr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ref_Auftr, value);
                }
            }
        }

        [MaxLength(35)]
        public string Ref_Mandat
        {
            get => DataStore.Model?.Ref_Mandat;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.Ref_Mandat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ref_Mandat, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? Dat_Mandat
        {
            get => DataStore.Model?.Dat_Mandat;
            set
            {
                // Date equality again ignores DateTimeKind, so only a different tick count or a
                // move to or from null leads to SetData.
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.Dat_Mandat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Dat_Mandat, value);
                }
            }
        }

        [MaxLength(1)]
        public int? LS_Art
        {
            get => DataStore.Model?.LS_Art;
            set
            {
                // Nullable int compared after boxing. The extra ?. in the check has no effect
                // because the model was already checked for null.
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.LS_Art, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LS_Art, value);
                }
            }
        }
    }
}
