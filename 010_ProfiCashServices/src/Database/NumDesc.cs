/*
 * Names the applicant account table's field ids with a tnrAP prefix, each copied from a Constants
 * member that begins with Fko. They are compile-time constants, so callers hold them as literals
 * and only see a changed Constants value after they are recompiled. The ids go to a Cursor's
 * getters, setters and index keys.
 */
namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Field ids of the applicant account table (12000).
    /// </summary>
    public static class NumDesc
    {
        public const int tnrAPAlias = Constants.FkoAlias;
        public const int tnrAPNr = Constants.FkoNr;
        public const int tnrAPBLZ = Constants.FkoBlz;
        public const int tnrAPKtoNr = Constants.FkoKtonr;
        public const int tnrAPInhaber = Constants.FkoInhaber;
        public const int tnrAPZusatz = Constants.FkoZusatz;
        public const int tnrAPFibu = Constants.FkoFibu;
        public const int tnrAPZV = Constants.FkoZv;
        public const int tnrAPUms = Constants.FkoUms;
        public const int tnrAPReg = Constants.FkoReg;
        public const int tnrAPRpf = Constants.FkoRpf;
        /// <summary>
        /// tnrAPPIN and tnrAPPIN2 are two separate field ids; GetString returns an empty string for
        /// either when the record holds no value.
        /// </summary>
        public const int tnrAPPIN = Constants.FkoPin;
        public const int tnrAPPIN2 = Constants.FkoPin2;
        public const int tnrAPKndNr = Constants.FkoKndnr;
        public const int tnrAPFilial = Constants.FkoFiliale;
        public const int tnrAPSwift = Constants.FkoSwift;
        public const int tnrAPUntschr = Constants.FkoUschr;
        public const int tnrAPBPD = Constants.FkoBpd;
        /// <summary>
        /// tnrAPFrei2 takes the id of Constants.FkoAnzpins, a name unlike its own, so search by the
        /// Constants member to find where the field is used.
        /// </summary>
        public const int tnrAPFrei2 = Constants.FkoAnzpins;
        public const int tnrAPSammlerNr = Constants.FkoSammler;
        public const int tnrAPDatName = Constants.FkoDatname;
        public const int tnrAPKtoArt = Constants.FkoKtoart;
        public const int tnrAPGeldkenn = Constants.FkoGeldkenn;
        public const int tnrAPManBu = Constants.FkoManbu;
        public const int tnrAPWKZ = Constants.FkoWkz;
        public const int tnrAPCAT_Server = Constants.FkoCatserver;
        public const int tnrAPAdr2 = Constants.FkoAdr2;
        public const int tnrAPAdr3 = Constants.FkoAdr3;
        public const int tnrAPIBAN = Constants.FkoIban;
        public const int tnrAPBIC = Constants.FkoBic;
        public const int tnrAPSEPALsId = Constants.FkoSepaLsId;
        /// <summary>
        /// Whichever getter reads a field, the value is converted: GetBool asks for the native
        /// logical value, while GetInt turns a bool into 1 or 0 and a date into 0.
        /// </summary>
        public const int tnrAPOhneZV = Constants.FkoOhneZv;
        public const int tnrAPOhneAZV = Constants.FkoOhneAzv;
        public const int tnrAPKategorie = Constants.FkoKategorie;
        public const int tnrAPSEPAeinzel = Constants.FkoSepaEinzel;
        public const int tnrAPFormNummer = Constants.FkoFrmNummer;
        public const int tnrAPCAMT = Constants.FkoCamt;
        public const int tnrAPKndNrAZV = Constants.FkoKndnrAzv;
        /// <summary>
        /// The tnrAPCM_ ids and tnrAPCMM_Ziel map to the FkoCm Constants members; tnrAPCMM_Ziel is
        /// the one spelled with a double M.
        /// </summary>
        public const int tnrAPCM_Gruppe = Constants.FkoCmGruppe;
        public const int tnrAPCM_Sockel = Constants.FkoCmSockel;
        public const int tnrAPCM_Sock_SH = Constants.FkoCmSockelSh;
        public const int tnrAPCM_SMax = Constants.FkoCmSMax;
        public const int tnrAPCM_SMax_SH = Constants.FkoCmSMaxSh;
        public const int tnrAPCM_Kredit = Constants.FkoCmKredit;
        public const int tnrAPCM_Kred_SH = Constants.FkoCmKreditSh;
        public const int tnrAPCM_TxtSchl = Constants.FkoCmTxtschl;
        public const int tnrAPCM_Verf = Constants.FkoCmVerfahren;
        public const int tnrAPCMM_Ziel = Constants.FkoCmZielkonto;
        public const int tnrAPCM_Zweck = Constants.FkoCmZweck;
        public const int tnrAPIP_ZUL = Constants.FkoIpZul;
        public const int tnrAPSIP_EXC = Constants.FkoSipExc;
        public const int tnrAPVOP = Constants.FkoVop;
    }
}
