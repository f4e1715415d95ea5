/*
 * Declares the cloneable user record. It links the user to an ICompany and holds login data, a set
 * of bool flags, counters and many settable string settings such as window positions, menu data,
 * key directories and proxy data. Every member except IsMaster can be set through this interface.
 */
using ProfiCash.Interfaces.Models.Base;
using System;

namespace ProfiCash.Interfaces.Models
{
    public interface IUser : IModel, ICloneable
    {
        /// <summary>
        /// The raw MenuBytes and the string Menu are separate settable members, so this contract
        /// does not keep them in step.
        /// </summary>
        byte[] MenuBytes { get; set; }
        /// <summary>
        /// This member is get-only in the contract, so callers cannot assign it through IUser; an
        /// implementation has to supply the value.
        /// </summary>
        bool IsMaster { get; }
        ICompany Company { get; set; }

        int FrmNr { get; set; }
        string UserValue { get; set; }
        string Passwort { get; set; }
        bool Dat_erl { get; set; }
        bool Dta_erl { get; set; }
        bool Sta_erl { get; set; }
        bool Dfue_erl { get; set; }
        bool Tan_erl { get; set; }
        bool Verw_erl { get; set; }
        string EU_PW_A004 { get; set; }
        string EU_PW { get; set; }
        string EU_SK_A004 { get; set; }
        string EU_SKPATH { get; set; }
        bool EU_PWSPEI { get; set; }
        bool Uschr_erl { get; set; }
        string RKF { get; set; }
        string Menu { get; set; }
        string WinPos { get; set; }
        string Field199Pos { get; set; }
        string Field209Pos { get; set; }
        string SPK { get; set; }
        string HBCIKeyDir { get; set; }
        bool Split_erl { get; set; }
        bool Gesperrt { get; set; }
        int Anz_fehl { get; set; }
        int Max_fehl { get; set; }
        bool Kto_neu { get; set; }
        string Proxy_User { get; set; }
        string Proxy_Pass { get; set; }
        string EU_US_A004 { get; set; }
        string EU_US_A003 { get; set; }
        string FTAMKeyDir { get; set; }
        string Field225Pos { get; set; }
        string Field228Pos { get; set; }
        string Icons { get; set; }
        int PassTage { get; set; }
        /// <summary>
        /// PassDatum is a non-nullable DateTime, so a user without such a date still carries some
        /// DateTime value rather than null.
        /// </summary>
        DateTime PassDatum { get; set; }
        string TxtSchl { get; set; }
        bool ProxyAuth { get; set; }
        string User_Art { get; set; }
        string Profil_M { get; set; }
        string Profil_K { get; set; }
        string VRRS_Name { get; set; }
        string VRRS_Pass { get; set; }
        bool NoUpdate { get; set; }
        string Field251Pos { get; set; }
        int Iconstyle { get; set; }
    }
}
