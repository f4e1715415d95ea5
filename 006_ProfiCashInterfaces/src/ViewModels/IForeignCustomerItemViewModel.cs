/*
 * Item contract for one IForeignCustomer row, saveable through ISaveViewModel. EmpId is the only
 * Required member. The rest are optional strings and nullable ints with length limits, and each
 * one repeats the IDE1006 suppression.
 */
using System.Diagnostics.CodeAnalysis;

using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Unlike the accounts contract, this one has no sequence member beside the id in the Required
    /// set.
    /// </summary>
    public interface IForeignCustomerItemViewModel : IBaseItemViewModel<IForeignCustomer>, ISaveViewModel
    {
        // ---------- REQUIRED ----------
        [Required]
        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string EmpId { get; set; }

        // ---------- OPTIONAL ----------
        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string EmpName { get; set; }

        /// <summary>
        /// EmpName and EmpAdr1 to EmpAdr3 share the limit of 35 used for EmpId.
        /// </summary>
        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string EmpAdr1 { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string EmpAdr2 { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string EmpAdr3 { get; set; }

        /// <summary>
        /// EmpCode and EmpGrp are the only int? members, both limited to 3. EmpWirt, between them,
        /// has the same limit but is a string.
        /// </summary>
        [MaxLength(3)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        int? EmpCode { get; set; }

        [MaxLength(3)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string EmpWirt { get; set; }

        [MaxLength(10)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string EmpFibu { get; set; }

        [MaxLength(3)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        int? EmpGrp { get; set; }

        [MaxLength(2)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string EmpIso { get; set; }

    }
}
