/*
 * Declares the editable fields of one user record as a base item view model over IUser. Each
 * property carries attribute metadata: only FrmNr and UserValue are marked Required, and every
 * property has a MaxLength attribute whose first argument runs from 1 to 261. Every value-type
 * field is nullable (bool?, int?, DateTime?), so an unset value stays distinct from false or zero.
 */
namespace ProfiCash.Interfaces.ViewModels
{
  using System;
  using ProfiCash.Common.Attributes;
  using ProfiCash.Interfaces.Models;
  using ProfiCash.Interfaces.ViewModels.Base;

  public interface IUserItemViewModel : IBaseItemViewModel<IUser>
  {
    #region Properties

    /// <summary>
    /// FrmNr is one of only two Required fields; UserValue is the other.
    /// </summary>
    [Required]
    [MaxLength(4, 0)]
    int? FrmNr { get; set; }

    [Required]
    [MaxLength(20, 0)]
    string UserValue { get; set; }

    [MaxLength(20, 0)]
    string Passwort { get; set; }

    /// <summary>
    /// This flag and the bool? fields after it carry MaxLength(1, 0), so the attribute is placed on
    /// non-string types as well.
    /// </summary>
    [MaxLength(1, 0)]
    bool? Dat_erl { get; set; }

    [MaxLength(1, 0)]
    bool? Dta_erl { get; set; }

    [MaxLength(1, 0)]
    bool? Sta_erl { get; set; }

    [MaxLength(1, 0)]
    bool? Dfue_erl { get; set; }

    [MaxLength(1, 0)]
    bool? Tan_erl { get; set; }

    [MaxLength(1, 0)]
    bool? Verw_erl { get; set; }

    [MaxLength(8, 0)]
    string EU_PW_A004 { get; set; }

    [MaxLength(8, 0)]
    string EU_PW { get; set; }

    [MaxLength(8, 0)]
    string EU_SK_A004 { get; set; }

    [MaxLength(8, 0)]
    string EU_SKPATH { get; set; }

    [MaxLength(1, 0)]
    bool? EU_PWSPEI { get; set; }

    [MaxLength(1, 0)]
    bool? Uschr_erl { get; set; }

    [MaxLength(3, 0)]
    string RKF { get; set; }

    [MaxLength(40, 0)]
    string Menu { get; set; }

    [MaxLength(20, 0)]
    string WinPos { get; set; }

    [MaxLength(20, 0)]
    string Field199Pos { get; set; }

    [MaxLength(20, 0)]
    string Field209Pos { get; set; }

    [MaxLength(32, 0)]
    string SPK { get; set; }

    /// <summary>
    /// HBCIKeyDir and FTAMKeyDir share 261, the largest limit in this interface.
    /// </summary>
    [MaxLength(261, 0)]
    string HBCIKeyDir { get; set; }

    [MaxLength(1, 0)]
    bool? Split_erl { get; set; }

    [MaxLength(1, 0)]
    bool? Gesperrt { get; set; }

    /// <summary>
    /// Anz_fehl and Max_fehl are int? fields with the same limit of 1 as the flags.
    /// </summary>
    [MaxLength(1, 0)]
    int? Anz_fehl { get; set; }

    [MaxLength(1, 0)]
    int? Max_fehl { get; set; }

    [MaxLength(1, 0)]
    bool? Kto_neu { get; set; }

    /// <summary>
    /// Proxy_User and Proxy_Pass share a limit of 256; ProxyAuth further down is a separate flag.
    /// </summary>
    [MaxLength(256, 0)]
    string Proxy_User { get; set; }

    [MaxLength(256, 0)]
    string Proxy_Pass { get; set; }

    [MaxLength(8, 0)]
    string EU_US_A004 { get; set; }

    [MaxLength(8, 0)]
    string EU_US_A003 { get; set; }

    [MaxLength(261, 0)]
    string FTAMKeyDir { get; set; }

    [MaxLength(20, 0)]
    string Field225Pos { get; set; }

    [MaxLength(20, 0)]
    string Field228Pos { get; set; }

    [MaxLength(160, 0)]
    string Icons { get; set; }

    [MaxLength(2, 0)]
    int? PassTage { get; set; }

    /// <summary>
    /// PassDatum is the only DateTime? field here and has a limit of 8.
    /// </summary>
    [MaxLength(8, 0)]
    DateTime? PassDatum { get; set; }

    [MaxLength(3, 0)]
    string TxtSchl { get; set; }

    [MaxLength(1, 0)]
    bool? ProxyAuth { get; set; }

    [MaxLength(1, 0)]
    string User_Art { get; set; }

    [MaxLength(20, 0)]
    string Profil_M { get; set; }

    [MaxLength(20, 0)]
    string Profil_K { get; set; }

    /// <summary>
    /// VRRS_Name and VRRS_Pass both allow 64.
    /// </summary>
    [MaxLength(64, 0)]
    string VRRS_Name { get; set; }

    [MaxLength(64, 0)]
    string VRRS_Pass { get; set; }

    [MaxLength(1, 0)]
    bool? NoUpdate { get; set; }

    [MaxLength(20, 0)]
    string Field251Pos { get; set; }

    [MaxLength(1, 0)]
    int? Iconstyle { get; set; }

    #endregion Properties
  }
}
