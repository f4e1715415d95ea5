/*
 * Wraps one IForeignHistory record for display and editing, and derives readable labels from its
 * coded fields. Each wrapped property reads from and writes to DataStore.Model through
 * DataStore.SetData, and returns null or drops the write while no model is attached. The derived
 * read-only properties parse the string codes HisArt and HisGebZuL into short labels and long
 * texts, and some of them cache the first result they get in a private field. The four purpose
 * lines are joined into Zweck, and InitFromModel subscribes a handler that re-announces Zweck
 * whenever one of those lines is reported as changed. The W1Text to W4Text properties combine the
 * numeric HisW1 to HisW4 values with text looked up through the ITextService resolved at
 * construction.
 */
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;

namespace ProfiCash.ViewModels
{
    /// <summary>
    ///                     Fremde Überweisungen
    /// </summary>
  
    [IoCRegistration(typeof(IForeignHistoryItemViewModel), IoCInstantiationType.Instance)]
    public class ForeignHistoryItemViewModel : BaseItemViewModel<IForeignHistory>, IForeignHistoryItemViewModel
    {
        #region Fields -----------------------------------------------------------------------------------------------

        /// <summary>
        /// Cache for Typ. It stays null until HisArt parses as an integer, and after that it is
        /// never recomputed. Later changes to HisArt or HisW1 on the same instance therefore leave
        /// Typ unchanged.
        /// </summary>
        private string typ;
        /// <summary>
        /// Cache for Fees, with the same rule as typ but keyed on HisGebZuL: it is filled on the
        /// first read where HisGebZuL parses, and kept from then on.
        /// </summary>
        private string fees;
        /// <summary>
        /// Cache for FeesText. It is only assigned when Fees is one of its three mapped codes. For
        /// any other Fees value it stays null, and the switch runs again on every read.
        /// </summary>
        private string feesText;
        /// <summary>
        /// Cache for AuftragsArt. Unlike the other caches, it is tested with IsNullOrEmpty rather
        /// than a null check, so an empty value would also trigger recomputation.
        /// </summary>
        private string auftragsArt;
        /// <summary>
        /// This initializer runs while each instance is constructed, before the constructor body,
        /// so the container must be able to supply ITextService at that point. Only
        /// getDirectiveNumberAndText uses it.
        /// </summary>
        private ITextService textService = IoC.Get<ITextService>();
        #endregion
        #region Constructors -----------------------------------------------------------------------------------------

        /// <summary>
        /// Apart from the textService lookup, nothing is prepared here. Until DataStore.Model holds
        /// a record, every wrapped property below reads null and ignores writes.
        /// </summary>
        public ForeignHistoryItemViewModel()
        {
          
        }
       

        #endregion
        #region Properties -------------------------------------------------------------------------------------------
   
        /// <summary>
        /// Every wrapped property below has the same shape as this one: a getter and setter that
        /// pass through to the property of the same name on DataStore.Model. Each carries
        /// attributes with the numbers shown, and HisLfd is the only one that is also marked
        /// Required.
        /// </summary>
        [Required]
        [MaxLength( 10)]
        public long? HisLfd
        {
            // The getter returns null when no model is attached, and otherwise returns the model
            // value unchanged. A binding therefore cannot tell a missing model from an empty
            // field.
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisLfd;
            }
            // The setter writes only when a model is attached and the new value differs from the
            // stored one. Assigning an equal value does nothing, and assigning while no model
            // exists is dropped silently.
            set
            {
                // The static object.Equals accepts null on either side, so null compared with null
                // counts as equal and nothing is written. For long? both sides are boxed, so 5
                // against 5 is equal. The write goes through DataStore.SetData, which receives
                // this view model, a lambda that selects the model property, and the new value,
                // instead of assigning the model directly.
                if (DataStore.Model != null && !Equals(DataStore.Model.HisLfd, value))
                    DataStore.SetData(this, () => DataStore.Model.HisLfd, value);
            }
        }
        
