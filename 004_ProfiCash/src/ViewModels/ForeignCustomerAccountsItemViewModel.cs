/*
 * A view-model layer over one record whose fields all carry a "Ban" prefix. It holds no state of
 * its own: every property reads from and writes to the Model held by the inherited DataStore. Each
 * getter passes the model's value through. Each setter does nothing while no model is loaded and
 * skips unchanged values. Any real change goes to DataStore.SetData, along with this view model, a
 * lambda naming the model property and the new value. The Required and MaxLength attributes are
 * only declared here; none of the accessors in this file enforces them.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.Helper;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.Models;
using System;
using ProfiCash.Common;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using ProfiCash.Models;
using Action = System.Action;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Every property below uses the same get/set pattern, so a new field should copy it exactly: a
    /// null-safe read, a model guard, an equality check, then SetData. DataStore is not declared in
    /// this class, so it comes from BaseItemViewModel.
    /// </summary>
    public class ForeignCustomerAccountsItemViewModel : BaseItemViewModel<IForeignCustomerAccounts>, IForeignCustomerAccountsItemViewModel
    {
        /// <summary>
        /// The constructor sets nothing, so DataStore and its Model must be supplied through the
        /// base class before any property returns data or accepts a write.
        /// </summary>
        public ForeignCustomerAccountsItemViewModel()
        {
        }

        /// <summary>
        /// BAN_ID
        /// </summary>
        [Required]
        [MaxLength(35)]
        public string BanId
        {
            get
            {
                // With no model loaded this returns null rather than throwing, so a bound view can
                // show an empty field before a record is attached.
                return DataStore.Model?.BanId;
            }
            set
            {
                // A write made while Model is null is dropped without an exception and without
                // being stored, so a value assigned before a record is loaded is lost.
                if (DataStore.Model != null)
                {
                    // Unqualified Equals here is the static object.Equals, which treats two nulls
                    // as equal and compares strings by value, ordinal and case-sensitive;
                    // assigning "A1" over a stored "A1" makes no SetData call, while "a1" does.
                    if (!Equals(DataStore.Model?.BanId, value))
                    {
                        // The lambda tells SetData which model property to change, and this view
                        // model is passed as the sender. No length check happens first, so a
                        // 40-character value reaches SetData here despite MaxLength(35).
                        DataStore.SetData(this, () => DataStore.Model.BanId, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_LFDNR
        /// </summary>
        [Required]
        [MaxLength(1)]
        public int? BanLfdnr
        {
            get
            {
                // For a nullable int the getter returns null both when no model is loaded and when
                // the stored value is null, and a caller cannot tell these two cases apart from
                // the result.
                return DataStore.Model?.BanLfdnr;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // The int? values are boxed before comparing: a stored null and a new 0 count
                    // as different and trigger SetData, while a stored 1 and a new 1 count as
                    // equal and are skipped.
                    if (!Equals(DataStore.Model.BanLfdnr, value))
                    {
                        // Nothing here checks the numeric range, so a value such as 12 is passed
                        // on even though the property is marked MaxLength(1).
                        DataStore.SetData(this, () => DataStore.Model.BanLfdnr, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_KONTO
        /// </summary>
        [MaxLength(34)]
        public string BanKonto
        {
            get
            {
                return DataStore.Model?.BanKonto;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // An empty string and null are not equal under this check, so clearing a text
                    // box that held null with "" still calls SetData.
                    if (!Equals(DataStore.Model?.BanKonto, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanKonto, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_SWIFT
        /// </summary>
        [MaxLength(11)]
        public string BanSwift
        {
            get
            {
                return DataStore.Model?.BanSwift;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanSwift, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanSwift, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_VER
        /// </summary>
        [MaxLength(35)]
        public string BanVer
        {
            get
            {
                return DataStore.Model?.BanVer;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanVer, value))
                    {
                        // This follows the same rule as the other string setters: only a value
                        // that differs from the stored one, case included, is forwarded.
                        DataStore.SetData(this, () => DataStore.Model.BanVer, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_NAME
        /// </summary>
        [MaxLength(35)]
        public string BanName
        {
            get
            {
                return DataStore.Model?.BanName;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanName, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanName, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_ADR1
        /// </summary>
        [MaxLength(35)]
        public string BanAdr1
        {
            get
            {
                return DataStore.Model?.BanAdr1;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanAdr1, value))
                    {
                        // The address lines are independent properties, and setting one never
                        // touches the others.
                        DataStore.SetData(this, () => DataStore.Model.BanAdr1, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_ADR2
        /// </summary>
        [MaxLength(35)]
        public string BanAdr2
        {
            get
            {
                return DataStore.Model?.BanAdr2;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanAdr2, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanAdr2, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_ADR3
        /// </summary>
        [MaxLength(35)]
        public string BanAdr3
        {
            get
            {
                return DataStore.Model?.BanAdr3;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanAdr3, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanAdr3, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_CODE
        /// </summary>
        [MaxLength(3)]
        public int? BanCode
        {
            get
            {
                return DataStore.Model?.BanCode;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // A stored null and a new value of 0 differ here, so the first explicit 0 on a
                    // record is recorded rather than skipped.
                    if (!Equals(DataStore.Model.BanCode, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanCode, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_WAE
        /// </summary>
        [MaxLength(3)]
        public string BanWae
        {
            get
            {
                return DataStore.Model?.BanWae;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanWae, value))
                    {
                        // The comparison is case-sensitive, so changing only the letter case of
                        // this three-character value still counts as a change.
                        DataStore.SetData(this, () => DataStore.Model.BanWae, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_LZB
        /// </summary>
        [MaxLength(2)]
        public int? BanLzb
        {
            get
            {
                return DataStore.Model?.BanLzb;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // This works the same as BanCode: the boxed int? comparison decides whether
                    // SetData runs, and no range is checked.
                    if (!Equals(DataStore.Model.BanLzb, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanLzb, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_LEIT
        /// </summary>
        [MaxLength(35)]
        public string BanLeit
        {
            get
            {
                return DataStore.Model?.BanLeit;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanLeit, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanLeit, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_IBAN
        /// </summary>
        [MaxLength(35)]
        public string BanIBAN
        {
            get
            {
                return DataStore.Model?.BanIBAN;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanIBAN, value))
                    {
                        // No format or length validation runs before SetData, and the
                        // MaxLength(35) attribute is the only stated limit.
                        DataStore.SetData(this, () => DataStore.Model.BanIBAN, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_LC
        /// </summary>
        [MaxLength(35)]
        public string BanLC
        {
            get
            {
                return DataStore.Model?.BanLC;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanLC, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanLC, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_TIPA
        /// </summary>
        [MaxLength(1)]
        public bool? BanTipa
        {
            get
            {
                // As a nullable bool this field has three states, and null is a separate value
                // from false.
                return DataStore.Model?.BanTipa;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // Setting false over a stored null is a change and calls SetData, and setting
                    // true over a stored true is skipped.
                    if (!Equals(DataStore.Model.BanTipa, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanTipa, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_ISO
        /// </summary>
        [MaxLength(2)]
        public string BanIso
        {
            get
            {
                return DataStore.Model?.BanIso;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // Assigning "de" over a stored "DE" is treated as a change, because the string
                    // comparison is case-sensitive.
                    if (!Equals(DataStore.Model?.BanIso, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanIso, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_ADR2TIP
        /// </summary>
        [MaxLength(35)]
        public string BanAdr2Tip
        {
            get
            {
                return DataStore.Model?.BanAdr2Tip;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanAdr2Tip, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanAdr2Tip, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_ADR3TIP
        /// </summary>
        [MaxLength(35)]
        public string BanAdr3Tip
        {
            get
            {
                return DataStore.Model?.BanAdr3Tip;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanAdr3Tip, value))
                    {
                        // The Tip address properties follow the same pattern as the others and map
                        // one-to-one onto model properties of the same names.
                        DataStore.SetData(this, () => DataStore.Model.BanAdr3Tip, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_ADR4TIP
        /// </summary>
        [MaxLength(35)]
        public string BanAdr4Tip
        {
            get
            {
                return DataStore.Model?.BanAdr4Tip;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanAdr4Tip, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanAdr4Tip, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_ADR5TIP
        /// </summary>
        [MaxLength(35)]
        public string BanAdr5Tip
        {
            get
            {
                return DataStore.Model?.BanAdr5Tip;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanAdr5Tip, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanAdr5Tip, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_INFO
        /// </summary>
        [MaxLength(25)]
        public string BanInfo
        {
            get
            {
                return DataStore.Model?.BanInfo;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BanInfo, value))
                    {
                        // BanInfo has a MaxLength of 25, shorter than the other text fields of 35,
                        // but that limit is only declared and is not checked in this setter.
                        DataStore.SetData(this, () => DataStore.Model.BanInfo, value);
                    }
                }
            }
        }

        /// <summary>
        /// BAN_MONACO
        /// </summary>
        [MaxLength(1)]
        public bool? BanMonaco
        {
            get
            {
                // Like BanTipa, this returns null both when no model is loaded and when the stored
                // flag is unset.
                return DataStore.Model?.BanMonaco;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // A stored null compared with false or true always counts as a change, so the
                    // first explicit choice is always forwarded to SetData.
                    if (!Equals(DataStore.Model.BanMonaco, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BanMonaco, value);
                    }
                }
            }
        }

    }
}
