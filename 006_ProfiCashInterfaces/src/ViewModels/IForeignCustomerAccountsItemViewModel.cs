/*
 * Item contract for one IForeignCustomerAccounts row, saveable through ISaveViewModel. BanId and
 * BanLfdnr are the only members marked Required, and all others carry just a length limit. Every
 * member repeats the same IDE1006 suppression, so a new member in this style needs that attribute
 * as well.
 */
using System.Diagnostics.CodeAnalysis;

using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    public interface IForeignCustomerAccountsItemViewModel : IBaseItemViewModel<IForeignCustomerAccounts>, ISaveViewModel
    {
        // ---------- REQUIRED ----------
        [Required]
        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanId { get; set; }

        /// <summary>
        /// Required is set on a nullable int?, so null can be assigned through the type and only
        /// the marking asks for a value. Its limit of 1 matches BanTipa and BanMonaco.
        /// </summary>
        [Required]
        [MaxLength(1)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        int? BanLfdnr { get; set; }

        // ---------- OPTIONAL ----------
        [MaxLength(34)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanKonto { get; set; }

        /// <summary>
        /// BanSwift has the tightest string limit here, at 11. BanKonto above allows 34 and BanIBAN
        /// below allows 35, so a value that fits one of those may not fit the other.
        /// </summary>
        [MaxLength(11)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanSwift { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanVer { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanName { get; set; }

        /// <summary>
        /// BanAdr1 to BanAdr3, and BanAdr2Tip to BanAdr5Tip further down, all share a limit of 35.
        /// </summary>
        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanAdr1 { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanAdr2 { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanAdr3 { get; set; }

        /// <summary>
        /// BanCode and BanLzb are nullable ints limited to 3 and 2. BanWae and BanIso are strings
        /// with the same limits of 3 and 2.
        /// </summary>
        [MaxLength(3)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        int? BanCode { get; set; }

        [MaxLength(3)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanWae { get; set; }

        [MaxLength(2)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        int? BanLzb { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanLeit { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanIBAN { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanLC { get; set; }

        /// <summary>
        /// A nullable bool with MaxLength(1), like BanMonaco, so null, true and false are all
        /// assignable.
        /// </summary>
        [MaxLength(1)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        bool? BanTipa { get; set; }

        [MaxLength(2)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanIso { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanAdr2Tip { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanAdr3Tip { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanAdr4Tip { get; set; }

        [MaxLength(35)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanAdr5Tip { get; set; }

        /// <summary>
        /// BanInfo breaks the common limit of 35 with a limit of 25.
        /// </summary>
        [MaxLength(25)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        string BanInfo { get; set; }

        [MaxLength(1)]
        [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Database storage specific naming")]
        bool? BanMonaco { get; set; }

    }
}
