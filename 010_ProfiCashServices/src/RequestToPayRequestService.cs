/*
 * Stores request-to-pay records in database table 37000 and drives their status through a set of
 * colon-separated commands. FromCursor and ToCursor map each record property to a numbered column,
 * 37000 to 37037. Lookups by running number use index 1, while most other selections read every
 * record through GetAll and filter in memory. UpdateStatus parses a command, lets one private
 * method per action load or adjust a record's JobNr, OrderNr and Status, and then saves it through
 * UpdateWithLog, which calls Update with two log texts. Update inserts a row when no row has the
 * record's LfdNr, and draws a number from getNewNr first when LfdNr is 0.
 */
using ProfiCash.Common;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ProfiCash.Services
{
    public class RequestToPayRequestService : Service, IRequestToPayRequestService
    {
        #region IRequestToPayRequestService member
        private IUserService userService;
        private ICompanyService companyService;
        #endregion

        #region Index-Records for index access
        /// <summary>
        /// Index 0 and index 1 both belong to table 37000, and each stores only the running number
        /// as its key.
        /// </summary>
        public class IdxRtph0 : Index { public IdxRtph0(long lfdnr) : base(0, 37000) { StoreValues(lfdnr); } };
        /// <summary>
        /// Every key lookup here uses index 1: GetByPK, Delete, Update and getNewNr.
        /// </summary>
        public class IdxRtph1 : Index { public IdxRtph1(long lfdnr) : base(1, 37000) { StoreValues(lfdnr); } };
        #endregion

        #region member
        /// <summary>
        /// Table number passed to every OpenCursor and OpenTable call. Ident returns it.
        /// </summary>
        protected int ident = 37000;
        #endregion

        #region requeste2pay commands
        /// <summary>
        /// The names are the action tokens UpdateStatus accepts. Enum.TryParse matches them
        /// case-sensitively and also accepts numbers, so an action of "1" maps to JOBRSPCRT.
        /// </summary>
        private enum rtpUpdateCmds
        {
            RTPREQCRT, // RTPREQCRT -> Zahlungsanforderung erstellen -> Lokal Status -Nachricht erstellen- RemoteId JobNr=0

            JOBRSPCRT, // JOBRSPCRT -> Nachricht erstellt -> Lokal Status -Nachricht senden- RemoteId JobNr=!0
            JOBRSPSND, // JOBRSPSND -> Nachricht gesendet -> Lokal Status -gesendet-       RemoteId JobNr=!0
            JOBRSPDEL, // JOBRSPDEL -> Nachricht gelöscht -> Lokal Status -gelöscht-        RemoteId JobNr=!0

            PAYORDCRT, // PAYORDCRT -> Zahlungsauftrag erstellt -> Lokal Status -beantwortet- RemoteId

            PAYORDDEL, // PAYORDDEL -> Zahlungsauftrag gelöscht -> Lokal Status -gesendet-   RemoteId

            JOBCRTORD, // JOBCRTORD -> Nachricht erstellt       -> Lokal Status -beantwortet- RemoteId

            JOBSNDORD, // JOBSNDORD -> Nachricht gesendet       -> Lokal Status -beantwortet- RemoteId

            JOBDELREC, // JOBDELREC -> Nachricht auf Empfängerseite gelöscht -> Lokal Status -beantwortet-

            JOBDELORD, // JOBDELORD -> Nachricht auf Auftraggeberseite gelöscht -> Lokal Status -gesendet-
        };

        #endregion

        #region constructor / destructor
        public RequestToPayRequestService(ICompanyService companyService, IUserService userService)
        {
            this.companyService = companyService;
            this.userService = userService;
        }
        #endregion

        #region implementation of interface

        public int Ident
        {
            get { return ident; }
        }

        /// <summary>
        /// Select is deferred, so FromCursor runs only while the caller enumerates. The callers
        /// below all filter this sequence in memory.
        /// </summary>
        public IEnumerable<IRequestToPayRequest> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector.OpenCursor(ident, cancelToken).Select(x => FromCursor(x));
        }

        /// <summary>
        /// Only lfdnr takes part in the index-1 lookup. SingleOrDefault gives null when no row
        /// matches and throws if more than one does.
        /// </summary>
        public IRequestToPayRequest GetByPK(DateTime datum, int lfdnr)
        {
            return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxRtph1(lfdnr), QueryOperator.Equal).Select(x => FromCursor(x)).SingleOrDefault();
        }

        /// <summary>
        /// Deletes the first row whose key equals data.LfdNr and returns that cursor's Delete
        /// result. Returns false when no row has that number.
        /// </summary>
        public bool Delete(IRequestToPayRequest data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxRtph1(data.LfdNr), QueryOperator.Equal))
            {
                return c.Delete();
            }
            return false;
        }

        /// <summary>
        /// Overwrites the row with the same LfdNr if one exists. Otherwise it appends a new row, so
        /// one call covers both insert and update.
        /// </summary>
        public bool Update(IRequestToPayRequest data)
        {
            // A new record gets the highest stored number plus one, for example 58 after 57. The
            // search below then finds nothing and the insert path runs.
            if (data.LfdNr == 0)
                data.LfdNr = getNewNr();

            foreach (ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxRtph1(data.LfdNr), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }

            using DatabaseConnector conn = DatabaseConnector.Get();
            using ITable table = conn?.OpenTable(ident);
            if (table == null)
                return false;

            // The cursor is positioned and cleared before ToCursor fills every column, including
            // the key 37000. Update on it then stores the new row.
            ICursor table_ic = table.OpenCursor(1);
            table_ic.Top(0);
            table_ic.Clear();
            ToCursor(table_ic, data);
            return table_ic.Update();
        }

        public IRequestToPayRequest Create() => new RequestToPayRequest();

        /// <summary>
        /// Reads the current user's company, raises its RtpReqNr by one, saves the company and
        /// returns the new value, so a stored 41 yields 42. The passed company service must be a
        /// CompanyService, because the as-cast otherwise yields null and the call throws.
        /// </summary>
        protected virtual long nextNumber(ICompanyService _companyService, IUserService _userService)
        {
            ICompany comp = (_companyService as CompanyService).GetCurrentCompany(_userService.GetCurrentUser());
            long lfdNr = comp.RtpReqNr + 1;
            comp.RtpReqNr = lfdNr;
            _companyService.Update(comp);
            return lfdNr;
        }
        #endregion

        #region convert cursor and form
        /// <summary>
        /// Column numbers must match ToCursor one for one. CrtDtTm and RcvDtTm use the DateTime2
        /// accessors on both sides, while the other dates use the plain ones.
        /// </summary>
        public IRequestToPayRequest FromCursor(ICursor c)
        {
            return new RequestToPayRequest()
            {
                LfdNr = c.GetLong(37000),
                AAlias = c.GetString(37001),
                ABLZ = c.GetInt(37002),
                AKtoNr = c.GetLong(37003),
                AIBAN = c.GetString(37004),
                ABIC = c.GetString(37005),
                ZAlias = c.GetString(37006),
                ZBLZ = c.GetInt(37007),
                ZKtoNr = c.GetLong(37008),
                ZIBAN = c.GetString(37009),
                ZBIC = c.GetString(37010),
                ZName = c.GetString(37011),
                ZOrgId = c.GetString(37012),
                WKZ = c.GetString(37013),
                Betrag = c.GetDecimal(37014),
                E2E_Ref = c.GetString(37015),
                Zweck1 = c.GetString(37016),
                Zweck2 = c.GetString(37017),
                Zweck3 = c.GetString(37018),
                Zweck4 = c.GetString(37019),
                Abldat = c.GetDateTime(37020),
                Zahldat = c.GetDateTime(37021),
                BelegName = c.GetString(37022),
                BelegPath = c.GetString(37023),
                AnfBeleg = c.GetBool(37024),
                AendBetr = c.GetBool(37025),
                AendDatum = c.GetBool(37026),
                Zahlart = c.GetString(37027),
                Status = c.GetString(37028),
                JobNr = c.GetInt(37029),
                OrderNr = c.GetLong(37030),
                OriMsgId = c.GetString(37031),
                OriPmtInf = c.GetString(37032),
                CrtDtTm = c.GetDateTime2(37033),
                RcvDtTm = c.GetDateTime2(37034),
                RspStatus = c.GetString(37035),
                RspBetrag = c.GetDecimal(37036),
                RspZahlDat = c.GetDateTime(37037),
            };
        }

        /// <summary>
        /// Writes all 38 columns, key included, so an update replaces every stored field with the
        /// object's current values.
        /// </summary>
        private void ToCursor(ICursor c, IRequestToPayRequest from)
        {
            c.SetLong(37000, from.LfdNr);
            c.SetString(37001, from.AAlias);
            c.SetInt(37002, from.ABLZ);
            c.SetLong(37003, from.AKtoNr);
            c.SetString(37004, from.AIBAN);
            c.SetString(37005, from.ABIC);
            c.SetString(37006, from.ZAlias);
            c.SetInt(37007, from.ZBLZ);
            c.SetLong(37008, from.ZKtoNr);
            c.SetString(37009, from.ZIBAN);
            c.SetString(37010, from.ZBIC);
            c.SetString(37011, from.ZName);
            c.SetString(37012, from.ZOrgId);
            c.SetString(37013, from.WKZ);
            c.SetDecimal(37014, from.Betrag);
            c.SetString(37015, from.E2E_Ref);
            c.SetString(37016, from.Zweck1);
            c.SetString(37017, from.Zweck2);
            c.SetString(37018, from.Zweck3);
            c.SetString(37019, from.Zweck4);
            c.SetDateTime(37020, from.Abldat);
            c.SetDateTime(37021, from.Zahldat);
            c.SetString(37022, from.BelegName);
            c.SetString(37023, from.BelegPath);
            c.SetBool(37024, from.AnfBeleg);
            c.SetBool(37025, from.AendBetr);
            c.SetBool(37026, from.AendDatum);
            c.SetString(37027, from.Zahlart);
            c.SetString(37028, from.Status);
            c.SetInt(37029, from.JobNr);
            c.SetLong(37030, from.OrderNr);
            c.SetString(37031, from.OriMsgId);
            c.SetString(37032, from.OriPmtInf);
            c.SetDateTime2(37033, from.CrtDtTm);
            c.SetDateTime2(37034, from.RcvDtTm);
            c.SetString(37035, from.RspStatus);
            c.SetDecimal(37036, from.RspBetrag);
            c.SetDateTime(37037, from.RspZahlDat);
        }
        #endregion

        #region selection methods
        public IRequestToPayRequest GetByPK(long lfdnr)
        {
            return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxRtph1(lfdnr), QueryOperator.Equal).Select(x => FromCursor(x)).SingleOrDefault();
        }

        /// <summary>
        /// Exact, case-sensitive match on AAlias, ordered by running number.
        /// </summary>
        public IEnumerable<IRequestToPayRequest> GetByAlias(string alias, CancellationToken cancelToken = default)
        {
            return GetAll(cancelToken).Where(x => x.AAlias == alias).OrderBy(x => x.LfdNr);
        }

        /// <summary>
        /// Same as GetByAlias, but matches ZAlias.
        /// </summary>
        public IEnumerable<IRequestToPayRequest> GetByRequesterAlias(string alias, CancellationToken cancelToken = default)
        {
            return GetAll(cancelToken).Where(x => x.ZAlias == alias).OrderBy(x => x.LfdNr);
        }

        /// <summary>
        /// Clears OrderNr through plain Update, so no log entry is written. Returns false when no
        /// record has that number.
        /// </summary>
        public bool ResetOrderId(long rtpId)
        {
            IRequestToPayRequest orderData = GetByPK(rtpId);
            if (orderData != null)
            {
                orderData.OrderNr = 0;
                return Update(orderData);
            }
            return false; 
        }

        /// <summary>
        /// A null or empty alias matches every account. Both date bounds are inclusive, so an
        /// endDate at midnight excludes a Zahldat later that same day. ToList reads the whole
        /// result at once.
        /// </summary>
        public IEnumerable<IRequestToPayRequest> Filter(DateTime startDate, DateTime endDate, string alias, CancellationToken cancelToken = default)
        {
            return GetAll(cancelToken).Where(x => (string.IsNullOrEmpty(alias) || x.AAlias == alias) && (startDate <= x.Zahldat && x.Zahldat <= endDate)).ToList();
        }

        /// <summary>
        /// Seeks index 1 at key 99999999, moves one entry back and reads the running number there.
        /// A read of 99999999 itself counts as 0, and the result is that number plus one. If the
        /// table cannot be opened, it returns 1.
        /// </summary>
        private int getNewNr()
        {
            int nr = 0;
            using (DatabaseConnector conn = DatabaseConnector.Get())
            {
                using ITable table = conn?.OpenTable(ident);
                if (table == null)
                    return 1;

                ICursor table_ic = table.OpenCursor(1);
                table_ic.IdxEqualMaster(new IdxRtph1(99999999));
                table_ic.PreviousMaster();
                {
                    nr = table_ic.GetInt(37000);
                    if (nr == 99999999) nr = 0;
                }
            }

            return nr + 1;
        }

        /// <summary>
        /// Compares ZAlias ignoring case and saves each match with Update. The individual results
        /// are not checked, and true is returned in every case.
        /// </summary>
        public bool ChangeIdName(string alias_old, string alias_new)
        {
            foreach (var item in GetAll().Where(x => x.ZAlias.Equals(alias_old, StringComparison.OrdinalIgnoreCase)))
            {
                item.ZAlias = alias_new;
                Update(item);
            }
            return true;
        }

        /// <summary>
        /// Returns the first stored record whose E2E_Ref equals the given one (ordinal comparison),
        /// or null if there is none.
        /// </summary>
        public IRequestToPayRequest CheckOrder(IRequestToPayRequest order)
        {
            return GetAll().Where(x => x.E2E_Ref.Equals(order.E2E_Ref)).FirstOrDefault();
        }

        /// <summary>
        /// Aktualisiert einen Request mit dem Ergebnis der Methoden der Schnittstelle IRequestToPayRequestService.
        /// </summary>
        private bool UpdateWithLog(IRequestToPayRequest data)
        {
            // Both texts are computed before Update runs. A record with LfdNr 0 is logged as
            // "neu"/"gespeichert", even though Update gives it a number.
            string a = data.LfdNr == 0 ? "neu" : $"{data.LfdNr}";
            string b = data.LfdNr == 0 ? "gespeichert" : "aktualiert";
            // The value returned by InvokeFuncAndWriteMsgIfOk is passed on unchanged as this
            // method's result.
            return Common.LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() =>
            {
                return Update(data);

            }, $"RTP1 Eingehende Zahlungsanforderung '{a}' für Konto '{data.AAlias}' {b}.", $"RTP2 Zahlungsempf. '{data.ZIBAN}' Betrag '{data.Betrag:N2}' Status '{data.Status}'");
        }

        /// <summary>
        /// Aktualisiert einen Request mit dem Ergebnis der Methoden der Schnittstelle IRequestToPayRequestService.
        /// </summary>
        /// <param name="rtp">Der Request, der beim Auftrag die rtp Nummer enthält </param>
        public bool UpdateStatus(string cmd, IRequestToPayRequest rtp = null)
        {
            // The command has the form ACTION[:field...]. For example, "JOBRSPSND:12" gives job
            // 12, and "PAYORDCRT:RTPREQ:15:900" gives record 15 and order 900. Each case indexes
            // its tokens directly, so a command with too few fields throws.
            string[] tokens = cmd.Split(new char[] { ':' });
            string action = tokens[0];
            long nr = 0; // rtpNr
            int jobNr = 0; // jobNr ist die alte Nummer, wie sie zuerst von BNP geliefert wird
            long orderNr = 0; // orderNr ist die neue Nummer, die von bnp mittel des Referenz RTPREQxxxxxxxxxx zurückgeliefert werden kann
            long histNr = 0; // histNr ist die Nummer, die von PC erzeugt wird

            // An unknown action returns false without touching rtp or the database.
            if (!Enum.TryParse(action, out rtpUpdateCmds rtpMethod))
                return false;
            // Cases that produce a record fall through to the save at the end. JOBDELORD saves its
            // own records and returns directly. A bad job number makes JOBRSPSND, JOBRSPDEL and
            // JOBDELORD return false, while JOBRSPCRT goes on with JobNr 0.
            switch (rtpMethod)
            {
                // RTPREQCRT -> Zahlungsanforderung erstellen -> Lokal Status -Nachricht erstellen- JobNr=0
                case rtpUpdateCmds.RTPREQCRT: rtp = RTPREQCRT(rtp); break;

                // JOBRSPCRT -> Nachricht erstellt -> Lokal Status -Nachricht senden- RemoteId JobNr=!0
                case rtpUpdateCmds.JOBRSPCRT: int.TryParse(tokens[1], out jobNr); rtp = JOBRSPCRT(rtp, jobNr); break;
                // JOBRSPSND -> Nachricht gesendet -> Lokal Status -gesendet- RemoteId JobNr=!0
                case rtpUpdateCmds.JOBRSPSND: if (!int.TryParse(tokens[1], out jobNr)) return false; rtp = JOBRSPSND(jobNr); break;
                // JOBRSPDEL -> Nachricht gelöscht -> Lokal Status -gelöscht- RemoteId JobNr=!0
                case rtpUpdateCmds.JOBRSPDEL: if (!int.TryParse(tokens[1], out jobNr)) return false; rtp = JOBRSPDEL(jobNr); break;

                // PAYORDCRT -> Zahlungsauftrag erstellt -> Lokal Status -beantwortet- RemoteId
                case rtpUpdateCmds.PAYORDCRT: nr = getRtpNr(cmd); long.TryParse(tokens[3], out orderNr); rtp = PAYORDCRT(nr, orderNr); break;
                //  PAYORDDEL -> Zahlungsauftrag gelöscht -> Lokal Status -gesendet- RemoteId
                case rtpUpdateCmds.PAYORDDEL: nr = getRtpNr(cmd); long.TryParse(tokens[3], out orderNr); rtp = PAYORDDEL(nr, orderNr); break;

                // JOBCRTORD -> Nachricht erstellt -> Lokal Status -beantwortet- RemoteId
                case rtpUpdateCmds.JOBCRTORD: nr = getRtpNr(cmd); int.TryParse(tokens[3], out jobNr); long.TryParse(tokens[4], out orderNr); rtp = JOBCRTORD(nr, jobNr, orderNr); break;

                // JOBSNDORD -> Nachricht gesendet -> Lokal Status -beantwortet- RemoteId
                case rtpUpdateCmds.JOBSNDORD: nr = getRtpNr(cmd); int.TryParse(tokens[3], out jobNr); long.TryParse(tokens[4], out orderNr); long.TryParse(tokens[5], out histNr); rtp = JOBSNDORD(nr, jobNr, orderNr, histNr); break;

                // JOBDELREC -> Nachricht auf Empfängerseite gelöscht -> Lokal Status -beantwortet-
                case rtpUpdateCmds.JOBDELREC: nr = getRtpNr(cmd); int.TryParse(tokens[3], out jobNr); long.TryParse(tokens[4], out orderNr); rtp = JOBDELREC(nr, jobNr, orderNr); break;

                // JOBDELORD -> Nachricht auf Auftraggeberseite gelöscht -> Lokal Status -gesendet-
                case rtpUpdateCmds.JOBDELORD: if (!int.TryParse(tokens[1], out jobNr)) return false; return JOBDELORD(jobNr);

                default: return false;
            }
            // A null record, for example an unknown job or running number, gives false without a
            // write. After RTPREQCRT, LfdNr is already set, so the log shows that number and
            // "aktualiert" while Update inserts the row.
            return rtp != null && UpdateWithLog(rtp);
        }

        // RTPREQCRT -> Zahlungsanforderung erstellen -> Lokal Status -Nachricht erstellen- RemoteId JobNr=0
        private IRequestToPayRequest RTPREQCRT(IRequestToPayRequest rtp)
        {
            // rtp must not be null. Any existing LfdNr is replaced by a fresh one, so the save
            // always adds a new row.
            rtp.LfdNr = getNewNr();
            rtp.OrderNr = 0;
            rtp.JobNr = 0;
            rtp.Status = RequestToPayRequestStatus.RECEIVED.ToString();
            return rtp;
        }

        // JOBRSPCRT -> Nachricht erstellt -> Lokal Status -Nachricht senden- RemoteId JobNr=!0
        private IRequestToPayRequest JOBRSPCRT(IRequestToPayRequest rtp, int jobNr)
        {
            // A null rtp passes through unchanged, and UpdateStatus then returns false.
            if (rtp != null)
            {
                rtp.JobNr = jobNr;
                rtp.Status = RequestToPayRequestStatus.RESPJOBREADY.ToString();
            }
            return rtp;
        }

        // JOBRSPSND -> Nachricht gesendet -> Lokal Status -gesendet- RemoteId JobNr=!0
        private IRequestToPayRequest JOBRSPSND(int jobNr)
        {
            IRequestToPayRequest rtp = null;
            // Finds the record by job number across all rows. Clearing JobNr afterwards means the
            // same job number no longer matches it.
            rtp = GetAll().Where(x => x.JobNr == jobNr).FirstOrDefault();
            if (rtp != null)
            {
                rtp.JobNr = 0;
                rtp.Status = RequestToPayRequestStatus.RESPJOBSENT.ToString();
            }
            return rtp;
        }

        // JOBRSPDEL -> Nachricht gelöscht -> Lokal Status -gelöscht- RemoteId JobNr=!0
        private IRequestToPayRequest JOBRSPDEL(int jobNr)
        {
            IRequestToPayRequest rtp = null;
            rtp = GetAll().Where(x => x.JobNr == jobNr).FirstOrDefault();
            // Reverts the record to RECEIVED and clears the stored response: empty RspStatus,
            // amount 0 and RspZahlDat set to DateTime.MinValue.
            if (rtp != null)
            {
                rtp.JobNr = 0;
                rtp.Status = RequestToPayRequestStatus.RECEIVED.ToString();
                rtp.RspStatus = string.Empty;
                rtp.RspBetrag = (decimal)0.0;
                rtp.RspZahlDat = DateTime.MinValue;
            }
            return rtp;
        }

        // PAYORDCRT -> Zahlungsauftrag erstellt -> Lokal Status -beantwortet- RemoteId
        private IRequestToPayRequest PAYORDCRT(long rtpNr, long orderNr)
        {
            // rtpNr is 0 when the command's second field is not RTPREQ, and the lookup then uses
            // key 0.
            IRequestToPayRequest rtp = GetByPK(rtpNr);
            if (rtp != null)
            {
                rtp.OrderNr = orderNr;
                rtp.Status = RequestToPayRequestStatus.ORDERCREATED.ToString();
            }
            return rtp;
        }

        // PAYORDDEL -> Zahlungsauftrag gelöscht -> Lokal Status -gesendet- RemoteId
        private IRequestToPayRequest PAYORDDEL(long rtpNr, long orderNr)
        {
            // Clears the order link and sets the same status that JOBRSPSND sets.
            IRequestToPayRequest rtp = GetByPK(rtpNr);
            if (rtp != null)
            {
                rtp.OrderNr = 0;
                rtp.Status = RequestToPayRequestStatus.RESPJOBSENT.ToString();
            }
            return rtp;
        }

        // JOBCRTORD -> Nachricht erstellt -> Lokal Status -beantwortet- RemoteId
        private IRequestToPayRequest JOBCRTORD(long rtpNr, long jobNr, long orderNr)
        {
            IRequestToPayRequest rtp = GetByPK(rtpNr);
            if (rtp != null)
            {
                // The cast loses nothing, because UpdateStatus parsed this value as an int.
                // OrderNr is left as it was.
                rtp.JobNr = (int)jobNr;
                rtp.Status = RequestToPayRequestStatus.ORDERCREATED.ToString();
            }
            return rtp;
        }

        // JOBSNDORD -> Nachricht gesendet -> Lokal Status -beantwortet- RemoteId
        private IRequestToPayRequest JOBSNDORD(long rtpNr, long jobNr, long orderNr, long histNr)
        {
            // Completes the order path: clears JobNr and sets SENT.
            IRequestToPayRequest rtp = GetByPK(rtpNr);
            if (rtp != null)
            {
                rtp.OrderNr = histNr; // hier wird die PC-Nummer eingetragen, um referenz auf TransRecord + History züruäck zu schaffen
                rtp.JobNr = 0;
                rtp.Status = RequestToPayRequestStatus.SENT.ToString();
            }
            return rtp;
        }

        // JOBDELREC -> Nachricht auf Empfängerseite gelöscht -> Lokal Status -beantwortet-
        private IRequestToPayRequest JOBDELREC(long rtpNr, long jobNr, long orderNr)
        {
            // Undoes JOBSNDORD: puts the order number from the command back, clears JobNr and
            // returns the status to ORDERCREATED.
            IRequestToPayRequest rtp = GetByPK(rtpNr);
            if (rtp != null)
            {
                rtp.OrderNr = orderNr; // hier wird die BNP-Nummer wieder eingetragen, um referenz auf TransRecord + History züruäck zu schaffen
                rtp.JobNr = 0;
                rtp.Status = RequestToPayRequestStatus.ORDERCREATED.ToString();
            }
            return rtp;
        }

        // JOBDELORD -> Nachricht auf Auftraggeberseite gelöscht -> Lokal Status -gesendet-
        private bool JOBDELORD(int jobNr)
        {
            // Every record with this job number is reset and saved. rc holds only the result of
            // the last save and stays false when no record matches.
            bool rc = false;
            foreach (var rtp in GetAll().Where(x => x.JobNr == jobNr))
            {
                rtp.JobNr = 0;
                rtp.OrderNr = 0;
                rtp.Status = RequestToPayRequestStatus.RESPJOBSENT.ToString();
                rc = UpdateWithLog(rtp);
            }
            return rc;
        }

        /// <summary>
        /// Returns the third field only when the second is "RTPREQ", so "JOBCRTORD:RTPREQ:15:8:900"
        /// gives 15. In all other cases it returns 0. long.Parse throws if that third field is not
        /// numeric.
        /// </summary>
        private long getRtpNr(string cmd)
        {
            string[] tokens = cmd.Split(new char[] { ':' });
            if (tokens.Length > 2 && "RTPREQ".Equals(tokens[1]))
            {
                return long.Parse(tokens[2]);
            }
            return 0;
        }
        #endregion
    }
}
