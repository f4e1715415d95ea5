/*
 * A view-model layer over one record whose fields carry an "Emp" prefix, built on the same pattern
 * as the account item view model. Every property forwards to DataStore.Model, and a getter yields
 * null while no model is loaded. A setter is ignored until a model exists and skips values equal
 * to the stored one. Genuine changes go to DataStore.SetData along with this view model and a
 * lambda naming the target property, and the Required and MaxLength attributes are not checked by
 * any accessor here.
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
    /// DataStore is inherited from BaseItemViewModel. Each property has no backing field of its
    /// own, so all state lives in the shared model.
    /// </summary>
    public class ForeignCustomerItemViewModel : BaseItemViewModel<IForeignCustomer>, IForeignCustomerItemViewModel
    {
        /// <summary>
        /// The constructor does nothing, so a model must be attached through the base class before
        /// reads return data or writes are kept.
        /// </summary>
        public ForeignCustomerItemViewModel()
        {
        }

        /// <summary>
        /// EMP_ID
        /// </summary>
        [Required]
        [MaxLength(35)]
        public string EmpId
        {
            get
            {
                return DataStore.Model?.EmpId;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // Equals here is the static object.Equals: two nulls are equal, and strings
                    // compare by ordinal case-sensitive value, so re-entering the same identifier
                    // makes no SetData call.
                    if (!Equals(DataStore.Model?.EmpId, value))
                    {
                        // No check for an empty or over-long value happens before this call, even
                        // though EmpId is marked Required and MaxLength(35).
                        DataStore.SetData(this, () => DataStore.Model.EmpId, value);
                    }
                }
            }
        }

        /// <summary>
        /// EMP_NAME
        /// </summary>
        [MaxLength(35)]
        public string EmpName
        {
            get
            {
                return DataStore.Model?.EmpName;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EmpName, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EmpName, value);
                    }
                }
            }
        }

        /// <summary>
        /// EMP_ADR1
        /// </summary>
        [MaxLength(35)]
        public string EmpAdr1
        {
            get
            {
                return DataStore.Model?.EmpAdr1;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EmpAdr1, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EmpAdr1, value);
                    }
                }
            }
        }

        /// <summary>
        /// EMP_ADR2
        /// </summary>
        [MaxLength(35)]
        public string EmpAdr2
        {
            get
            {
                return DataStore.Model?.EmpAdr2;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EmpAdr2, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EmpAdr2, value);
                    }
                }
            }
        }

        /// <summary>
        /// EMP_ADR3
        /// </summary>
        [MaxLength(35)]
        public string EmpAdr3
        {
            get
            {
                return DataStore.Model?.EmpAdr3;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EmpAdr3, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EmpAdr3, value);
                    }
                }
            }
        }

        /// <summary>
        /// EMP_CODE
        /// </summary>
        [MaxLength(3)]
        public int? EmpCode
        {
            get
            {
                return DataStore.Model?.EmpCode;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // The int? values are compared boxed, so a stored null and a new 0 differ and
                    // trigger SetData, while identical numbers are skipped.
                    if (!Equals(DataStore.Model.EmpCode, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EmpCode, value);
                    }
                }
            }
        }

        /// <summary>
        /// EMP_WIRT
        /// </summary>
        [MaxLength(3)]
        public string EmpWirt
        {
            get
            {
                return DataStore.Model?.EmpWirt;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EmpWirt, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EmpWirt, value);
                    }
                }
            }
        }

        /// <summary>
        /// EMP_FIBU
        /// </summary>
        [MaxLength(10)]
        public string EmpFibu
        {
            get
            {
                return DataStore.Model?.EmpFibu;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EmpFibu, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EmpFibu, value);
                    }
                }
            }
        }

        /// <summary>
        /// EMP_GRP
        /// </summary>
        [MaxLength(3)]
        public int? EmpGrp
        {
            get
            {
                return DataStore.Model?.EmpGrp;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // This works the same as EmpCode: nothing limits the number to the declared
                    // MaxLength(3), so 1234 is passed on unchanged.
                    if (!Equals(DataStore.Model.EmpGrp, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EmpGrp, value);
                    }
                }
            }
        }

        /// <summary>
        /// EMP_ISO
        /// </summary>
        [MaxLength(2)]
        public string EmpIso
        {
            get
            {
                return DataStore.Model?.EmpIso;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // "at" and "AT" count as different values, so a change of letter case alone
                    // still reaches SetData.
                    if (!Equals(DataStore.Model?.EmpIso, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EmpIso, value);
                    }
                }
            }
        }

    }
}
