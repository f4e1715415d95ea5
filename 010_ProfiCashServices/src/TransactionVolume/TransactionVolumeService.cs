/*
 * Reads and writes transaction records in the table with id Ident, mapping field ids 42000 to
 * 42063 to properties of the TransactionVolume model. FromCursor and ToCursor are the two halves
 * of that mapping, and every query here hands its cursor rows to FromCursor: lookup by key,
 * booking- or value-date range, and a walk over '+' rows. The nested IdxUms classes build search
 * keys for the table's numbered indexes. The range queries are lazy iterators that open their own
 * connection when enumeration starts and dispose it when it ends. GetEligibleAccounts combines two
 * other tables to pick accounts that have a qualifying balance row.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ProfiCash.Services.TransactionVolume
{
    /// <summary>
    /// The attribute names ITransactionVolumeService as the interface this class is registered for.
    /// </summary>
    [IoCRegistration(typeof(ITransactionVolumeService))]
    public class TransactionVolumeService : Service, ITransactionVolumeService
    {
        #region Private Variables

        /// <summary>
        /// Table id used by every table open and cursor in this class; it equals the id of the
        /// first field (Alias), and Ident exposes it.
        /// </summary>
        protected int ident = 42000;

        /// <summary>
        /// Used only by GetEligibleAccounts to turn account cursor rows into IApplicantAccount
        /// objects.
        /// </summary>
        private IApplicantAccountService applicantAccountService;

        private IBalanceService balanceService;

        #endregion Private Variables

        #region Public Constructors

        /// <summary>
        /// No argument is checked for null; a null applicantAccountService only fails once
        /// GetEligibleAccounts reaches its first account.
        /// </summary>
        public TransactionVolumeService(IApplicantAccountService applicantAccountService, IBalanceService balanceService)
        {
            this.applicantAccountService = applicantAccountService;
            this.balanceService = balanceService;
        }

        #endregion Public Constructors
        #region Public Properties

        public int Ident => ident;
        #endregion Public Properties

        /// <summary>
        /// Each IdxUms class is a search key for the index with the same number. The base gets the
        /// index number and the field ids in key order, and StoreValues takes the values in that
        /// same order. By FromCursor, 42000 is Alias, 42001 BuDat, 42004 lfdnr and 42003 Zeit;
        /// IdxUms0 and IdxUms1 hold the same four fields for indexes 0 and 1.
        /// </summary>
        public class IdxUms0 : Index
        {
            public IdxUms0(string alias, DateTime budat, long lfdnr, int zeit) :
                base(
                        0, new int[] { 42000, 42001, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, budat, lfdnr, zeit });
            }
        }

        /// <summary>
        /// Index 1 is the key used by GetByPK, Delete and Update, and by the booking-date filters.
        /// </summary>
        public class IdxUms1 : Index
        {
            public IdxUms1(string alias, DateTime budat, long lfdnr, int zeit) :
                base(
                        1, new int[] { 42000, 42001, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, budat, lfdnr, zeit });
            }
        }

        /// <summary>
        /// Index 2 orders by ValDat right after Alias, so the value-date filter can stop at the
        /// first row past its end date.
        /// </summary>
        public class IdxUms2 : Index
        {
            public IdxUms2(string alias, DateTime valdat, DateTime budat, long lfdnr, int zeit) :
                base(
                        2, new int[] { 42000, 42002, 42001, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, valdat, budat, lfdnr, zeit });
            }
        }

        /// <summary>
        /// Indexes 3 and 5 sort within a booking date by the amount stored as text, ascending
        /// (42045) and descending (42044); 4 and 6 are the same with ValDat ahead of the amount.
        /// </summary>
        public class IdxUms3 : Index
        {
            public IdxUms3(string alias, DateTime budat, string betragasc, long lfdnr, int zeit) :
                base(
                        3, new int[] { 42000, 42001, 42045, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, budat, betragasc, lfdnr, zeit });
            }
        }

        public class IdxUms4 : Index
        {
            public IdxUms4(string alias, DateTime valdat, string betragasc, DateTime budat, long lfdnr, int zeit) :
                base(
                        4, new int[] { 42000, 42002, 42045, 42001, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, valdat, betragasc, budat, lfdnr, zeit });
            }
        }

        public class IdxUms5 : Index
        {
            public IdxUms5(string alias, DateTime budat, string betragdesc, long lfdnr, int zeit) :
                base(
                        5, new int[] { 42000, 42001, 42044, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, budat, betragdesc, lfdnr, zeit });
            }
        }

        public class IdxUms6 : Index
        {
            public IdxUms6(string alias, DateTime valdat, string betragdesc, DateTime budat, long lfdnr, int zeit) :
                base(
                        6, new int[] { 42000, 42002, 42044, 42001, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, valdat, betragdesc, budat, lfdnr, zeit });
            }
        }

        /// <summary>
        /// Index 7 puts SH (42006) and then Betrag (42005) after BuDat; FilterSpecial walks this
        /// index. Index 8 is its ValDat variant.
        /// </summary>
        public class IdxUms7 : Index
        {
            public IdxUms7(string alias, DateTime budat, string sh, decimal betrag, long lfdnr, int zeit) :
                base(
                        7, new int[] { 42000, 42001, 42006, 42005, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, budat, sh, betrag, lfdnr, zeit });
            }
        }

        public class IdxUms8 : Index
        {
            public IdxUms8(string alias, DateTime valdat, string sh, decimal betrag, DateTime budat, long lfdnr, int zeit) :
                base(
                        8, new int[] { 42000, 42002, 42006, 42005, 42001, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, valdat, sh, betrag, budat, lfdnr, zeit });
            }
        }

        /// <summary>
        /// Indexes 9 and 10 match 7 and 8 but use HS (42043) in place of SH.
        /// </summary>
        public class IdxUms9 : Index
        {
            public IdxUms9(string alias, DateTime budat, string hs, decimal betrag, long lfdnr, int zeit) :
                base(
                        9, new int[] { 42000, 42001, 42043, 42005, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, budat, hs, betrag, lfdnr, zeit });
            }
        }

        public class IdxUms10 : Index
        {
            public IdxUms10(string alias, DateTime valdat, string hs, decimal betrag, DateTime budat, long lfdnr, int zeit) :
                base(
                        10, new int[] { 42000, 42002, 42043, 42005, 42001, 42004, 42003 })
            {
                StoreValues(new Object[] { alias, valdat, hs, betrag, budat, lfdnr, zeit });
            }
        }

        /// <summary>
        /// Opens a cursor over the whole table and maps each row lazily, so rows are read only as
        /// the caller enumerates.
        /// </summary>
        public IEnumerable<ITransactionVolume> GetAll(CancellationToken cancelToken = default(CancellationToken))
        {
            return DatabaseConnector.OpenCursor(Ident, cancelToken).Select(FromCursor);
        }

        /// <summary>
        /// Equality match on the four index-1 key fields; SingleOrDefault gives null when no row
        /// matches and throws if more than one does.
        /// </summary>
        public ITransactionVolume GetByPK(string alias, DateTime budat, long lfdnr, int zeit)
        {
            return DatabaseConnector.OpenCursor(Ident, 1, 1, 0,
                    false, new IdxUms1(alias, budat, lfdnr, zeit),
                    QueryOperator.Equal).Select(FromCursor).SingleOrDefault();
        }

        /// <summary>
        /// The loop body returns on the first row with the same index-1 key as data, so at most one
        /// row is deleted; false comes back when nothing matches.
        /// </summary>
        public bool Delete(ITransactionVolume data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(Ident, 1, 1, 0,
                    false, new IdxUms1(data.Alias, data.BuDat,
                    data.lfdnr, data.Zeit), QueryOperator.Equal))
            {
                return c.Delete();
            }

            return false;
        }

        /// <summary>
        /// When a row with data's index-1 key exists, every field is overwritten from data and the
        /// result of c.Update is returned.
        /// </summary>
        public bool Update(ITransactionVolume data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(Ident, 1, 1, 0,
                    false, new IdxUms1(data.Alias, data.BuDat,
                    data.lfdnr, data.Zeit), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }

            // With no matching row, an index-1 cursor is opened on a fresh connection and the
            // record is emptied, filled from data and passed to the same Update call. False is
            // returned when Get or OpenTable yields null.
            using (DatabaseConnector db = DatabaseConnector.Get())
                using (ITable table = db?.OpenTable(Ident))
                {
                    if (table == null)
                        return false;
                    ICursor c = table.OpenCursor(1);

                    c.Top(0);
                    c.Clear();

                    ToCursor(c, data);

                    return c.Update();
                }
        }

        /// <summary>
        /// Returns an empty model for callers to fill; nothing is written until Update.
        /// </summary>
        public ITransactionVolume Create()
        {
            return new ProfiCash.Models.TransactionVolume.TransactionVolume();
        }

        /// <summary>
        /// Copies each field id into its model property. ToCursor writes the same ids back, so a
        /// new column must be added to both with the same id and type.
        /// </summary>
        public ITransactionVolume FromCursor(ICursor c)
        {
            return new ProfiCash.Models.TransactionVolume.TransactionVolume
            {
                Alias = c.GetString(42000),
                BuDat = c.GetDateTime(42001),
                ValDat = c.GetDateTime(42002),
                Zeit = c.GetInt(42003),
                lfdnr = c.GetLong(42004),
                Betrag = c.GetDecimal(42005),
                SH = c.GetString(42006),
                WKZ = c.GetString(42007),
                BuSchl = c.GetString(42008),
                Ref = c.GetString(42009),
                BuText = c.GetString(42010),
                PriNota = c.GetString(42011),
                GVCode = c.GetString(42012),
                ABLZ = c.GetString(42013),
                AKTO = c.GetString(42014),
                TSchlErg = c.GetString(42015),
                GrBuNr = c.GetString(42016),
                AnzPos = c.GetString(42017),
                BtxTAN = c.GetString(42018),
                BnkRef = c.GetString(42019),
                Name = c.GetString(42020),
                Zusatz = c.GetString(42021),
                Zweck1 = c.GetString(42022),
                Zweck2 = c.GetString(42023),
                Info = c.GetString(42024),
                Zweck3 = c.GetString(42025),
                Zweck4 = c.GetString(42026),
                Zweck5 = c.GetString(42027),
                Zweck6 = c.GetString(42028),
                Zweck7 = c.GetString(42029),
                Zweck8 = c.GetString(42030),
                Zweck9 = c.GetString(42031),
                Zweck10 = c.GetString(42032),
                Zweck11 = c.GetString(42033),
                Zweck12 = c.GetString(42034),
                Zweck13 = c.GetString(42035),
                Zweck14 = c.GetString(42036),
                Kategorie = c.GetString(42037),
                UKategorie = c.GetString(42038),
                Feld_28 = c.GetString(42039),
                WeitereRef = c.GetString(42040),
                Art = c.GetString(42041),
                // Betrag with positive or negative sign
                BetragVZ = c.GetDecimal(42042),
                // H/S according to the sign of Betrag
                HS = c.GetString(42043),
                // Betrag as descending text string
                BetragDesc = c.GetString(42044),
                // Betrag as ascending text string
                BetragAsc = c.GetString(42045),
                CAMT = c.GetInt(42046),
                U_Name = c.GetString(42047),
                Name_2 = c.GetString(42048),
                U_Name_2 = c.GetString(42049),
                IBAN_2 = c.GetString(42050),
                GID_Cred = c.GetString(42051),
                Ref_E2E = c.GetString(42052),
                Ref_Mandat = c.GetString(42053),
                PurpCode = c.GetString(42054),
                /*!< Belegnummer von Scheckeinreichungen*/
                ScheckNr = c.GetString(42055),
                RetCode = c.GetString(42056),
                RetInfo = c.GetString(42057),
                Ref_C54 = c.GetString(42058),
                PayInf_ID = c.GetString(42059),
                BIC_Cred = c.GetString(42060),
                BIC_Debt = c.GetString(42061),
                BankTxCode = c.GetString(42062),
                CrDeSwap = c.GetBool(42063)
            };
        }

        /// <summary>
        /// Inverse of FromCursor: sets every field exactly as the model holds it, including
        /// BetragVZ, HS, BetragDesc and BetragAsc; nothing here recomputes them from Betrag.
        /// </summary>
        private void ToCursor(ICursor c, ITransactionVolume from)
        {
            c.SetString(42000, from.Alias);
            c.SetDateTime(42001, from.BuDat);
            c.SetDateTime(42002, from.ValDat);
            c.SetInt(42003, from.Zeit);
            c.SetLong(42004, from.lfdnr);
            c.SetDecimal(42005, from.Betrag);
            c.SetString(42006, from.SH);
            c.SetString(42007, from.WKZ);
            c.SetString(42008, from.BuSchl);
            c.SetString(42009, from.Ref);
            c.SetString(42010, from.BuText);
            c.SetString(42011, from.PriNota);
            c.SetString(42012, from.GVCode);
            c.SetString(42013, from.ABLZ);
            c.SetString(42014, from.AKTO);
            c.SetString(42015, from.TSchlErg);
            c.SetString(42016, from.GrBuNr);
            c.SetString(42017, from.AnzPos);
            c.SetString(42018, from.BtxTAN);
            c.SetString(42019, from.BnkRef);
            c.SetString(42020, from.Name);
            c.SetString(42021, from.Zusatz);
            c.SetString(42022, from.Zweck1);
            c.SetString(42023, from.Zweck2);
            c.SetString(42024, from.Info);
            c.SetString(42025, from.Zweck3);
            c.SetString(42026, from.Zweck4);
            c.SetString(42027, from.Zweck5);
            c.SetString(42028, from.Zweck6);
            c.SetString(42029, from.Zweck7);
            c.SetString(42030, from.Zweck8);
            c.SetString(42031, from.Zweck9);
            c.SetString(42032, from.Zweck10);
            c.SetString(42033, from.Zweck11);
            c.SetString(42034, from.Zweck12);
            c.SetString(42035, from.Zweck13);
            c.SetString(42036, from.Zweck14);
            c.SetString(42037, from.Kategorie);
            c.SetString(42038, from.UKategorie);
            c.SetString(42039, from.Feld_28);
            c.SetString(42040, from.WeitereRef);
            c.SetString(42041, from.Art);
            c.SetDecimal(42042, from.BetragVZ);
            c.SetString(42043, from.HS);
            c.SetString(42044, from.BetragDesc);
            c.SetString(42045, from.BetragAsc);
            c.SetInt(42046, from.CAMT);
            c.SetString(42047, from.U_Name);
            c.SetString(42048, from.Name_2);
            c.SetString(42049, from.U_Name_2);
            c.SetString(42050, from.IBAN_2);
            c.SetString(42051, from.GID_Cred);
            c.SetString(42052, from.Ref_E2E);
            c.SetString(42053, from.Ref_Mandat);
            c.SetString(42054, from.PurpCode);
            c.SetString(42055, from.ScheckNr);
            c.SetString(42056, from.RetCode);
            c.SetString(42057, from.RetInfo);
            c.SetString(42058, from.Ref_C54);
            c.SetString(42059, from.PayInf_ID);
            c.SetString(42060, from.BIC_Cred);
            c.SetString(42061, from.BIC_Debt);
            c.SetString(42062, from.BankTxCode);
            c.SetBool(42063, from.CrDeSwap);
        }

        /// <summary>
        /// Single-alias form: wraps alias in a one-item list and returns the list form's rows.
        /// </summary>
        public IEnumerable<T> FilterBu<T>(string alias, DateTime? fromBudat, DateTime? toBudat, bool filteredIdentifier, Func<ITransactionVolume, T> convertMethod, CancellationToken cancelToken = default(CancellationToken))
        {
            var aliases = new List<string>() { alias };
            return FilterBu(aliases, fromBudat, toBudat, filteredIdentifier, convertMethod, cancelToken);
        }

        /// <summary>
        /// Booking-date range over index 1. Both bounds are compared by calendar day and are
        /// inclusive, and a null bound leaves that side open.
        /// </summary>
        public IEnumerable<T> FilterBu<T>(IEnumerable<string> aliases, DateTime? fromBudat, DateTime? toBudat, bool filteredIdentifier, Func<ITransactionVolume, T> convertMethod, CancellationToken cancelToken = default(CancellationToken))
        {
            return Filter(aliases, fromBudat, null, toBudat, null, filteredIdentifier, convertMethod, cancelToken);
        }

        /// <summary>
        /// Single-alias form of the value-date filter below.
        /// </summary>
        public IEnumerable<T> FilterVa<T>(string alias, DateTime? fromVadat, DateTime? toVadat, bool filteredIdentifier, Func<ITransactionVolume, T> convertMethod, CancellationToken cancelToken = default(CancellationToken))
        {
            var aliases = new List<string>() { alias };
            return FilterVa(aliases, fromVadat, toVadat, filteredIdentifier, convertMethod, cancelToken);
        }

        /// <summary>
        /// Value-date range over index 2; no booking-date limit is applied.
        /// </summary>
        public IEnumerable<T> FilterVa<T>(IEnumerable<string> aliases, DateTime? fromVadat, DateTime? toVadat, bool filteredIdentifier, Func<ITransactionVolume, T> convertMethod, CancellationToken cancelToken = default(CancellationToken))
        {
            return Filter(aliases, null, fromVadat, null, toVadat, filteredIdentifier, convertMethod, cancelToken);
        }

        /// <summary>
        /// Returns rows of alias from fromDate onward whose SH is not '-', as produced by
        /// FilterSpecial.
        /// </summary>
        public IEnumerable<ITransactionVolume> getTurnovers(string alias, DateTime fromDate, bool postiveAmount = true)
        {
            return FilterSpecial(alias, fromDate);
        }

        /// <summary>
        /// Does one seek and forward walk per alias on index idx. It yields each row from the first
        /// one in range until the alias changes or a row passes an end bound. As an iterator, it
        /// opens the connection on the first MoveNext, and the using blocks dispose it when
        /// enumeration finishes or the caller stops early.
        /// </summary>
        private IEnumerable<ITransactionVolume> FilterIdx(int idx, IEnumerable<string> aliases, DateTime? fromBudat, DateTime? fromVadat, DateTime? toBudat, DateTime? toVadat, bool filteredIdentifier, CancellationToken cancelToken)
        {
            // Results come grouped by alias in ascending order whatever the input order; a
            // repeated alias is searched and yielded twice.
            aliases = aliases.OrderBy(x => x);

            using (DatabaseConnector db = DatabaseConnector.Get())
                using (ITable table = db?.OpenTable(Ident))
                {
                    // Without a connection or table, the sequence is empty rather than an error.
                    if (table == null)
                        yield break;
                    ICursor c = table.OpenCursor(idx);
                    c.Top(0);

                    foreach (string alias in aliases)
                    {
                        // Only the alias and start date are set on the emptied record, so no key
                        // field of the previous alias's last row narrows the search.
                        c.Clear();
                        c.SetString(42000, alias);
                        if (fromBudat != null)
                            c.SetDateTime(42001, (DateTime)fromBudat);
                        if (fromVadat != null)
                            c.SetDateTime(42002, (DateTime)fromVadat);

                        // The seek starts from the values just set on the record, so it can land
                        // on a row of a later alias when this one has nothing at or after the
                        // start date.
                        if (c.IdxGreaterOrEqual(null))
                        {
                            DateTime valdat = c.GetDateTime(42002);
                            DateTime budat = c.GetDateTime(42001);
                            // The landing row is checked against all bounds by calendar day. A
                            // different alias, or a first row already past an end bound, means
                            // this alias yields nothing.
                            bool inRange = alias.Equals(c.GetString(42000))
                                && (fromBudat == null || budat.Date >= ((DateTime)fromBudat).Date)
                                && (fromVadat == null || valdat.Date >= ((DateTime)fromVadat).Date)
                                && (toBudat == null || budat.Date <= ((DateTime)toBudat).Date)
                                && (toVadat == null || valdat.Date <= ((DateTime)toVadat).Date);

                            if (inRange)
                            {
                                // Inside the walk only the alias and the end bounds are rechecked.
                                // Start bounds still hold because the index orders rows by the
                                // filtered date right after Alias.
                                do
                                {
                                    if (!alias.Equals(c.GetString(42000)))
                                        break;
                                    if (toBudat != null)
                                    {
                                        if (c.GetDateTime(42001)
                                                                        > ((DateTime)toBudat).Date)
                                            break;
                                    }
                                    if (toVadat != null)
                                    {
                                        if (c.GetDateTime(42002)
                                                                        > ((DateTime)toVadat).Date)
                                            break;
                                    }
                                    // With filteredIdentifier, the Zweck lines lose a leading tag
                                    // such as SVWZ+ before the row is handed out.
                                    yield return filteredIdentifier ? RemoveIdentifiers(FromCursor(c)) : FromCursor(c);
                                    // Cancellation is checked after each yielded row and again
                                    // after each alias; ThrowIfCancellationRequested throws
                                    // OperationCanceledException.
                                    cancelToken.ThrowIfCancellationRequested();
                                }
                                while (c.Next());
                            }
                        }
                        cancelToken.ThrowIfCancellationRequested();
                    }
                }
        }

        /// <summary>
        /// Walks index 7 from alias and fromBudat and yields every row whose SH is not '-', writing
        /// a trace line per visited row to the console. Each '-' row causes a jump to the next day
        /// instead of a step through that day's remaining rows. Without an end date, the walk runs
        /// to the last row of this alias.
        /// </summary>
        private IEnumerable<ITransactionVolume> FilterSpecial(string alias, DateTime fromBudat)
        {
            using (DatabaseConnector db = DatabaseConnector.Get())
                using (ITable table = db?.OpenTable(Ident))
                {
                    if (table == null)
                        yield break;
                    ICursor cursor = table.OpenCursor(7);
                    cursor.Top(0);
                    cursor.Clear();
                    cursor.SetString(42000, alias);
                    cursor.SetDateTime(42001, fromBudat);
                    cursor.SetString(42006, "+");
                    // When no row is at or after the starting key, the sequence ends with nothing
                    // yielded.
                    if (!cursor.IdxGreaterOrEqual(null))
                    {
                        Console.WriteLine(string.Format("ums: {0};{1};+; no such record found or end of database", alias, fromBudat));
                        yield break;
                    }
                    while (true)
                    {
                        Console.Write(string.Format("ums: {0};{1};{2};{3};{4};{5};{6} ", cursor.GetString(42000), cursor.GetString(42001), cursor.GetString(42006), cursor.GetString(42005), cursor.GetLong(42004), cursor.GetString(42050), cursor.GetString(42042)));
                        // A row of another alias ends the sequence.
                        if (!alias.Equals(cursor.GetString(42000)))
                        {
                            Console.WriteLine(" break: end of database region for this alias");
                            yield break;
                        }
                        else if ("-".Equals(cursor.GetString(42006)))
                        {
                            Console.WriteLine(" sign '-': continue to next record");
                            // '+' sorts before '-', so this date's positive rows are done: the
                            // search goes on in the '+' part of the next date.
                            cursor.SetDateTime(42001, cursor.GetDateTime(42001).AddDays(1));
                            cursor.SetString(42006, "+");
                            // Amount 0.00 and lfdnr 0 complete the new search key. Example: a '-'
                            // row on day D gives the key alias, D+1, '+', 0.00, 0.
                            cursor.SetString(42005, "0.00");
                            cursor.SetLong(42004, 0L);
                            // No row from that key onward ends the walk.
                            if (!cursor.IdxGreaterOrEqual(null))
                                break;
                        }
                        else
                        {
                            Console.WriteLine(" valid record!");
                            // Any row whose SH is not '-' is yielded, then the cursor steps to the
                            // next row in index order.
                            yield return FromCursor(cursor);
                            if (!cursor.Next())
                                break;
                        }
                    }
                    Console.WriteLine("ums: end of database");
                }
        }

        /// <summary>
        /// Shared by FilterBu and FilterVa: picks the index and date bounds, then maps each row
        /// with convertMethod.
        /// </summary>
        private IEnumerable<T> Filter<T>(IEnumerable<string> aliases, DateTime? fromBudat, DateTime? fromVadat, DateTime? toBudat, DateTime? toVadat, bool filteredIdentifier, Func<ITransactionVolume, T> convertMethod, CancellationToken cancelToken)
        {
            IEnumerable<ITransactionVolume> result;

            // A value-date bound (start or end) picks index 2 and ignores booking-date bounds;
            // otherwise index 1 is used.
            if (fromVadat != null || toVadat != null)
            {
                result = FilterIdx(2, aliases, null, fromVadat, null,
                    toVadat, filteredIdentifier, cancelToken);
            }
            else
            {
                result = FilterIdx(1, aliases, fromBudat, null, toBudat,
                    null, filteredIdentifier, cancelToken);
            }

            if (result == null)
                return new T[] { };

            // Select is lazy, so no database work happens until the caller enumerates, and
            // convertMethod runs once per yielded row.
            return result.Select(convertMethod);
        }

        /// <summary>
        /// Yields accounts from table 12000 in the order of its index 2. An account must match
        /// category (any category when that is null or empty), must not have KtoArt "30", and must
        /// have a row in table 40000 for its Alias whose field 40010 is not 9.
        /// </summary>
        public IEnumerable<IApplicantAccount> GetEligibleAccounts(string category)
        {
            using (DatabaseConnector db = DatabaseConnector.Get())
                using (ITable accountTable = db?.OpenTable(12000))
                    using (ITable balanceTable = db?.OpenTable(40000))
                    {
                        if (accountTable == null || balanceTable == null)
                            yield break;
                        ICursor accountCursor = accountTable.OpenCursor(2);
                        ICursor balanceCursor = balanceTable.OpenCursor(3);

                        // If either cursor cannot move to its top row, no account is yielded.
                        if (!balanceCursor.Top(0) || !accountCursor.Top(0))
                            yield break;
                        do
                        {
                            IApplicantAccount account = applicantAccountService.FromCursor(accountCursor);

                            if (!string.IsNullOrEmpty(category))
                            {
                                // continue in a do-while jumps to the while condition, so a
                                // skipped account still advances accountCursor.
                                if (account.Kategorie != category)
                                    continue;
                            }

                            if (account.KtoArt == "30")
                                continue;

                            balanceCursor.Clear();
                            // Empty string and DateTime.MinValue fill the rest of the IdxSsl1 key,
                            // so the seek starts at this alias's first balance row; when no row is
                            // found, the account is skipped.
                            if (!balanceCursor.IdxGreaterOrEqual(new BalanceService.IdxSsl1(account.Alias, string.Empty, DateTime.MinValue)))
                                continue;

                            do
                            {
                                // Reaching a row of another alias means this account has no
                                // qualifying balance row.
                                if (balanceCursor.GetString(40000) != account.Alias)
                                    break;

                                // Here continue moves balanceCursor to its next row, not to the
                                // next account.
                                if (balanceCursor.GetInt(40010) == 9)
                                    continue;

                                yield return account;
                                // The break after the yield keeps each account to one result, even
                                // when several of its balance rows qualify.
                                break;
                            }
                            while (balanceCursor.Next());
                        }
                        while (accountCursor.Next());
                    }
        }

        /// <summary>
        /// Strips a leading tag from Zweck1 to Zweck14 on the given object itself and returns that
        /// same instance; other text fields such as Info are left as they are.
        /// </summary>
        private ITransactionVolume RemoveIdentifiers(ITransactionVolume tv)
        {
            tv.Zweck1 = RemoveIdentifier(tv.Zweck1);
            tv.Zweck2 = RemoveIdentifier(tv.Zweck2);
            tv.Zweck3 = RemoveIdentifier(tv.Zweck3);
            tv.Zweck4 = RemoveIdentifier(tv.Zweck4);
            tv.Zweck5 = RemoveIdentifier(tv.Zweck5);
            tv.Zweck6 = RemoveIdentifier(tv.Zweck6);
            tv.Zweck7 = RemoveIdentifier(tv.Zweck7);
            tv.Zweck8 = RemoveIdentifier(tv.Zweck8);
            tv.Zweck9 = RemoveIdentifier(tv.Zweck9);
            tv.Zweck10 = RemoveIdentifier(tv.Zweck10);
            tv.Zweck11 = RemoveIdentifier(tv.Zweck11);
            tv.Zweck12 = RemoveIdentifier(tv.Zweck12);
            tv.Zweck13 = RemoveIdentifier(tv.Zweck13);
            tv.Zweck14 = RemoveIdentifier(tv.Zweck14);

            return tv;
        }

        /// <summary>
        /// Removes the first five characters when text starts with one of the listed tags, each
        /// four letters plus '+'; only one leading tag is removed. Example: "SVWZ+Rent" becomes
        /// "Rent" and "EREF+" alone becomes an empty string. Null, short text or text without a tag
        /// comes back unchanged.
        /// </summary>
        private string RemoveIdentifier(string text)
        {
            if (text != null && text.Length > 4)
            {
                if (text.StartsWith("EREF+") ||
                    text.StartsWith("KREF+") ||
                    text.StartsWith("MREF+") ||
                    text.StartsWith("CRED+") ||
                    text.StartsWith("DEBT+") ||
                    text.StartsWith("COAM+") ||
                    text.StartsWith("OAMT+") ||
                    text.StartsWith("SVWZ+") ||
                    text.StartsWith("ABWA+") ||
                    text.StartsWith("ABWE+") ||
                    text.StartsWith("PURP+"))
                    return text.Remove(0, 5);
            }

            return text;
        }
    }
}