        [MaxLength( 35)]
        public string HisAbsId
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbsId;
            }
            set
            {
                // The ?. is only reached after the Model != null test has passed, so it acts like
                // plain member access. String comparison through Equals is ordinal and
                // case-sensitive: changing "abc" to "ABC" counts as a change and is written.
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisAbsId, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbsId, value);
            }
        }
        
        [MaxLength( 35)]
        public string HisAbsNa
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbsNa;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisAbsNa, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbsNa, value);
            }
        }

        [MaxLength( 3)]
        public string HisAbsLk
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbsLk;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisAbsLk, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbsLk, value);
            }
        }

        [MaxLength( 35)]
        public string HisAbsSw
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbsSw;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisAbsSw, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbsSw, value);
            }
        }

        [MaxLength( 30)]
        public string HisAbsKt
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbsKt;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisAbsKt, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbsKt, value);
            }
        }

        [MaxLength( 3)]
        public string HisAbsB1
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbsB1;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisAbsB1, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbsB1, value);
            }
        }

        [MaxLength( 3)]
        public string HisAbsB2
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbsB2;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisAbsB2, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbsB2, value);
            }
        }

        [MaxLength( 35)]
        public string HisAbsB3
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbsB3;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisAbsB3, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbsB3, value);
            }
        }

        [MaxLength( 1)]
        public string HisOption
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisOption;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisOption, value))
                    DataStore.SetData(this, () => DataStore.Model.HisOption, value);
            }
        }

        [MaxLength( 35)]
        public string HisEmpId
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEmpId;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisEmpId, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEmpId, value);
            }
        }

        [MaxLength( 35)]
        public string HisEmpNa
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEmpNa;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisEmpNa, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEmpNa, value);
            }
        }

        [MaxLength( 3)]
        public string HisEmpLk
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEmpLk;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisEmpLk, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEmpLk, value);
            }
        }

        [MaxLength( 35)]
        public string HisEmpSw
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEmpSw;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisEmpSw, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEmpSw, value);
            }
        }

        [MaxLength( 30)]
        public string HisEmpKt
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEmpKt;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisEmpKt, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEmpKt, value);
            }
        }

        [MaxLength( 3)]
        public string HisEmpB1
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEmpB1;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisEmpB1, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEmpB1, value);
            }
        }

        [MaxLength( 3)]
        public string HisEmpB2
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEmpB2;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisEmpB2, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEmpB2, value);
            }
        }

        [MaxLength( 35)]
        public string HisEmpB3
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEmpB3;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisEmpB3, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEmpB3, value);
            }
        }

        /// <summary>
        /// The date fields are nullable DateTime values. Replacing a set date with null, or null
        /// with a date, counts as a change and is passed on to SetData.
        /// </summary>
        [MaxLength( 8)]
        public DateTime? HisFaell
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisFaell;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisFaell, value))
                    DataStore.SetData(this, () => DataStore.Model.HisFaell, value);
            }
        }

        /// <summary>
        /// HisArt is stored as text but read as a number by Typ, AuftragsArt and IsSepa, all
        /// through int.TryParse. For example, "01" and "1" both give 1. Text that does not parse
        /// leaves Typ and AuftragsArt null and makes IsSepa false.
        /// </summary>
        [MaxLength( 35)]
        public string HisArt
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisArt;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisArt, value))
                    DataStore.SetData(this, () => DataStore.Model.HisArt, value);
            }
        }

        [MaxLength( 30)]
        public string HisZusa
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisZusa;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisZusa, value))
                    DataStore.SetData(this, () => DataStore.Model.HisZusa, value);
            }
        }

        /// <summary>
        /// Decimal equality compares numeric value, not scale. Writing 1.00 over a stored 1.0 is
        /// seen as no change, so nothing reaches SetData and the stored scale remains.
        /// </summary>
        [MaxLength( 16, 2)]
        public decimal? HisBetr
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisBetr;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisBetr, value))
                    DataStore.SetData(this, () => DataStore.Model.HisBetr, value);
            }
        }

        [MaxLength( 16, 3)]
        public decimal? HisKurs
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisKurs;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisKurs, value))
                    DataStore.SetData(this, () => DataStore.Model.HisKurs, value);
            }
        }

        [MaxLength( 16, 2)]
        public decimal? HisGeb
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisGeb;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisGeb, value))
                    DataStore.SetData(this, () => DataStore.Model.HisGeb, value);
            }
        }

        [MaxLength( 16, 2)]
        public decimal? HisNetto
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisNetto;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisNetto, value))
                    DataStore.SetData(this, () => DataStore.Model.HisNetto, value);
            }
        }

        /// <summary>
        /// Changes to HisZweck1 through HisZweck4 are relayed to Zweck by OnPropertyChanged,
        /// provided PropertyChanged is raised under these property names.
        /// </summary>
        [MaxLength( 35)]
        public string HisZweck1
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisZweck1;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisZweck1, value))
                    DataStore.SetData(this, () => DataStore.Model.HisZweck1, value);
            }
        }

        [MaxLength( 35)]
        public string HisZweck2
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisZweck2;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisZweck2, value))
                    DataStore.SetData(this, () => DataStore.Model.HisZweck2, value);
            }
        }

        [MaxLength( 35)]
        public string HisZweck3
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisZweck3;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisZweck3, value))
                    DataStore.SetData(this, () => DataStore.Model.HisZweck3, value);
            }
        }

        [MaxLength( 35)]
        public string HisZweck4
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisZweck4;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisZweck4, value))
                    DataStore.SetData(this, () => DataStore.Model.HisZweck4, value);
            }
        }

        [MaxLength( 8)]
        public DateTime? HisDatAus1
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisDatAus1;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisDatAus1, value))
                    DataStore.SetData(this, () => DataStore.Model.HisDatAus1, value);
            }
        }

        [MaxLength( 16)]
        public string HisAbsRef
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbsRef;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisAbsRef, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbsRef, value);
            }
        }

        [MaxLength( 5)]
        public string HisTrCode
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisTrCode;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisTrCode, value))
                    DataStore.SetData(this, () => DataStore.Model.HisTrCode, value);
            }
        }

        [MaxLength( 8)]
        public DateTime? HisDatRec1
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisDatRec1;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisDatRec1, value))
                    DataStore.SetData(this, () => DataStore.Model.HisDatRec1, value);
            }
        }

        [MaxLength( 16)]
        public string HisEmpRef
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEmpRef;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisEmpRef, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEmpRef, value);
            }
        }

        [MaxLength( 8)]
        public DateTime? HisDatAus2
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisDatAus2;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisDatAus2, value))
                    DataStore.SetData(this, () => DataStore.Model.HisDatAus2, value);
            }
        }

        [MaxLength( 3)]
        public string HisWkz
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisWkz;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisWkz, value))
                    DataStore.SetData(this, () => DataStore.Model.HisWkz, value);
            }
        }

        /// <summary>
        /// A nullable bool has three states. Moving from null to false counts as a change and is
        /// written like any other value.
        /// </summary>
        [MaxLength( 1)]
        public bool? HisMeldkz
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisMeldkz;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisMeldkz, value))
                    DataStore.SetData(this, () => DataStore.Model.HisMeldkz, value);
            }
        }

        [MaxLength( 3)]
        public string HisMeldAnz
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisMeldAnz;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisMeldAnz, value))
                    DataStore.SetData(this, () => DataStore.Model.HisMeldAnz, value);
            }
        }

        [MaxLength( 1)]
        public string HisNeu
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisNeu;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisNeu, value))
                    DataStore.SetData(this, () => DataStore.Model.HisNeu, value);
            }
        }

        /// <summary>
        /// HisGebZuL is the text that Fees parses. Its raw value comes back through Fees whenever
        /// it parses to a number other than 0, 1 or 2.
        /// </summary>
        [MaxLength( 35)]
        public string HisGebZuL
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisGebZuL;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisGebZuL, value))
                    DataStore.SetData(this, () => DataStore.Model.HisGebZuL, value);
            }
        }

        /// <summary>
        /// The int? properties follow the same rules: the value is boxed for Equals, and null is
        /// written only when the stored value is not null.
        /// </summary>
        [MaxLength( 4)]
        public int? HisJobnr
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisJobnr;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisJobnr, value))
                    DataStore.SetData(this, () => DataStore.Model.HisJobnr, value);
            }
        }

        /// <summary>
        /// HisW1 is read by Typ, where the value 2 turns "TÜ" into "TS", and by W1Text. HisW2 to
        /// HisW4 are read only by their own W-text properties.
        /// </summary>
        [MaxLength( 2)]
        public int? HisW1
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisW1;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisW1, value))
                    DataStore.SetData(this, () => DataStore.Model.HisW1, value);
            }
        }

        [MaxLength( 2)]
        public int? HisW2
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisW2;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisW2, value))
                    DataStore.SetData(this, () => DataStore.Model.HisW2, value);
            }
        }

        [MaxLength( 2)]
        public int? HisW3
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisW3;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisW3, value))
                    DataStore.SetData(this, () => DataStore.Model.HisW3, value);
            }
        }

        [MaxLength( 2)]
        public int? HisW4
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisW4;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisW4, value))
                    DataStore.SetData(this, () => DataStore.Model.HisW4, value);
            }
        }

        [MaxLength( 25)]
        public string HisWText
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisWText;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisWText, value))
                    DataStore.SetData(this, () => DataStore.Model.HisWText, value);
            }
        }

        [MaxLength( 35)]
        public string HisOrd1
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisOrd1;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisOrd1, value))
                    DataStore.SetData(this, () => DataStore.Model.HisOrd1, value);
            }
        }

        [MaxLength( 35)]
        public string HisOrd2
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisOrd2;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisOrd2, value))
                    DataStore.SetData(this, () => DataStore.Model.HisOrd2, value);
            }
        }

        [MaxLength( 1)]
        public int? HisLfdBan
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisLfdBan;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisLfdBan, value))
                    DataStore.SetData(this, () => DataStore.Model.HisLfdBan, value);
            }
        }

        [MaxLength( 3)]
        public int? HisGrp
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisGrp;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisGrp, value))
                    DataStore.SetData(this, () => DataStore.Model.HisGrp, value);
            }
        }

        [MaxLength( 5)]
        public string HisTurnus
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisTurnus;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisTurnus, value))
                    DataStore.SetData(this, () => DataStore.Model.HisTurnus, value);
            }
        }

        [MaxLength( 8)]
        public DateTime? HisEnde
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEnde;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisEnde, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEnde, value);
            }
        }

        [MaxLength( 8)]
        public DateTime? HisLAusf
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisLAusf;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisLAusf, value))
                    DataStore.SetData(this, () => DataStore.Model.HisLAusf, value);
            }
        }

        [MaxLength( 8)]
        public DateTime? HisBegin
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisBegin;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisBegin, value))
                    DataStore.SetData(this, () => DataStore.Model.HisBegin, value);
            }
        }

        [MaxLength( 1)]
        public bool? HisAbr
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbr;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisAbr, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbr, value);
            }
        }

        [MaxLength( 16, 2)]
        public decimal? HisEurGeg
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisEurGeg;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisEurGeg, value))
                    DataStore.SetData(this, () => DataStore.Model.HisEurGeg, value);
            }
        }

        [MaxLength( 35)]
        public string HisStell
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisStell;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisStell, value))
                    DataStore.SetData(this, () => DataStore.Model.HisStell, value);
            }
        }

        [MaxLength( 12, 6)]
        public decimal? HisKursEur
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisKursEur;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisKursEur, value))
                    DataStore.SetData(this, () => DataStore.Model.HisKursEur, value);
            }
        }

        [MaxLength( 16, 2)]
        public decimal? HisBetr95
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisBetr95;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisBetr95, value))
                    DataStore.SetData(this, () => DataStore.Model.HisBetr95, value);
            }
        }

        [MaxLength( 12, 2)]
        public decimal? HisKurs95
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisKurs95;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisKurs95, value))
                    DataStore.SetData(this, () => DataStore.Model.HisKurs95, value);
            }
        }

        [MaxLength( 1)]
        public bool? HisRW1
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisRW1;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisRW1, value))
                    DataStore.SetData(this, () => DataStore.Model.HisRW1, value);
            }
        }

        [MaxLength( 10)]
        public long? HisAuflfd
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAuflfd;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisAuflfd, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAuflfd, value);
            }
        }

        [MaxLength( 14)]
        public string HisBelegNr
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisBelegNr;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisBelegNr, value))
                    DataStore.SetData(this, () => DataStore.Model.HisBelegNr, value);
            }
        }

        [MaxLength( 35)]
        public string HisAbsIdGe
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisAbsIdGe;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisAbsIdGe, value))
                    DataStore.SetData(this, () => DataStore.Model.HisAbsIdGe, value);
            }
        }

        [MaxLength( 10)]
        public long? HisKtoGeb
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisKtoGeb;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisKtoGeb, value))
                    DataStore.SetData(this, () => DataStore.Model.HisKtoGeb, value);
            }
        }

        [MaxLength( 8)]
        public int? HisBLZGeb
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisBLZGeb;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisBLZGeb, value))
                    DataStore.SetData(this, () => DataStore.Model.HisBLZGeb, value);
            }
        }

        [MaxLength( 3)]
        public string HisWKZGeb
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisWKZGeb;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.HisWKZGeb, value))
                    DataStore.SetData(this, () => DataStore.Model.HisWKZGeb, value);
            }
        }

        [MaxLength( 2)]
        public int? HisHBCIkz
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisHBCIkz;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisHBCIkz, value))
                    DataStore.SetData(this, () => DataStore.Model.HisHBCIkz, value);
            }
        }

        [MaxLength( 3)]
        public int? HisHBCIlkz
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.HisHBCIlkz;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.HisHBCIlkz, value))
                    DataStore.SetData(this, () => DataStore.Model.HisHBCIlkz, value);
            }
        }

        [MaxLength( 35)]
        public string Ref_Auftr
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.Ref_Auftr;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Ref_Auftr, value))
                    DataStore.SetData(this, () => DataStore.Model.Ref_Auftr, value);
            }
        }

        [MaxLength( 35)]
        public string Ref_Mandat
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.Ref_Mandat;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Ref_Mandat, value))
                    DataStore.SetData(this, () => DataStore.Model.Ref_Mandat, value);
            }
        }

        [MaxLength( 8)]
        public DateTime? Dat_Mandat
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.Dat_Mandat;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Dat_Mandat, value))
                    DataStore.SetData(this, () => DataStore.Model.Dat_Mandat, value);
            }
        }

        [MaxLength( 1)]
        public int? LS_Art
        {
            get
            {
                return DataStore.Model == null ? null : DataStore.Model.LS_Art;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.LS_Art, value))
                    DataStore.SetData(this, () => DataStore.Model.LS_Art, value);
            }
        }
        #endregion

        #region ViewModel-Methods ------------------------------------------------------------------------------------
        /// <summary>
        /// The base initialization runs first, and only then does the handler start listening, so
        /// it reacts only to changes that are reported after this point.
        /// </summary>
        public override void InitFromModel(IForeignHistory model)
        {
            base.InitFromModel(model);
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Only the four purpose-line names are acted on, and every other property name passes
        /// through the switch with no effect. Zweck has no setter and no stored value, so this
        /// relay is the only way a listener learns that Zweck changed.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            switch (propertyChangedEventArgs.PropertyName)
            {
                case nameof(HisZweck1):
                case nameof(HisZweck2):
                case nameof(HisZweck3):
                case nameof(HisZweck4):
                    // Raising Zweck passes through this same handler again, but Zweck matches none
                    // of the cases, so the relay does not repeat.
                    RaisePropertyChanged(nameof(Zweck));
                    break;
            }
        }

        #region Properties
        /// <summary>
        /// Exposes the wrapped record itself, which is null while no model is attached. Code that
        /// reads through it bypasses the null-guarded wrappers above.
        /// </summary>
        public IForeignHistory Model { get => DataStore.Model; }
        /// <summary>
        /// Produces a short label from the numeric HisArt code, with HisW1 affecting one case, and
        /// keeps it in typ after the first successful parse.
        /// </summary>
        public string Typ
        {
            get
            {
                // ===== Werte für HisArt = MT442-Auftragsart =====================================
                if (typ == null && int.TryParse(HisArt, out var art))
                {
                    // For example, HisArt "1" gives "SÜ", "2" or "3" gives "SL", and "13" or "14"
                    // gives "EÜ".
                    switch (art)
                    {
                        case 1:
                            typ = "SÜ";
                            break;
                        case 2:
                        case 3:
                            typ = "SL";
                            break;
                        case 13:
                        case 14:
                            typ = "EÜ";
                            break;
                        case 15:
                            typ = "TÜ";
                            // For HisArt "15", the label is "TS" when HisW1 is 2. It stays "TÜ"
                            // when HisW1 has any other value or is null.
                            if (HisW1.HasValue && HisW1.Value == 2)
                            {
                                typ = "TS";
                            }
                            break;
                        // Every other integer lands here: 0, 10 and 11 give "Ü", and anything else
                        // gives "S" (for example 7, 20 or -1). So every parseable HisArt produces
                        // some label.
                        default:
                            if (art == 0 || art == 10 || art == 11)
                                typ = "Ü";
                            else
                                typ = "S";
                            break;
                    }
                }

                // The result is null when HisArt is null or not numeric. In that case nothing is
                // cached, and the parse is tried again on the next read.
                return typ;
            }
        }

        /// <summary>
        /// Maps the numeric HisGebZuL code to a short text and caches it in fees after the first
        /// read where the code parses.
        /// </summary>
        public string Fees
        {
            get
            {
                // ===== Werte für HisGebZuL ============================================================
                if (fees == null && int.TryParse(HisGebZuL, out var gzl))
                {
                    // For example, "0" gives "sha", "1" gives "our" and "2" gives "ben".
                    // int.TryParse tolerates surrounding spaces, so " 1" also gives "our".
                    switch (gzl)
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
                        // Any other integer keeps the raw HisGebZuL text exactly as stored,
                        // including any spaces the parse accepted. For example, "5" gives "5" and
                        // " 5" gives " 5".
                        default:
                            fees = HisGebZuL;
                            break;
                    }
                }

                // Null when HisGebZuL is null or not numeric, in which case the next read tries
                // the parse again.
                return fees;
            }
        }

        /// <summary>
        /// Built from Fees rather than from HisGebZuL, so it follows whatever Fees returns,
        /// including a cached Fees value.
        /// </summary>
        public string FeesText
        {
            get
            {
                if (feesText == null)
                {
                    // When Fees is null or an unmapped code, for example "5", no case matches.
                    // feesText then stays null and this getter returns null.
                    switch (Fees)
                    {
                        case "sha":
                            // This text contains an embedded line break, so a display of it spans
                            // two lines.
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
        /// Maps the numeric HisArt code to a long description and caches it in auftragsArt.
        /// </summary>
        public string AuftragsArt
        {
            get
            {
                // Recomputation happens only while the cache is null or empty and HisArt parses.
                // Because a parseable HisArt is never empty, and the default case stores it, the
                // first successful parse always fills the cache for good.
                if (string.IsNullOrEmpty(auftragsArt) && int.TryParse(HisArt, out var art))
                {
                    // Each text starts with the code in two-digit form, so HisArt "1" gives "01 =
                    // SEPA-Überweisung" and "20" gives "20 = Scheckziehung, Versandform
                    // freigestellt".
                    switch (art)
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
                        // Codes that are not listed return the raw HisArt text without padding.
                        // For example, "12" gives "12" and "4" gives "4".
                        default:
                            auftragsArt = HisArt;
                            break;
                    }
                }

                // Null when HisArt is null or not numeric.
                return auftragsArt;
            }
        }

        /// <summary>
        /// This property is not cached, so it is evaluated again on every read. It is true only for
        /// the codes 1, 2 and 3, which are the ones AuftragsArt describes as SEPA and Typ maps to
        /// "SÜ" or "SL".
        /// </summary>
        public bool IsSepa
        {
            get
            {
                return int.TryParse(HisArt, out var art) && (art == 1 || art == 2 || art == 3);
            }
        }

        /// <summary>
        /// Joins the four purpose lines into one multi-line text. Because it is computed on every
        /// read, it always reflects the current model.
        /// </summary>
        public string Zweck {
            get
            {
                // Each line is trimmed and a null line becomes empty. Trim('\n') strips only
                // leading and trailing line breaks, so gaps inside are kept. For example, null, "A
                // ", null, "B" gives "\nA\n\nB", which becomes "A\n\nB". Four null lines give an
                // empty string.
                return $"{HisZweck1?.Trim()}\n{HisZweck2?.Trim()}\n{HisZweck3?.Trim()}\n{HisZweck4?.Trim()}".Trim('\n');
            }
        }

        /// <summary>
        /// Requires HisW1 to have a value. When HisW1 is null, including when no model is attached,
        /// .Value throws InvalidOperationException. The result is not cached, so the text service
        /// is asked again on every read.
        /// </summary>
        public string W1Text {
            get {
                return getDirectiveNumberAndText(HisW1.Value);
            }
        }

        /// <summary>
        /// Same precondition as W1Text, applied to HisW2.
        /// </summary>
        public string W2Text {
            get {
                return getDirectiveNumberAndText(HisW2.Value);
            }
        }

        /// <summary>
        /// Same precondition as W1Text, applied to HisW3.
        /// </summary>
        public string W3Text {
            get {
                return getDirectiveNumberAndText(HisW3.Value);
            }
        }

        /// <summary>
        /// Same precondition as W1Text, applied to HisW4.
        /// </summary>
        public string W4Text {
            get {
                return getDirectiveNumberAndText(HisW4.Value);
            }
        }
        #endregion
        #region Private
        /// <summary>
        /// Formats a key together with its looked-up text. For example, key 4 with the text "X"
        /// gives "4 - X", and key 4 with no text gives just "4".
        /// </summary>
        private string getDirectiveNumberAndText(int key) {
            var text = textService.GetDirectiveKeyText(key);
            // Only a null result falls back to the bare key. Any non-null text, however short, is
            // appended after " - ".
            if (text != null)
                return $"{key} - {text}";
            return $"{key}";
        }
        #endregion
        #endregion
    }
}
