/*
 * Presents one transaction record, an ITransactionVolume model held by the inherited DataStore, as
 * a bindable item view model. It also acts as a master row that can own a collection of
 * split-entry sub items. Almost every property is a pass-through: the getter reads the matching
 * model member through a null-conditional access, and the setter hands a changed value to
 * DataStore.SetData together with a lambda naming that member, so writes go through the data store
 * and not straight onto the model. GVCode, IsBetragVZNegative, Purpose and DetailContents are
 * instead derived from other members. The expansion state, the sub-item flag and the sub-item
 * collection live in fields of this class, not in the model.
 */
using System;
using System.Linq.Expressions;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.TransactionVolume
{
    /// <summary>
    /// The registration attribute ties this class to ITransactionVolumeItemViewModel with the
    /// InstancePerDependency mode. Each object keeps its own expansion state, sub items and Purpose
    /// cache in the fields below, none of which are shared through the model.
    /// </summary>
    [IoCRegistration(typeof(ITransactionVolumeItemViewModel), IoCInstantiationType.InstancePerDependency)]
    public class TransactionVolumeItemViewModel : BaseItemViewModel<ITransactionVolume>,
        ITransactionVolumeItemViewModel
    {

        /// <summary>
        /// Backing value for HasSubItems. It is assigned from outside and is not derived from
        /// SubItemViewModels, so the flag and the actual collection contents are kept in step only
        /// by whoever sets it.
        /// </summary>
        private bool hasSubItems;
        /// <summary>
        /// Backing value for IsExpanded; it starts false, so a new row is collapsed until something
        /// sets IsExpanded.
        /// </summary>
        private bool isExpanded;
        /// <summary>
        /// Stays null until the first read of SubItemViewModels creates it, so code in this class
        /// reaches it only through that property.
        /// </summary>
        private ObservableRangeCollection<ISplitEntryItemViewModel> subItemViewModels;

        #region Nachrichted

        /// <summary>
        /// This shows the pattern the model-backed properties below share. A null DataStore.Model
        /// makes the getter return null and the setter do nothing, so a row without a model reads
        /// empty and ignores writes. A write reaches SetData only when the static Equals reports a
        /// difference. For strings this is an ordinal, case-sensitive value comparison: "abc" over
        /// "ABC" is stored, the same text again is skipped, and null and the empty string count as
        /// different.
        /// </summary>
        [Required, MaxLength(35)]
        public string Alias
        {
            get => DataStore.Model?.Alias;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Alias, value))
                {
                    // The lambda names the model member to update and is handed to SetData, not
                    // evaluated here. The explicit string type argument is the one later
                    // properties leave to inference.
                    DataStore.SetData<string>(this, () => DataStore.Model.Alias, value);
                }
            }
        }

        /// <summary>
        /// Required is set here and on Alias, Zeit and lfdnr; ValDat below carries only MaxLength.
        /// </summary>
        [Required, MaxLength(8)]
        public DateTime? BuDat
        {
            get => DataStore.Model?.BuDat;
            set
            {
                // Equals on two boxed DateTime? values treats two nulls as equal and skips the
                // write, and compares two dates by their tick values.
                if (DataStore.Model != null && !Equals(DataStore.Model?.BuDat, value))
                {
                    // No explicit type argument here; the generic type of SetData is inferred from
                    // the lambda and the value, here DateTime?.
                    DataStore.SetData(this, () => DataStore.Model.BuDat, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? ValDat
        {
            get => DataStore.Model?.ValDat;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.ValDat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ValDat, value);
                }
            }
        }

        /// <summary>
        /// Zeit is a value-type member, so Equals boxes both nullable ints. Assigning 930 over 930,
        /// or null over null, is skipped, while null over 930 is written.
        /// </summary>
        [Required, MaxLength(4)]
        public int? Zeit
        {
            get => DataStore.Model?.Zeit;
            set
            {
                // DataStore.Model.Zeit is read without ?. because the null check on the left of &&
                // has already passed when this operand runs.
                if (DataStore.Model != null && !Equals(DataStore.Model.Zeit, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zeit, value);
                }
            }
        }

        [Required, MaxLength(10)]
        public long? lfdnr
        {
            get => DataStore.Model?.lfdnr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.lfdnr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.lfdnr, value);
                }
            }
        }

        /// <summary>
        /// Equals on boxed decimals compares numeric value, not scale. With 12.50 stored, assigning
        /// 12.5 counts as equal, SetData is not called, and the stored value keeps its two
        /// decimals.
        /// </summary>
        [MaxLength(12, 2)]
        public decimal? Betrag
        {
            get => DataStore.Model?.Betrag;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Betrag, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Betrag, value);
                }
            }
        }

        [MaxLength(2)]
        public string SH
        {
            get => DataStore.Model?.SH;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.SH, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.SH, value);
                }
            }
        }

        [MaxLength(3)]
        public string WKZ
        {
            get => DataStore.Model?.WKZ;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.WKZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.WKZ, value);
                }
            }
        }

        [MaxLength(4)]
        public string BuSchl
        {
            get => DataStore.Model?.BuSchl;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BuSchl, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BuSchl, value);
                }
            }
        }

        [MaxLength(35)]
        public string Ref
        {
            get => DataStore.Model?.Ref;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Ref, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ref, value);
                }
            }
        }

        [MaxLength(125)]
        public string BuText
        {
            get => DataStore.Model?.BuText;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BuText, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BuText, value);
                }
            }
        }

        [MaxLength(10)]
        public string PriNota
        {
            get => DataStore.Model?.PriNota;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.PriNota, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.PriNota, value);
                }
            }
        }

        /// <summary>
        /// Getter and setter are asymmetric: reading joins several model members into one text,
        /// while writing updates only the model's GVCode.
        /// </summary>
        [MaxLength(3)]
        public string GVCode
        {
            // Example: GVCode "166", BankTxCode "PMNT" and CrDeSwap true read as "166 PMNT X".
            // With CrDeSwap false the result is "166 PMNT " with a trailing space. Null parts
            // concatenate as empty text, so with no model this returns two spaces, not null.
            get => DataStore.Model?.GVCode + " " + DataStore.Model?.BankTxCode + " " + (DataStore.Model?.CrDeSwap == true ? "X" : "");
            set
            {
                // The comparison is against the stored GVCode alone, not against the joined text
                // that the getter returns.
                if (DataStore.Model != null && !Equals(DataStore.Model?.GVCode, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.GVCode, value);
                }
            }
        }

        [MaxLength(12)]
        public string ABLZ
        {
            get => DataStore.Model?.ABLZ;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.ABLZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ABLZ, value);
                }
            }
        }

        [MaxLength(35)]
        public string AKTO
        {
            get => DataStore.Model?.AKTO;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.AKTO, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AKTO, value);
                }
            }
        }

        [MaxLength(3)]
        public string TSchlErg
        {
            get => DataStore.Model?.TSchlErg;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.TSchlErg, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.TSchlErg, value);
                }
            }
        }

        [MaxLength(10)]
        public string GrBuNr
        {
            get => DataStore.Model?.GrBuNr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.GrBuNr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.GrBuNr, value);
                }
            }
        }

        [MaxLength(5)]
        public string AnzPos
        {
            get => DataStore.Model?.AnzPos;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.AnzPos, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.AnzPos, value);
                }
            }
        }

        [MaxLength(12)]
        public string BtxTAN
        {
            get => DataStore.Model?.BtxTAN;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BtxTAN, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BtxTAN, value);
                }
            }
        }

        [MaxLength(35)]
        public string BnkRef
        {
            get => DataStore.Model?.BnkRef;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BnkRef, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BnkRef, value);
                }
            }
        }

        [MaxLength(70)]
        public string Name
        {
            get => DataStore.Model?.Name;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Name, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Name, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zusatz
        {
            get => DataStore.Model?.Zusatz;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zusatz, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zusatz, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck1
        {
            get => DataStore.Model?.Zweck1;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck1, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck2
        {
            get => DataStore.Model?.Zweck2;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck2, value);
                }
            }
        }

        [MaxLength(35)]
        public string Info
        {
            get => DataStore.Model?.Info;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Info, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Info, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck3
        {
            get => DataStore.Model?.Zweck3;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck3, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck3, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck4
        {
            get => DataStore.Model?.Zweck4;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck4, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck4, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck5
        {
            get => DataStore.Model?.Zweck5;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck5, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck5, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck6
        {
            get => DataStore.Model?.Zweck6;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck6, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck6, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck7
        {
            get => DataStore.Model?.Zweck7;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck7, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck7, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck8
        {
            get => DataStore.Model?.Zweck8;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck8, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck8, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck9
        {
            get => DataStore.Model?.Zweck9;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck9, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck9, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck10
        {
            get => DataStore.Model?.Zweck10;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck10, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck10, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck11
        {
            get => DataStore.Model?.Zweck11;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck11, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck11, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck12
        {
            get => DataStore.Model?.Zweck12;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck12, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck12, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck13
        {
            get => DataStore.Model?.Zweck13;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck13, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck13, value);
                }
            }
        }

        [MaxLength(27)]
        public string Zweck14
        {
            get => DataStore.Model?.Zweck14;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck14, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck14, value);
                }
            }
        }

        [MaxLength(15)]
        public string Kategorie
        {
            get => DataStore.Model?.Kategorie;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Kategorie, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Kategorie, value);
                }
            }
        }

        [MaxLength(15)]
        public string UKategorie
        {
            get => DataStore.Model?.UKategorie;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.UKategorie, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.UKategorie, value);
                }
            }
        }

        [MaxLength(15)]
        public string Feld_28
        {
            get => DataStore.Model?.Feld_28;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Feld_28, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Feld_28, value);
                }
            }
        }

        [MaxLength(35)]
        public string WeitereRef
        {
            get => DataStore.Model?.WeitereRef;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.WeitereRef, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.WeitereRef, value);
                }
            }
        }

        [MaxLength(1)]
        public string Art
        {
            get => DataStore.Model?.Art;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Art, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Art, value);
                }
            }
        }

        /// <summary>
        /// Same value-based decimal comparison as Betrag. IsBetragVZNegative reads this property.
        /// </summary>
        [MaxLength(13, 2)]
        public decimal? BetragVZ
        {
            get => DataStore.Model?.BetragVZ;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.BetragVZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BetragVZ, value);
                }
            }
        }

        public bool IsBetragVZNegative
        {
            // This is a lifted comparison on decimal?. A null BetragVZ, including the no-model
            // case, yields false, so only a present value below zero, such as -0.01, gives true.
            // It is computed on each read and has no setter.
            get => BetragVZ < 0;
        }

        [MaxLength(1)]
        public string HS
        {
            get => DataStore.Model?.HS;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HS, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.HS, value);
                }
            }
        }

        [MaxLength(14)]
        public string BetragDesc
        {
            get => DataStore.Model?.BetragDesc;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BetragDesc, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BetragDesc, value);
                }
            }
        }

        [MaxLength(14)]
        public string BetragAsc
        {
            get => DataStore.Model?.BetragAsc;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BetragAsc, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BetragAsc, value);
                }
            }
        }

        [MaxLength(3)]
        public int? CAMT
        {
            get => DataStore.Model?.CAMT;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.CAMT, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.CAMT, value);
                }
            }
        }

        [MaxLength(35)]
        public string U_Name
        {
            get => DataStore.Model?.U_Name;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.U_Name, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.U_Name, value);
                }
            }
        }

        [MaxLength(35)]
        public string Name_2
        {
            get => DataStore.Model?.Name_2;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Name_2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Name_2, value);
                }
            }
        }

        [MaxLength(35)]
        public string U_Name_2
        {
            get => DataStore.Model?.U_Name_2;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.U_Name_2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.U_Name_2, value);
                }
            }
        }

        [MaxLength(35)]
        public string IBAN_2
        {
            get => DataStore.Model?.IBAN_2;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.IBAN_2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.IBAN_2, value);
                }
            }
        }

        [MaxLength(35)]
        public string GID_Cred
        {
            get => DataStore.Model?.GID_Cred;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.GID_Cred, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.GID_Cred, value);
                }
            }
        }

        [MaxLength(35)]
        public string Ref_E2E
        {
            get => DataStore.Model?.Ref_E2E;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Ref_E2E, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ref_E2E, value);
                }
            }
        }

        [MaxLength(35)]
        public string Ref_Mandat
        {
            get => DataStore.Model?.Ref_Mandat;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Ref_Mandat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ref_Mandat, value);
                }
            }
        }

        [MaxLength(4)]
        public string PurpCode
        {
            get => DataStore.Model?.PurpCode;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.PurpCode, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.PurpCode, value);
                }
            }
        }

        [MaxLength(35)]
        public string ScheckNr
        {
            get => DataStore.Model?.ScheckNr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.ScheckNr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ScheckNr, value);
                }
            }
        }

        [MaxLength(4)]
        public string RetCode
        {
            get => DataStore.Model?.RetCode;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.RetCode, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.RetCode, value);
                }
            }
        }

        [MaxLength(105)]
        public string RetInfo
        {
            get => DataStore.Model?.RetInfo;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.RetInfo, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.RetInfo, value);
                }
            }
        }

        [MaxLength(35)]
        public string Ref_C54
        {
            get => DataStore.Model?.Ref_C54;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Ref_C54, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Ref_C54, value);
                }
            }
        }

        [MaxLength(35)]
        public string PayInf_ID
        {
            get => DataStore.Model?.PayInf_ID;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.PayInf_ID, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.PayInf_ID, value);
                }
            }
        }

        [MaxLength(11)]
        public string BIC_Cred
        {
            get => DataStore.Model?.BIC_Cred;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BIC_Cred, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BIC_Cred, value);
                }
            }
        }

        [MaxLength(11)]
        public string BIC_Debt
        {
            get => DataStore.Model?.BIC_Debt;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BIC_Debt, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BIC_Debt, value);
                }
            }
        }

        [MaxLength(12)]
        public string BankTxCode
        {
            get => DataStore.Model?.BankTxCode;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.BankTxCode, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BankTxCode, value);
                }
            }
        }

        /// <summary>
        /// Unlike the other members this is a plain bool, so bindings never see null here.
        /// </summary>
        [MaxLength(1)]
        public bool CrDeSwap
        {
            // With no model, Model?.CrDeSwap is null and ?? turns it into false. This matches the
            // getter of GVCode, which appends "X" only for true.
            get => DataStore.Model?.CrDeSwap ?? false;
            set
            {
                // The incoming value is never null, so assigning false over a stored false is
                // skipped. Any write that does happen changes what GVCode reads as.
                if (DataStore.Model != null && !Equals(DataStore.Model.CrDeSwap, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.CrDeSwap, value);
                }
            }
        }


        /// <summary>
        /// Cache for Purpose. It is filled on the first read that produces text, is then returned
        /// as is, and this class never resets it.
        /// </summary>
        private string purpose;

        public string Purpose
        {
            // Builds the text from the Zweck lines at most once per object and then serves it from
            // the purpose field.
            get
            {
                if (purpose != null)
                {
                    return purpose;
                }
                else
                {
                    // Starts as null, not empty. C# concatenation treats a null operand as empty,
                    // so the first += simply takes that line, and if every line is null or empty
                    // the result stays null.
                    string purposeString = null;
                    // Lines are appended in order from Zweck1 to Zweck14 with no separator, and
                    // null or empty ones are skipped. Example: Zweck1 "INV 1", Zweck2 empty,
                    // Zweck3 "CUST 2" gives "INV 1CUST 2". Any spacing comes only from the lines
                    // themselves.
                    if (!string.IsNullOrEmpty(this.Zweck1))
                    {
                        purposeString += this.Zweck1;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck2))
                    {
                        purposeString += this.Zweck2;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck3))
                    {
                        purposeString += this.Zweck3;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck4))
                    {
                        purposeString += this.Zweck4;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck5))
                    {
                        purposeString += this.Zweck5;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck6))
                    {
                        purposeString += this.Zweck6;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck7))
                    {
                        purposeString += this.Zweck7;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck8))
                    {
                        purposeString += this.Zweck8;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck9))
                    {
                        purposeString += this.Zweck9;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck10))
                    {
                        purposeString += this.Zweck10;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck11))
                    {
                        purposeString += this.Zweck11;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck12))
                    {
                        purposeString += this.Zweck12;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck13))
                    {
                        purposeString += this.Zweck13;
                    }
                    if (!string.IsNullOrEmpty(this.Zweck14))
                    {
                        purposeString += this.Zweck14;
                    }
                    // When purposeString is still null the cache stays null, so the check above
                    // fails again. The lines are then read afresh on every access until at least
                    // one of them has text.
                    this.purpose = purposeString;
                    return this.purpose;
                }
            }
        }

        #endregion

        #region IMasterRowViewModel

        /// <summary>
        /// Lazily creates the collection on first read and returns that same instance afterwards,
        /// so bindings and callers that add items share one collection. Reading DetailContents also
        /// goes through here and will create it.
        /// </summary>
        public ObservableRangeCollection<ISplitEntryItemViewModel> SubItemViewModels
        {
            get => subItemViewModels ?? (subItemViewModels = new ObservableRangeCollection<ISplitEntryItemViewModel>());
        }

        public bool HasSubItems
        {
            get => hasSubItems;
            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged,
                // unlike IsExpanded below.
                hasSubItems = value;
                this.RaisePropertyChanged(() => HasSubItems);
            }
        }

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                // The guard stops repeated assignments of the same value from notifying. The field
                // is updated before either notification, so every handler reads the new state.
                if (isExpanded != value)
                {
                    isExpanded = value;
                    // Bound views hear PropertyChanged first, and ExpandedChanged subscribers run
                    // after it through OnExpandedChanged.
                    RaisePropertyChanged(() => IsExpanded);
                    OnExpandedChanged();
                }
            }
        }

        /// <summary>
        /// Raised only from OnExpandedChanged, so only on an actual change of IsExpanded, always
        /// with EventArgs.Empty and this row as sender.
        /// </summary>
        public event EventHandler ExpandedChanged;
        /// <summary>
        /// Virtual so a derived class can react to expansion. An override that skips the base call
        /// stops ExpandedChanged from being raised at all.
        /// </summary>
        protected virtual void OnExpandedChanged()
        {
            // The null-conditional invoke makes raising the event with no subscribers a no-op.
            ExpandedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilt on each read from the sub items' ToString results in collection order.
        /// </summary>
        public string DetailContents
        {
            get
            {
                // Starts from the empty string, so a row with no sub items yields "", never null.
                string tmp = string.Empty;
                foreach (var item in SubItemViewModels)
                {
                    // Each item's text is followed by one space. Example: two sub items whose
                    // ToString gives "A" and "B" produce "A B ", including the trailing space.
                    tmp += item.ToString() + " ";
                }
                return tmp;
            }
        }

        #endregion
    }
}
