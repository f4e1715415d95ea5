/*
 * Reads, writes and deletes company records in one database table, converting each row to a
 * Company object and back. GetAll and GetByPK open cursors through DatabaseConnector and hand
 * every row to FromCursor. Update and Delete first look the record up by its number through the
 * IdxFrm1 key and then act on the cursor found. When Update finds no row it opens the table itself
 * and writes a fresh record, so it serves as both update and insert. GetCurrentCompany and
 * GetKontrollListSetting build on GetByPK, keyed by the user's FrmNr; the latter fetches the user
 * from the injected user service.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ProfiCash.Services
{
    /// <summary>
    /// Keeps no record state between calls: each method opens its own cursor or table through the
    /// static DatabaseConnector methods, and the only fields are the injected user service and the
    /// table identifier.
    /// </summary>
    [IoCRegistration(typeof(ICompanyService), IoCInstantiationType.NewInstance)]
    public class CompanyService : Service, ICompanyService
    {
        /// <summary>
        /// Used only by GetKontrollListSetting to find the current user; GetCurrentCompany takes
        /// the user as an argument instead.
        /// </summary>
        private IUserService userService;

        /// <summary>
        /// Table identifier passed, through Ident, as the first argument of every OpenCursor and
        /// OpenTable call in this class; being protected and not readonly, a subclass can replace
        /// it before use.
        /// </summary>
        protected int ident = 30000;

        public CompanyService(IUserService userService)
        {
            this.userService = userService;
        }

        /// <summary>
        /// Looks up the company whose number equals the user's FrmNr and returns null when no such
        /// row exists; currentUser must not be null.
        /// </summary>
        public ICompany GetCurrentCompany(IUser currentUser)
        {
           return  GetByPK(currentUser.FrmNr);
        }

        /// <summary>
        /// Fetches the current user from the user service on every call, loads that user's company
        /// and casts its stored K_Liste integer to KontrollListSetting, so a stored 2 becomes
        /// (KontrollListSetting)2.
        /// </summary>
        public KontrollListSetting GetKontrollListSetting()
        {
           var user = userService.GetCurrentUser();
           // If the company row is missing, GetByPK returns null and reading K_Liste then throws a
           // NullReferenceException.
           return (KontrollListSetting)GetByPK(user.FrmNr).K_Liste;
        }

        #region IService

        public int Ident => ident;

        /// <summary>
        /// Select is deferred, so no row is converted until the caller enumerates the result; the
        /// cancellation token is handed to OpenCursor and is not checked here.
        /// </summary>
        public IEnumerable<ICompany> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector
                .OpenCursor(Ident, cancelToken)
                .Select(FromCursor);
        }

        /// <summary>
        /// The IdxFrm1 key selects rows by FRM_NR. SingleOrDefault gives null when no row matches
        /// and throws InvalidOperationException if more than one does.
        /// </summary>
        public ICompany GetByPK(int nr)
        {
            return DatabaseConnector
                .OpenCursor(Ident, 1, 1, 0, false, new IdxFrm1(nr))
                .Select(FromCursor)
                .SingleOrDefault();
        }

        /// <summary>
        /// Only the first row the cursor yields is deleted, because the loop returns at once. An
        /// empty result means no record with data.Nr exists and gives false.
        /// </summary>
        public bool Delete(ICompany data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(Ident, 1, 1, 0, false, new IdxFrm1(data.Nr)))
                return c.Delete();
            return false;
        }

        /// <summary>
        /// Acts as an upsert: an existing row with data.Nr is overwritten in place, and otherwise a
        /// new record is written through a freshly opened table.
        /// </summary>
        public bool Update(ICompany data)
        {
            // The return inside the loop means at most one matching row is changed, and the
            // new-record path below runs only when the lookup yields nothing.
            foreach (ICursor c in DatabaseConnector.OpenCursor(Ident, 1, 1, 0, false, new IdxFrm1(data.Nr)))
            {
                ToCursor(c, data);
                return c.Update();
            }

            // The null-conditional call leaves table null when Get returns no connector. C# using
            // accepts a null resource, so the check below returns false without an exception.
            using (DatabaseConnector connector = DatabaseConnector.Get())
            {
                using (ITable table = connector?.OpenTable(Ident))
                {
                    if (table == null)
                        return false;

                    // Cursor 1 is opened, positioned with Top(0) and cleared before ToCursor fills
                    // every column; its Update result is returned as the outcome of the insert.
                    ICursor c = table.OpenCursor(1);
                    c.Top(0);
                    c.Clear();
                    ToCursor(c, data);
                    return c.Update();
                }
            }
        }

        /// <summary>
        /// Returns a new, unsaved Company with default property values; nothing is written until
        /// Update is called with it.
        /// </summary>
        public ICompany Create()
        {
            return new Company();
        }

        /// <summary>
        /// Builds a new Company from the cursor's current row and reads each column with the getter
        /// that matches the property type (GetInt, GetLong, GetDecimal, GetBool, GetString,
        /// GetDateTime). Any column added to the table must be added here and in ToCursor with the
        /// same getter and setter type. TORDERELAscii is read from FRM_DATEVASCII, not from a
        /// TORDEREL column.
        /// </summary>
        public ICompany FromCursor(ICursor c)
        {
            return new Company()
            {
                Nr = c.GetInt(CompanyFields.FRM_NR),
                Name = c.GetString(CompanyFields.FRM_NAME),
                Zusatz = c.GetString(CompanyFields.FRM_ZUSATZ),
                Addr1 = c.GetString(CompanyFields.FRM_ADDR1),
                Addr2 = c.GetString(CompanyFields.FRM_ADDR2),
                IzvNr = c.GetLong(CompanyFields.FRM_IZVNR),
                DtaNr = c.GetInt(CompanyFields.FRM_DTANR),
                Disk_Lw = c.GetString(CompanyFields.FRM_DISK_LW),
                Anz_B_Z = c.GetInt(CompanyFields.FRM_ANZ_B_Z),
                Vorbelg = c.GetInt(CompanyFields.FRM_VORBELG),
                VorbelgAZV = c.GetInt(CompanyFields.FRM_VORBELG_AZV),
                Fibu = c.GetBool(CompanyFields.FRM_FIBU),
                Kurzprot = c.GetBool(CompanyFields.FRM_KURZPROT),
                KundenID = c.GetBool(CompanyFields.FRM_KUNDENID),
                KndID_AZV = c.GetBool(CompanyFields.FRM_KNDID_AZV),
                DATEVMT940 = c.GetBool(CompanyFields.FRM_DATEVMT940),
                TORDEREL_EXT = c.GetString(CompanyFields.FRM_TORDEREL_EXT),
                TORDEREL_Pfad = c.GetString(CompanyFields.FRM_TORDEREL_PFAD),
                TORDERELAscii = c.GetBool(CompanyFields.FRM_DATEVASCII),
                TORDEREL_ZS = c.GetInt(CompanyFields.FRM_TORDEREL_ZS),
                KalkNr = c.GetLong(CompanyFields.FRM_KALKNR),
                Stkrz = c.GetBool(CompanyFields.FRM_STKRZ),
                Skertrag = c.GetString(CompanyFields.FRM_SKERTRAG),
                Skaufwand = c.GetString(CompanyFields.FRM_SKAUFWAND),
                St1 = c.GetDecimal(CompanyFields.FRM_ST1),
                St2 = c.GetDecimal(CompanyFields.FRM_ST2),
                St3 = c.GetDecimal(CompanyFields.FRM_ST3),
                Vstkto1 = c.GetString(CompanyFields.FRM_VSTKTO1),
                Vstkto2 = c.GetString(CompanyFields.FRM_VSTKTO2),
                Vstkto3 = c.GetString(CompanyFields.FRM_VSTKTO3),
                Ustkto1 = c.GetString(CompanyFields.FRM_USTKTO1),
                Ustkto2 = c.GetString(CompanyFields.FRM_USTKTO2),
                Ustkto3 = c.GetString(CompanyFields.FRM_USTKTO3),
                MgeNr = c.GetLong(CompanyFields.FRM_MGENR),
                MgeDNr = c.GetLong(CompanyFields.FRM_MGEDNR),
                OhneFrage = c.GetBool(CompanyFields.FRM_OHNEFRAGE),
                OhneKat = c.GetBool(CompanyFields.FRM_OHNEKAT),
                OhneSkonto = c.GetBool(CompanyFields.FRM_OHNESKONTO),
                OhneGrp = c.GetBool(CompanyFields.FRM_OHNEGRP),
                OhneFUeb = c.GetBool(CompanyFields.FRM_OHNEFUEB),
                OhneBlgNr = c.GetBool(CompanyFields.FRM_OHNEBLGNR),
                K_Liste = c.GetInt(CompanyFields.FRM_K_LISTE),
                PtkLoesch = c.GetInt(CompanyFields.FRM_PTKLOESCH),
                HisLoesch = c.GetInt(CompanyFields.FRM_HISLOESCH),
                UmsLoesch = c.GetInt(CompanyFields.FRM_UMSLOESCH),
                RNummer = c.GetInt(CompanyFields.FRM_RNUMMER),
                VmkLoesch = c.GetInt(CompanyFields.FRM_VMKLOESCH),
                SichAlle = c.GetBool(CompanyFields.FRM_SICHALLE),
                OhneSich = c.GetBool(CompanyFields.FRM_OHNESICH),
                SichTurn = c.GetInt(CompanyFields.FRM_SICHTURN),
                LastSich = c.GetDateTime(CompanyFields.FRM_LASTSICH),
                SEPALSID = c.GetString(CompanyFields.FRM_SEPALSID),
                Disk_Name = c.GetString(CompanyFields.FRM_DISK_NAME),
                MitAssist = c.GetBool(CompanyFields.FRM_MITASSIST),
                VMK2UMS = c.GetBool(CompanyFields.FRM_VMK2UMS),
                Key_Dir = c.GetString(CompanyFields.FRM_KEY_DIR),
                DTA_Crypt = c.GetBool(CompanyFields.FRM_DTA_CRYPT),
                TxtSchl = c.GetString(CompanyFields.FRM_TXTSCHL),
                TORDEREL_DATS = c.GetInt(CompanyFields.FRM_TORDEREL_DATS),
                DATEVDATEI = c.GetString(CompanyFields.FRM_DATEVDATEI),
                VDO2KTO = c.GetBool(CompanyFields.FRM_VDO2KTO),
                ZE_Sepa_LS = c.GetInt(CompanyFields.FRM_ZE_SEPA_LS),
                OhneMeda = c.GetBool(CompanyFields.FRM_OHNEMEDA),
                SEPA_Anz = c.GetBool(CompanyFields.FRM_SEPA_ANZ),
                OhneRueckF = c.GetInt(CompanyFields.FRM_OHNERUECKF),
                AzvNr = c.GetLong(CompanyFields.FRM_AZVNR),
                DtaDat = c.GetDateTime(CompanyFields.FRM_DTADAT),
                DtaLtNr = c.GetInt(CompanyFields.FRM_DTALTNR),
                CAMTexport = c.GetBool(CompanyFields.FRM_CAMTEXPORT),
                CAMT_Pfad = c.GetString(CompanyFields.FRM_CAMT_PFAD),
                MitUltimat = c.GetBool(CompanyFields.FRM_MITULTIMAT),
                KursTage = c.GetInt(CompanyFields.FRM_KURSTAGE),
                PwrStat = c.GetInt(CompanyFields.FRM_PWRSTAT),
                PwrCode = c.GetString(CompanyFields.FRM_PWRCODE),
                PwrDate = c.GetString(CompanyFields.FRM_PWRDATE),
                PwrFbst = c.GetInt(CompanyFields.FRM_PWRFBST),
                Printtext = c.GetBool(CompanyFields.FRM_PRINTTEXT),
                Saldenausgabe = c.GetBool(CompanyFields.FRM_SALDENAUSGABE),
                Saldenadatei = c.GetString(CompanyFields.FRM_SALDENADATEI),
                Saldenagvzs = c.GetString(CompanyFields.FRM_SALDENAGVZS),
                Saldensbsng = c.GetString(CompanyFields.FRM_SALDENSBSNG),
                RtpNr = c.GetLong(CompanyFields.FRM_RTPNR),
                RtpReqNr = c.GetLong(CompanyFields.FRM_RTPREQNR),
                Vopaktiv = c.GetBool(CompanyFields.FRM_VOPAKTIV),
            };
        }

        /// <summary>
        /// Mirrors FromCursor by writing every property, including the key FRM_NR, into the
        /// cursor's fields. It never calls Update itself, so callers must call Update on the cursor
        /// afterwards to save.
        /// </summary>
        private void ToCursor(ICursor c, ICompany from)
        {
            c.SetInt(CompanyFields.FRM_NR, from.Nr);
            c.SetString(CompanyFields.FRM_NAME, from.Name);
            c.SetString(CompanyFields.FRM_ZUSATZ, from.Zusatz);
            c.SetString(CompanyFields.FRM_ADDR1, from.Addr1);
            c.SetString(CompanyFields.FRM_ADDR2, from.Addr2);
            c.SetLong(CompanyFields.FRM_IZVNR, from.IzvNr);
            c.SetInt(CompanyFields.FRM_DTANR, from.DtaNr);
            c.SetString(CompanyFields.FRM_DISK_LW, from.Disk_Lw);
            c.SetInt(CompanyFields.FRM_ANZ_B_Z, from.Anz_B_Z);
            c.SetInt(CompanyFields.FRM_VORBELG, from.Vorbelg);
            c.SetInt(CompanyFields.FRM_VORBELG_AZV, from.VorbelgAZV);
            c.SetBool(CompanyFields.FRM_FIBU, from.Fibu);
            c.SetBool(CompanyFields.FRM_KURZPROT, from.Kurzprot);
            c.SetBool(CompanyFields.FRM_KUNDENID, from.KundenID);
            c.SetBool(CompanyFields.FRM_KNDID_AZV, from.KndID_AZV);
            c.SetBool(CompanyFields.FRM_DATEVMT940, from.DATEVMT940);
            c.SetString(CompanyFields.FRM_TORDEREL_EXT, from.TORDEREL_EXT);
            c.SetString(CompanyFields.FRM_TORDEREL_PFAD, from.TORDEREL_Pfad);
            // TORDERELAscii is stored in FRM_DATEVASCII, matching the read in FromCursor; changing
            // only one side would stop the flag from round-tripping.
            c.SetBool(CompanyFields.FRM_DATEVASCII, from.TORDERELAscii);
            c.SetInt(CompanyFields.FRM_TORDEREL_ZS, from.TORDEREL_ZS);
            c.SetLong(CompanyFields.FRM_KALKNR, from.KalkNr);
            c.SetBool(CompanyFields.FRM_STKRZ, from.Stkrz);
            c.SetString(CompanyFields.FRM_SKERTRAG, from.Skertrag);
            c.SetString(CompanyFields.FRM_SKAUFWAND, from.Skaufwand);
            c.SetDecimal(CompanyFields.FRM_ST1, from.St1);
            c.SetDecimal(CompanyFields.FRM_ST2, from.St2);
            c.SetDecimal(CompanyFields.FRM_ST3, from.St3);
            c.SetString(CompanyFields.FRM_VSTKTO1, from.Vstkto1);
            c.SetString(CompanyFields.FRM_VSTKTO2, from.Vstkto2);
            c.SetString(CompanyFields.FRM_VSTKTO3, from.Vstkto3);
            c.SetString(CompanyFields.FRM_USTKTO1, from.Ustkto1);
            c.SetString(CompanyFields.FRM_USTKTO2, from.Ustkto2);
            c.SetString(CompanyFields.FRM_USTKTO3, from.Ustkto3);
            c.SetLong(CompanyFields.FRM_MGENR, from.MgeNr);
            c.SetLong(CompanyFields.FRM_MGEDNR, from.MgeDNr);
            c.SetBool(CompanyFields.FRM_OHNEFRAGE, from.OhneFrage);
            c.SetBool(CompanyFields.FRM_OHNEKAT, from.OhneKat);
            c.SetBool(CompanyFields.FRM_OHNESKONTO, from.OhneSkonto);
            c.SetBool(CompanyFields.FRM_OHNEGRP, from.OhneGrp);
            c.SetBool(CompanyFields.FRM_OHNEFUEB, from.OhneFUeb);
            c.SetBool(CompanyFields.FRM_OHNEBLGNR, from.OhneBlgNr);
            c.SetInt(CompanyFields.FRM_K_LISTE, from.K_Liste);
            c.SetInt(CompanyFields.FRM_PTKLOESCH, from.PtkLoesch);
            c.SetInt(CompanyFields.FRM_HISLOESCH, from.HisLoesch);
            c.SetInt(CompanyFields.FRM_UMSLOESCH, from.UmsLoesch);
            c.SetInt(CompanyFields.FRM_RNUMMER, from.RNummer);
            c.SetInt(CompanyFields.FRM_VMKLOESCH, from.VmkLoesch);
            c.SetBool(CompanyFields.FRM_SICHALLE, from.SichAlle);
            c.SetBool(CompanyFields.FRM_OHNESICH, from.OhneSich);
            c.SetInt(CompanyFields.FRM_SICHTURN, from.SichTurn);
            c.SetDateTime(CompanyFields.FRM_LASTSICH, from.LastSich);
            c.SetString(CompanyFields.FRM_SEPALSID, from.SEPALSID);
            c.SetString(CompanyFields.FRM_DISK_NAME, from.Disk_Name);
            c.SetBool(CompanyFields.FRM_MITASSIST, from.MitAssist);
            c.SetBool(CompanyFields.FRM_VMK2UMS, from.VMK2UMS);
            c.SetString(CompanyFields.FRM_KEY_DIR, from.Key_Dir);
            c.SetBool(CompanyFields.FRM_DTA_CRYPT, from.DTA_Crypt);
            c.SetString(CompanyFields.FRM_TXTSCHL, from.TxtSchl);
            c.SetInt(CompanyFields.FRM_TORDEREL_DATS, from.TORDEREL_DATS);
            c.SetString(CompanyFields.FRM_DATEVDATEI, from.DATEVDATEI);
            c.SetBool(CompanyFields.FRM_VDO2KTO, from.VDO2KTO);
            c.SetInt(CompanyFields.FRM_ZE_SEPA_LS, from.ZE_Sepa_LS);
            c.SetBool(CompanyFields.FRM_OHNEMEDA, from.OhneMeda);
            c.SetBool(CompanyFields.FRM_SEPA_ANZ, from.SEPA_Anz);
            c.SetInt(CompanyFields.FRM_OHNERUECKF, from.OhneRueckF);
            c.SetLong(CompanyFields.FRM_AZVNR, from.AzvNr);
            c.SetDateTime(CompanyFields.FRM_DTADAT, from.DtaDat);
            c.SetInt(CompanyFields.FRM_DTALTNR, from.DtaLtNr);
            c.SetBool(CompanyFields.FRM_CAMTEXPORT, from.CAMTexport);
            c.SetString(CompanyFields.FRM_CAMT_PFAD, from.CAMT_Pfad);
            c.SetBool(CompanyFields.FRM_MITULTIMAT, from.MitUltimat);
            c.SetInt(CompanyFields.FRM_KURSTAGE, from.KursTage);
            c.SetInt(CompanyFields.FRM_PWRSTAT, from.PwrStat);
            c.SetString(CompanyFields.FRM_PWRCODE, from.PwrCode);
            c.SetString(CompanyFields.FRM_PWRDATE, from.PwrDate);
            c.SetInt(CompanyFields.FRM_PWRFBST, from.PwrFbst);
            c.SetBool(CompanyFields.FRM_PRINTTEXT, from.Printtext);
            c.SetBool(CompanyFields.FRM_SALDENAUSGABE, from.Saldenausgabe);
            c.SetString(CompanyFields.FRM_SALDENADATEI, from.Saldenadatei);
            c.SetString(CompanyFields.FRM_SALDENAGVZS, from.Saldenagvzs);
            c.SetString(CompanyFields.FRM_SALDENSBSNG, from.Saldensbsng);
            c.SetLong(CompanyFields.FRM_RTPNR, from.RtpNr);
            c.SetLong(CompanyFields.FRM_RTPREQNR, from.RtpReqNr);
            c.SetBool(CompanyFields.FRM_VOPAKTIV, from.Vopaktiv);
        }

        /// <summary>
        /// Key on FRM_NR for index 0. The methods of this class look records up with IdxFrm1
        /// instead.
        /// </summary>
        public class IdxFrm0 : Index
        {
            public IdxFrm0(int nr) : base(0, new int[] { CompanyFields.FRM_NR })
            {
                StoreValues(nr);
            }
        }

        /// <summary>
        /// Key on FRM_NR for index 1, built from a single company number; GetByPK, Update and
        /// Delete all pass this key to OpenCursor.
        /// </summary>
        public class IdxFrm1 : Index
        {
            public IdxFrm1(int nr) : base(1, new int[] { CompanyFields.FRM_NR })
            {
                StoreValues(nr);
            }
        }

        #endregion
    }
}
