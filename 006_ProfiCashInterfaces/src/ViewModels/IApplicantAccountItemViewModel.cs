using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
	/// <summary>
	/// Interface for the ApplicantAccountItemViewModel.
	/// </summary>
	public interface IApplicantAccountItemViewModel : IBaseItemViewModel<IApplicantAccount>
	{
        #region Properties

        /// <summary>
        /// Gets or sets the Alias property of the ApplicantAccountItemViewModel.
        /// </summary>
        [Required]
        [MaxLength(35)]
        string Alias { get; set; }

        /// <summary>
        /// Gets or sets the number property of the ApplicantAccountItemViewModel.
        /// </summary>
        [MaxLength(4)]
        int? Nr { get; set; }

        /// <summary>
        /// Gets or sets the bank code (BLZ) of the account.
        /// </summary>
        [MaxLength(8)]
        int? BLZ { get; set; }

        /// <summary>
        /// Gets or sets the KtoNr property of the ApplicantAccountItemViewModel.
        /// </summary>
        [MaxLength(10)]
        long? KtoNr { get; set; }

        /// <summary>
        /// Gets or sets the Inhaber property.
        /// </summary>
        [MaxLength(35)]
        string Inhaber { get; set; }

        /// <summary>
        /// MaxLength values on these members give the allowed field sizes that validation checks
        /// against.
        /// </summary>
        [MaxLength(35)]
        string Zusatz { get; set; }

        [MaxLength(10)]
        string Fibu { get; set; }

        /// <summary>
        /// MaxLength is also applied to numeric members such as this long, where it limits the
        /// digit count rather than a string length.
        /// </summary>
        [MaxLength(16)]
        long? Zv { get; set; }

        [MaxLength(16)]
        long? Ums { get; set; }

        [MaxLength(2)]
        int? Reg { get; set; }

        [MaxLength(8)]
        string Rpf { get; set; }

        /// <summary>
        /// PIN allows 5 characters and PIN2 allows 8, so the two limits differ and must not be
        /// treated as the same.
        /// </summary>
        [MaxLength(5)]
        string PIN { get; set; }

        [MaxLength(8)]
        string PIN2 { get; set; }

        [MaxLength(13)]
        string Kndnr { get; set; }

        [MaxLength(6)]
        string Filiale { get; set; }

        [MaxLength(11)]
        string Swift { get; set; }

        [MaxLength(5)]
        string Untschr { get; set; }

        [MaxLength(18)]
        string Bpd { get; set; }

        [MaxLength(1)]
        int? Frei2 { get; set; }

        [MaxLength(4)]
        int? SammlerNr { get; set; }

        [MaxLength(8)]
        string DatName { get; set; }

        [MaxLength(2)]
        string KtoArt { get; set; }

        [MaxLength(10)]
        long? Geldkenn { get; set; }

        /// <summary>
        /// Nullable bools carry MaxLength(1), which matches a one-character field.
        /// </summary>
        [MaxLength(1)]
        bool? ManBu { get; set; }

        [MaxLength(3)]
        string WKZ { get; set; }

        [MaxLength(1)]
        bool? CATServer { get; set; }

        /// <summary>
        /// Gets or sets the Adr2 property of the ApplicantAccountItemViewModel.
        /// </summary>
        [MaxLength(35)]
        string Adr2 { get; set; }

        /// <summary>
        /// Gets or sets the Adr3 property of the ApplicantAccountItemViewModel.
        /// </summary>
        [MaxLength(35)]
        string Adr3 { get; set; }

        /// <summary>
        /// Gets or sets the IBAN.
        /// </summary>
        [MaxLength(35)]
        string IBAN { get; set; }

        /// <summary>
        /// Gets or sets the BIC (Business Identifier Code) for the account.
        /// </summary>
        [MaxLength(11)]
        string BIC { get; set; }

        [MaxLength(35)]
        string SEPALSID { get; set; }

        [MaxLength(1)]
        bool? OhneZV { get; set; }

        [MaxLength(1)]
        bool? OhneAZV { get; set; }

        [MaxLength(35)]
        string Kategorie { get; set; }

        [MaxLength(1)]
        bool? SEPAeinzel { get; set; }

        [MaxLength(8)]
        int? FrmNummer { get; set; }

        [MaxLength(1)]
        bool? CAMT { get; set; }

        /// <summary>
        /// Gets or sets the KndNrAZV.
        /// </summary>
        [MaxLength(10)]
        long? KndNrAZV { get; set; }

        [MaxLength(35)]
        string CM_Gruppe { get; set; }

        /// <summary>
        /// MaxLength(12, 2) on the decimal members gives a total of 12 digits with 2 after the
        /// decimal point, for example 9999999999.99.
        /// </summary>
        [MaxLength(12, 2)]
        decimal? CM_Sockel { get; set; }

        /// <summary>
        /// These one-character fields pair with the decimal amounts next to them and carry their
        /// own separate value.
        /// </summary>
        [MaxLength(1)]
        string CM_Sock_SH { get; set; }

        [MaxLength(12, 2)]
        decimal? CM_SMax { get; set; }

        [MaxLength(1)]
        string CM_SMax_SH { get; set; }

        [MaxLength(12, 2)]
        decimal? CM_Kredit { get; set; }

        [MaxLength(1)]
        string CM_Kred_SH { get; set; }

        [MaxLength(3)]
        string CM_TxtSchl { get; set; }

        [MaxLength(1)]
        int? CM_Verf { get; set; }

        [MaxLength(1)]
        bool? CMM_Ziel { get; set; }

        [MaxLength(35)]
        string CM_Zweck { get; set; }

        [MaxLength(1)]
        bool? IP_ZUL { get; set; }

        [MaxLength(1)]
        bool? SIP_EXC { get; set; }

        #endregion
    }
}
