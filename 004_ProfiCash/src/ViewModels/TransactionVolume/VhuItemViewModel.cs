/*
 * Turns one model record into properties a grid row can bind to. Each column property reads from
 * DataStore.Model. Its setter writes through DataStore.SetData, passing this view model and an
 * expression that names the model member. A write is skipped when no model is loaded or the value
 * is unchanged. Three display texts are kept in private fields and change through the base Set
 * helper, so they never touch the model.
 */
using System;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.TransactionVolume
{
    /// <summary>
    /// One row of the reservation items (Vormerkumsätze) grid of the turnover view, over one
    /// record of the table 44000. A fresh instance is resolved for every row.
    /// </summary>
    [IoCRegistration(typeof(IVhuItemViewModel), IoCInstantiationType.InstancePerDependency)]
    public class VhuItemViewModel : BaseItemViewModel<IVhu>, IVhuItemViewModel
    {
        /// <summary>
        /// Backing fields for Info, Verwendungszweck and Waehrung; they start null and nothing in
        /// this class copies them to or from DataStore.Model.
        /// </summary>
        private string info;
        private string verwendungszweck;
        private string waehrung;

        [Required, MaxLength(8)]
        public DateTime? Datum
        {
            // With no model loaded the getter yields null, so an empty row shows blank cells
            // instead of throwing.
            get => DataStore.Model?.Datum;
            set
            {
                // The null check protects SetData, whose expression dereferences DataStore.Model;
                // the static Equals treats two nulls as equal, so assigning null over a null date
                // does no write.
                if (DataStore.Model != null && !Equals(DataStore.Model?.Datum, value))
                {
                    // The store receives the row and a member expression rather than a direct
                    // assignment, so every column write goes through the same path.
                    DataStore.SetData(this, () => DataStore.Model.Datum, value);
                }
            }
        }

        [Required, MaxLength(3)]
        public int? lfdnr
        {
            get => DataStore.Model?.lfdnr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.lfdnr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.lfdnr, value);
                }
            }
        }

        /// <summary>
        /// Saldo and Saldo_EUR are separate columns; setting one leaves the other untouched, and
        /// this class does no conversion between them.
        /// </summary>
        [MaxLength(14, 2)]
        public decimal? Saldo
        {
            get => DataStore.Model?.Saldo;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Saldo, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Saldo, value);
                }
            }
        }

        [MaxLength(14, 2)]
        public decimal? Saldo_EUR
        {
            get => DataStore.Model?.Saldo_EUR;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Saldo_EUR, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Saldo_EUR, value);
                }
            }
        }

        [MaxLength(1)]
        public string SH
        {
            get => DataStore.Model?.SH;
            set
            {
                // Strings compare by value here, so assigning an equal but distinct string
                // instance, e.g. a second "S", causes no write.
                if (DataStore.Model != null && !Equals(DataStore.Model?.SH, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.SH, value);
                }
            }
        }

        [MaxLength(35)]
        public string U_Alias
        {
            get => DataStore.Model?.U_Alias;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.U_Alias, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.U_Alias, value);
                }
            }
        }

        [MaxLength(8)]
        public DateTime? U_BuDat
        {
            get => DataStore.Model?.U_BuDat;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.U_BuDat, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.U_BuDat, value);
                }
            }
        }

        /// <summary>
        /// U_Zeit is held as a plain int, not a DateTime, so any formatting for display happens
        /// outside this setter.
        /// </summary>
        [MaxLength(4)]
        public int? U_Zeit
        {
            get => DataStore.Model?.U_Zeit;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.U_Zeit, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.U_Zeit, value);
                }
            }
        }

        [MaxLength(10)]
        public long? U_lfdnr
        {
            get => DataStore.Model?.U_lfdnr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.U_lfdnr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.U_lfdnr, value);
                }
            }
        }

        /// <summary>
        /// H_VON_NR and H_BIS_NR are stored independently; nothing here checks that the start
        /// number is not above the end number.
        /// </summary>
        [MaxLength(10)]
        public long? H_VON_NR
        {
            get => DataStore.Model?.H_VON_NR;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.H_VON_NR, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.H_VON_NR, value);
                }
            }
        }

        [MaxLength(10)]
        public long? H_BIS_NR
        {
            get => DataStore.Model?.H_BIS_NR;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.H_BIS_NR, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.H_BIS_NR, value);
                }
            }
        }

        /// <summary>
        /// U_EBLZ, U_EKtoNr and U_EIBAN sit side by side; a change to one does not clear or recheck
        /// the others.
        /// </summary>
        [MaxLength(8)]
        public int? U_EBLZ
        {
            get => DataStore.Model?.U_EBLZ;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.U_EBLZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.U_EBLZ, value);
                }
            }
        }

        [MaxLength(10)]
        public long? U_EKtoNr
        {
            get => DataStore.Model?.U_EKtoNr;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.U_EKtoNr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.U_EKtoNr, value);
                }
            }
        }

        [MaxLength(35)]
        public string U_EIBAN
        {
            get => DataStore.Model?.U_EIBAN;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.U_EIBAN, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.U_EIBAN, value);
                }
            }
        }

        /// <summary>
        /// Auf_ID follows the same guarded pattern as every other column: a write happens only when
        /// a model is loaded and the value differs.
        /// </summary>
        [MaxLength(99)]
        public string Auf_ID
        {
            get => DataStore.Model?.Auf_ID;
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Auf_ID, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Auf_ID, value);
                }
            }
        }

        /// <summary>
        /// Info, purpose and currency are no fields of the table; they are shown as set.
        /// </summary>
        public string Info
        {
            get => info;
            // Unlike the column setters, these have no model null check, so they can be filled
            // before or without a loaded record.
            set => Set(ref info, value);
        }

        public string Verwendungszweck
        {
            get => verwendungszweck;
            set => Set(ref verwendungszweck, value);
        }

        public string Waehrung
        {
            get => waehrung;
            // Waehrung is a free text held only by this row; Saldo and Saldo_EUR do not read it.
            set => Set(ref waehrung, value);
        }
    }
}
