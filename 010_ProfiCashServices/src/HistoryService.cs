/*
 * Reads and writes rows of one history table through DatabaseConnector cursors, converting each
 * row to and from an IHistory object with FromCursor and ToCursor. The nested index classes build
 * seek keys: each passes an index number and its field list to Index and then stores the key
 * values. Every key ends with LfdNr, so rows that share the leading fields are ordered by LfdNr.
 * The public methods cover lookups by LfdNr, a due-date range scan filtered by account alias,
 * stepping between due dates, and finding the newest entry for an alias or a recipient. Most
 * methods open a connection and the table in nested using blocks and give back null, false or
 * nothing when the table cannot be opened. GetAll and GetByFaellig are lazy, so no database work
 * happens until the caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IHistoryService))]
    public class HistoryService : Service, IHistoryService
    {
        #region Fields

        /// <summary>
        /// Table number passed to every OpenTable and OpenCursor call in this class, so all methods
        /// work on the same table; Ident exposes the same value read-only.
        /// </summary>
        protected int ident = 21000;
        #endregion

        #region Indexes

        /// <summary>
        /// Seek key for index 0, built on LfdNr alone.
        /// </summary>
        public class IdxHis0 : Index
        {
            #region Constructors

            public IdxHis0(long lfdnr)
                : base(
                    0,
                    Models.History.Fld.LfdNr)
            {
                // StoreValues takes the key values in the same order as the field list given to
                // the base constructor; a mismatch would put values into the wrong key fields.
                StoreValues(lfdnr);
            }
            #endregion

        }


        /// <summary>
        /// Seek key for index 1 on LfdNr, used here as the primary-key lookup by GetByPK, Delete,
        /// Update, GetRecordNo and PrintHistoryItem.
        /// </summary>
        public class IdxHis1 : Index
        {
            #region Constructors

            public IdxHis1(long lfdnr)
                : base(
                    1,
                    Models.History.Fld.LfdNr)
            {
                StoreValues(lfdnr);
            }
            #endregion

        }


        /// <summary>
        /// Seek key for index 2: recipient name, then LfdNr, so one recipient's rows are ordered by
        /// LfdNr; GetLastHistoryItem seeks with Int64.MaxValue to start from that recipient's
        /// highest LfdNr.
        /// </summary>
        public class IdxHis2 : Index
        {
            #region Constructors

            public IdxHis2(string ename, long lfdnr)
                : base(
                    2,
                    Models.History.Fld.EName,
                    Models.History.Fld.LfdNr)
            {
                StoreValues(ename, lfdnr);
            }
            #endregion

        }


        /// <summary>
        /// Seek key for index 3: amount, then LfdNr.
        /// </summary>
        public class IdxHis3 : Index
        {
            #region Constructors

            public IdxHis3(decimal betrag, long lfdnr)
                : base(
                    3,
                    Models.History.Fld.Betrag,
                    Models.History.Fld.LfdNr)
            {
                StoreValues(betrag, lfdnr);
            }
            #endregion

        }


        /// <summary>
        /// Seek key for index 4: due date, then LfdNr. Callers pass 0 as LfdNr, so the key sorts at
        /// or before the first row of that date as long as no LfdNr is negative.
        /// </summary>
        public class IdxHis4 : Index
        {
            #region Constructors

            public IdxHis4(DateTime faellig, long lfdnr)
                : base(
                    4,
                    Models.History.Fld.Faellig,
                    Models.History.Fld.LfdNr)
            {
                StoreValues(faellig, lfdnr);
            }
            #endregion

        }


        /// <summary>
        /// Seek key for index 5: LfdNrIZV, then LfdNr.
        /// </summary>
        public class IdxHis5 : Index
        {
            #region Constructors

            public IdxHis5(long lfdnrizv, long lfdnr)
                : base(
                    5,
                    Models.History.Fld.LfdNrIZV,
                    Models.History.Fld.LfdNr)
            {
                StoreValues(lfdnrizv, lfdnr);
            }
            #endregion

        }


        /// <summary>
        /// Seek key for index 6: bank code and account number of the recipient, then LfdNr.
        /// </summary>
        public class IdxHis6 : Index
        {
            #region Constructors

            public IdxHis6(int eblz, long ektonr, long lfdnr)
                : base(
                    6,
                    Models.History.Fld.EBLZ,
                    Models.History.Fld.EKtoNr,
                    Models.History.Fld.LfdNr)
            {
                StoreValues(eblz, ektonr, lfdnr);
            }
            #endregion

        }


        public class IdxHis7 : Index
        {
            #region Constructors

            public IdxHis7(int gruppe, long lfdnr)
                : base(
                    7,
                    Models.History.Fld.Gruppe,
                    Models.History.Fld.LfdNr)
            {
                StoreValues(gruppe, lfdnr);
            }
            #endregion

        }


        /// <summary>
        /// Index zur Sortierung nach Kontoalias
        /// </summary>
        public class IdxHis8 : Index
        {
            #region Constructors

            /// <summary>
            /// Values are stored alias first, then LfdNr, matching the field order;
            /// GetByLfdNrAndAlias uses this key for an exact match on both.
            /// </summary>
            public IdxHis8(String aalias, long lfdnr)
                : base(
                    8,
                    Models.History.Fld.AAlias,
                    Models.History.Fld.LfdNr)
            {
                StoreValues(aalias, lfdnr);
            }
            #endregion

        }


        /// <summary>
        /// Seek key for index 9: recipient IBAN, bank code and account number, then LfdNr.
        /// </summary>
        public class IdxHis9 : Index
        {
            #region Constructors

            public IdxHis9(string eiban, int eblz, long ektonr, long lfdnr)
                : base(
                    9,
                    Models.History.Fld.EIBAN,
                    Models.History.Fld.EBLZ,
                    Models.History.Fld.EKtoNr,
                    Models.History.Fld.LfdNr)
            {
                StoreValues(eiban, eblz, ektonr, lfdnr);
            }
            #endregion

        }

        public class IdxHis10 : Index
        {


            #region Constructors

            /// <summary>
            /// Seek key for index 10: mandate reference, recipient name, then LfdNr.
            /// </summary>
            public IdxHis10(String ref_mandat, String ename, long lfdnr)
                : base(
                    10,
                    Models.History.Fld.Ref_Mandat,
                    Models.History.Fld.EName,
                    Models.History.Fld.LfdNr)
            {
                StoreValues(ref_mandat, ename, lfdnr);
            }
            #endregion

        }
        #endregion
        #region Properties

        public Int32 Ident => ident;
        #endregion


        #region Methods

        /// <summary>
        /// Maps each row of the table through FromCursor lazily; the token is handed to OpenCursor,
        /// which decides when cancellation is checked.
        /// </summary>
        public IEnumerable<IHistory> GetAll(CancellationToken cancelToken = default(CancellationToken))
        {
            return DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);
        }


        /// <summary>
        /// Looks up one row by LfdNr through index 1 with an equality query; SingleOrDefault gives
        /// null when no row matches.
        /// </summary>
        public IHistory GetByPK(long lfdnr)
        {
            return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxHis1(lfdnr), QueryOperator.Equal)
                .Select(FromCursor).SingleOrDefault();
        }


        /// <summary>
        /// Deletes only the first row found for data.LfdNr and returns that cursor's Delete result;
        /// when no row matches, the loop body never runs and the result is false.
        /// </summary>
        public Boolean Delete(IHistory data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxHis1(data.LfdNr),
                QueryOperator.Equal))
            {
                return c.Delete();
            }
            return false;
        }


        /// <summary>
        /// Writes data over the row with the same LfdNr if one exists; otherwise it falls through
        /// to the second block below.
        /// </summary>
        public Boolean Update(IHistory data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxHis1(data.LfdNr),
                QueryOperator.Equal))
            {
                // ToCursor also writes LfdNr, which for an existing row is the same value that was
                // searched for.
                ToCursor(c, data);

                return c.Update();
            }
            // No row has this LfdNr. If the connection or table cannot be obtained, db?.OpenTable
            // yields null and the method returns false.
            using (var db = DatabaseConnector.Get())
            {
                using (ITable t = db?.OpenTable(ident))
                {
                    if (t == null)
                    {
                        return false;
                    }

                    // The cursor is moved to the top and cleared before the fields are filled, so
                    // columns not set by ToCursor do not carry values from another row; the result
                    // is whatever Update reports for this buffer.
                    ICursor c = t.OpenCursor(1);
                    c.Top(0);
                    c.Clear();
                    ToCursor(c, data);
                    return c.Update();
                }
            }
        }

        /// <summary>
        /// Only builds an empty History object; nothing is written until Update is called with it.
        /// </summary>
        public IHistory Create()
        {
            return new History();
        }


        /// <summary>
        /// Copies every column of the current cursor row into a new History. It is public and is
        /// used as the Select selector in the queries above. Each column added to the table has to
        /// be added here and in ToCursor, or it will not survive a read-then-update round trip.
        /// </summary>
        public IHistory FromCursor(ICursor c)
        {
            return new History
            {
                LfdNr = c.GetLong(History.Fld.LfdNr),
                AAlias = c.GetString(History.Fld.AAlias),
                ABLZ = c.GetInt(History.Fld.ABLZ),
                AKtoNr = c.GetLong(History.Fld.AKtoNr),
                EName = c.GetString(History.Fld.EName),
                EBLZ = c.GetInt(History.Fld.EBLZ),
                EKtoNr = c.GetLong(History.Fld.EKtoNr),
                Zweck1 = c.GetString(History.Fld.Zweck1),
                Zweck2 = c.GetString(History.Fld.Zweck2),
                Betrag = c.GetDecimal(History.Fld.Betrag),
                faellig = c.GetDateTime(History.Fld.Faellig),
                Turnus = c.GetString(History.Fld.Turnus),
                Gruppe = c.GetInt(History.Fld.Gruppe),
                TxtSchl = c.GetString(History.Fld.TxtSchl),
                Jahr = c.GetString(History.Fld.Jahr),
                Brutto = c.GetDecimal(History.Fld.Brutto),
                Skontopro = c.GetDecimal(History.Fld.Skontopro),
                Skontoabs = c.GetDecimal(History.Fld.Skontoabs),
                Zweck3 = c.GetString(History.Fld.Zweck3),
                Zweck4 = c.GetString(History.Fld.Zweck4),
                Zweck5 = c.GetString(History.Fld.Zweck5),
                Zweck6 = c.GetString(History.Fld.Zweck6),
                Zweck7 = c.GetString(History.Fld.Zweck7),
                Zweck8 = c.GetString(History.Fld.Zweck8),
                Zweck9 = c.GetString(History.Fld.Zweck9),
                Zweck10 = c.GetString(History.Fld.Zweck10),
                Zweck11 = c.GetString(History.Fld.Zweck11),
                Zweck12 = c.GetString(History.Fld.Zweck12),
                Zweck13 = c.GetString(History.Fld.Zweck13),
                Zweck14 = c.GetString(History.Fld.Zweck14),
                Absname = c.GetString(History.Fld.Absname),
                Empname = c.GetString(History.Fld.Empname),
                Jobnr = c.GetInt(History.Fld.Jobnr),
                Summe = c.GetDecimal(History.Fld.Summe),
                BelegNr = c.GetString(History.Fld.BelegNr),
                UmsBuDat = c.GetDateTime(History.Fld.UmsBuDat),
                UmsZeit = c.GetInt(History.Fld.UmsZeit),
                UmsLfdnr = c.GetLong(History.Fld.UmsLfdNr),
                SplLfdnr = c.GetInt(History.Fld.SplLfdNr),
                Kategorie = c.GetString(History.Fld.Kategorie),
                UKategorie = c.GetString(History.Fld.UKategorie),
                Fibu = c.GetString(History.Fld.Fibu),
                Mwstpro = c.GetDecimal(History.Fld.Mwstpro),
                Mwstabs = c.GetDecimal(History.Fld.Mwstabs),
                Netto = c.GetDecimal(History.Fld.Netto),
                EFibu = c.GetString(History.Fld.EFibu),
                AFibu = c.GetString(History.Fld.AFibu),
                StFibu = c.GetString(History.Fld.StFibu),
                SkFibu = c.GetString(History.Fld.SkFibu),
                LfdNrIZV = c.GetLong(History.Fld.LfdNrIZV),
                WKZ = c.GetString(History.Fld.WKZ),
                EIBAN = c.GetString(History.Fld.EIBAN),
                ESwift = c.GetString(History.Fld.ESwift),
                bank_vw = c.GetBool(History.Fld.Bank_vw),
                AIBAN = c.GetString(History.Fld.AIBAN),
                ABIC = c.GetString(History.Fld.ABIC),
                Ref_Auftr = c.GetString(History.Fld.Ref_Auftr),
                Ref_Mandat = c.GetString(History.Fld.Ref_Mandat),
                Dat_Mandat = c.GetDateTime(History.Fld.Dat_Mandat),
                LS_Art = c.GetInt(History.Fld.LS_Art),
                VerwSchl = c.GetString(History.Fld.VerwSchl),
                abweichAG = c.GetString(History.Fld.abweichAG),
                abweichKnd = c.GetString(History.Fld.abweichKnd)
            };
        }

        /// <summary>
        /// Reverse of FromCursor: writes every property of from into the cursor buffer, including
        /// LfdNr. It does not save anything; the caller still has to call Update.
        /// </summary>
        void ToCursor(ICursor c, IHistory from)
        {
            c.SetLong(History.Fld.LfdNr, from.LfdNr);
            c.SetString(History.Fld.AAlias, from.AAlias);
            c.SetInt(History.Fld.ABLZ, from.ABLZ);
            c.SetLong(History.Fld.AKtoNr, from.AKtoNr);
            c.SetString(History.Fld.EName, from.EName);
            c.SetInt(History.Fld.EBLZ, from.EBLZ);
            c.SetLong(History.Fld.EKtoNr, from.EKtoNr);
            c.SetString(History.Fld.Zweck1, from.Zweck1);
            c.SetString(History.Fld.Zweck2, from.Zweck2);
            c.SetDecimal(History.Fld.Betrag, from.Betrag);
            c.SetDateTime(History.Fld.Faellig, from.faellig);
            c.SetString(History.Fld.Turnus, from.Turnus);
            c.SetInt(History.Fld.Gruppe, from.Gruppe);
            c.SetString(History.Fld.TxtSchl, from.TxtSchl);
            c.SetString(History.Fld.Jahr, from.Jahr);
            c.SetDecimal(History.Fld.Brutto, from.Brutto);
            c.SetDecimal(History.Fld.Skontopro, from.Skontopro);
            c.SetDecimal(History.Fld.Skontoabs, from.Skontoabs);
            c.SetString(History.Fld.Zweck3, from.Zweck3);
            c.SetString(History.Fld.Zweck4, from.Zweck4);
            c.SetString(History.Fld.Zweck5, from.Zweck5);
            c.SetString(History.Fld.Zweck6, from.Zweck6);
            c.SetString(History.Fld.Zweck7, from.Zweck7);
            c.SetString(History.Fld.Zweck8, from.Zweck8);
            c.SetString(History.Fld.Zweck9, from.Zweck9);
            c.SetString(History.Fld.Zweck10, from.Zweck10);
            c.SetString(History.Fld.Zweck11, from.Zweck11);
            c.SetString(History.Fld.Zweck12, from.Zweck12);
            c.SetString(History.Fld.Zweck13, from.Zweck13);
            c.SetString(History.Fld.Zweck14, from.Zweck14);
            c.SetString(History.Fld.Absname, from.Absname);
            c.SetString(History.Fld.Empname, from.Empname);
            c.SetInt(History.Fld.Jobnr, from.Jobnr);
            c.SetDecimal(History.Fld.Summe, from.Summe);
            c.SetString(History.Fld.BelegNr, from.BelegNr);
            c.SetDateTime(History.Fld.UmsBuDat, from.UmsBuDat);
            c.SetInt(History.Fld.UmsZeit, from.UmsZeit);
            c.SetLong(History.Fld.UmsLfdNr, from.UmsLfdnr);
            c.SetInt(History.Fld.SplLfdNr, from.SplLfdnr);
            c.SetString(History.Fld.Kategorie, from.Kategorie);
            c.SetString(History.Fld.UKategorie, from.UKategorie);
            c.SetString(History.Fld.Fibu, from.Fibu);
            c.SetDecimal(History.Fld.Mwstpro, from.Mwstpro);
            c.SetDecimal(History.Fld.Mwstabs, from.Mwstabs);
            c.SetDecimal(History.Fld.Netto, from.Netto);
            c.SetString(History.Fld.EFibu, from.EFibu);
            c.SetString(History.Fld.AFibu, from.AFibu);
            c.SetString(History.Fld.StFibu, from.StFibu);
            c.SetString(History.Fld.SkFibu, from.SkFibu);
            c.SetLong(History.Fld.LfdNrIZV, from.LfdNrIZV);
            c.SetString(History.Fld.WKZ, from.WKZ);
            c.SetString(History.Fld.EIBAN, from.EIBAN);
            c.SetString(History.Fld.ESwift, from.ESwift);
            c.SetBool(History.Fld.Bank_vw, from.bank_vw);
            c.SetString(History.Fld.AIBAN, from.AIBAN);
            c.SetString(History.Fld.ABIC, from.ABIC);
            c.SetString(History.Fld.Ref_Auftr, from.Ref_Auftr);
            c.SetString(History.Fld.Ref_Mandat, from.Ref_Mandat);
            c.SetDateTime(History.Fld.Dat_Mandat, from.Dat_Mandat);
            c.SetInt(History.Fld.LS_Art, from.LS_Art);
            c.SetString(History.Fld.VerwSchl, from.VerwSchl);
            c.SetString(History.Fld.abweichAG, from.abweichAG);
            c.SetString(History.Fld.abweichKnd, from.abweichKnd);
        }



        /// <summary>
        /// Methode zum Lesen der Historiedaten zu bestimmtem Konto/Alle Konten für bestimmten Zeitraum unter Berücksichtigung einer Aliasliste
        /// </summary>
        /// <param name="faelligBegin">Anfangsdatum</param>
        /// <param name="faelligEnd">Enddatum</param>
        /// <param name="aliaslList">Liste der zulässigen Kontoalias</param>
        /// <param name="accountAlias">Kontoalias von ausgeführten Aufträgen oder null</param>
        /// <param name="cancelToken">Abbruch Token</param>
        /// <returns>IEnumerable IHistory</returns>
        public IEnumerable<IHistory> GetByFaellig(DateTime faelligBegin, DateTime faelligEnd, List<string> aliaslList, string accountAlias = null, CancellationToken cancelToken = default(CancellationToken))
        {
            // Being an iterator, the connection and table are opened only when enumeration starts
            // and are disposed when it ends or the enumerator is disposed, so a caller that stops
            // early still releases them.
            using (var db = DatabaseConnector.Get())
            {
                using (ITable historyTable = db?.OpenTable(ident))
                {
                    if (historyTable == null)
                    {
                        yield break;
                    }

                    // The cursor walks the due-date index, so rows come back ordered by due date
                    // and then by LfdNr.
                    ICursor historyCursor = historyTable.OpenCursor((int)History.Ix.Faellig);

                    // Seeks to the first key at or after (faelligBegin, 0); if there is none,
                    // nothing is yielded.
                    if (historyCursor.IdxGreaterOrEqualMaster(new IdxHis4(faelligBegin, 0)) == true)
                    {
                        do
                        {
                            DateTime _faellig = historyCursor.GetDateTime(History.Fld.Faellig);
                            // Because the index is sorted by due date, the first row past
                            // faelligEnd ends the scan. Example: for 1 to 31 January, a row dated
                            // 1 February hits the yield break below and no later rows are read.
                            // DateTime comparison includes the time of day, so a row at 31 January
                            // 10:00 is past an end of 31 January 00:00.
                            if (_faellig >= faelligBegin && _faellig <= faelligEnd)
                            {
                                // With accountAlias set, a row must carry that alias and that
                                // alias must also be in aliaslList; without it, any alias in
                                // aliaslList is accepted. aliaslList must not be null, and an
                                // empty list yields no rows.
                                if (accountAlias != null)
                                {
                                    if (historyCursor.GetString(History.Fld.AAlias) == accountAlias)
                                    {
                                        string alias = historyCursor.GetString(History.Fld.AAlias);

                                        if (aliaslList.Contains(alias) == true)
                                            yield return FromCursor(historyCursor);
                                    }
                                }
                                else
                                {
                                    string alias = historyCursor.GetString(History.Fld.AAlias);

                                    if (aliaslList.Contains(alias) == true)
                                        yield return FromCursor(historyCursor);
                                }
                            }
                            else
                            {
                                yield break;
                            }

                            // Checked after each row, including after the caller resumes from a
                            // yielded row, so cancellation throws OperationCanceledException
                            // between rows rather than ending quietly.
                            cancelToken.ThrowIfCancellationRequested();
                        }
                        while (historyCursor.NextMaster() == true);
                    }
                }
            }
        }

        /// <summary>
        /// Get History by LfnNr and accountAlias from Buchungsliste
        /// </summary>
        /// <param name="lfdnr">long lfdnr </param>
        /// <param name="alias">String alias Kontoalias</param>
        /// <returns></returns>
        public IHistory GetByLfdNrAndAlias(long lfdnr, String alias)
        {
            // Builds an exact key on alias and LfdNr for index 8; the cursor is opened on the
            // index number that the key carries.
            IdxHis8 index = new IdxHis8(alias, lfdnr);
            using (var db = DatabaseConnector.Get())
            {
                using (ITable historyTable = db?.OpenTable(ident))
                {
                    ICursor historyCursor = historyTable.OpenCursor(index.IdxId);
                    // Gehe zu AAlias
                    if (historyCursor.IdxEqualMaster(index) == true)
                    {
                        var helper = FromCursor(historyCursor);
                        // The alias is compared again on the row read back; if it differs, null is
                        // returned, as it is when the seek fails.
                        if (alias.Equals(helper.AAlias) == true)
                            return helper;
                        else
                            return null;
                    }
                    else
                        return null;
                }
            }
        }
        

        /// <summary>
        /// Liefert recordNo eines IHistoryRecords.
        /// </summary>
        /// <param name="lfdnr"></param>
        /// <returns>int recordNo</returns>
        public int? GetRecordNo(long lfdnr)
        {
            // Only the first matching row's record number is taken. With no match, FirstOrDefault
            // returns the default of RecordNr's return type.
            return DatabaseConnector.OpenCursor(ident, 1, -1, 0, false, new IdxHis1(lfdnr), QueryOperator.Equal).Select(c => c.RecordNr()).FirstOrDefault();
        }

        /// <summary>
        /// Suchen des Datums des letzten ausgeführten Persönlichen Auftrages zur Pflege der letzten Buchung bei erstmaliger Anzeige der Kontodaten
        /// </summary>
        /// <param name="alias">Kontoalias</param>
        /// <returns>letztes Buchungsdatum (max(lfdnr)/null</returns>
        public DateTime? GetMostRecentHistoryOrder(String alias = null)
        {
            using (var db = DatabaseConnector.Get())
            {
                using (ITable historyTable = db?.OpenTable(ident))
                {
                    if (historyTable == null)
                    {
                        return null;
                    }

                    // On the due-date index, Bottom moves to the last row, which has the latest
                    // due date and, within that date, the highest LfdNr.
                    ICursor c = historyTable.OpenCursor((int)History.Ix.Faellig);
                    // An empty table leaves Bottom false and the method returns null.
                    if (c.Bottom(0) == true)
                    {
                        // keine Alias-Bedingung?
                        if (alias == null)
                        {
                            return c.GetDateTime(History.Fld.Faellig);
                        }

                        // With an alias, the scan walks backward from the latest row and returns
                        // the due date of the first row carrying that alias. If no row matches,
                        // every row is read and null is returned.
                        do
                        {
                            if (c.GetString(History.Fld.AAlias) == alias)
                                return c.GetDateTime(History.Fld.Faellig);
                        }
                        while (c.Previous() == true);
                    }

                    return null;
                }
            }
        }


        /// <summary>
        /// Liefert das nächste bzw. vorherige Fälligkeitsdatum ausgehend von einem Datum unter Berücksichtigung einer Aliasliste
        /// </summary>
        /// <param name="accountAliases">Kontoalias</param>
        /// <param name="currentDate">Ausgangsdatum</param>
        /// <param name="forward">vorwärts oder rückwärts suchen</param>
        /// <returns>gefundenes Fälligkeitsdatum/null</returns>
        public DateTime? StepByFaellig(IEnumerable<string> accountAliases, DateTime currentDate, bool forward)
        {
            using (DatabaseConnector db = DatabaseConnector.Get())
            {
                using (ITable historyTable = db?.OpenTable(ident))
                {
                    if (historyTable == null)
                    {
                        return null;
                    }

                    // Both directions walk the due-date index starting at currentDate. With an
                    // empty alias list, no alias filter applies.
                    ICursor c = historyTable.OpenCursor((int)History.Ix.Faellig);
                    if (forward == true)
                    {
                        // The forward search seeks the first key at or after (currentDate, 0).
                        if (c.IdxGreaterOrEqual(new IdxHis4(currentDate, 0)) == true)
                        {
                            do
                            {
                                if (accountAliases.Any() == true)
                                {
                                    if (accountAliases.Contains(c.GetString(History.Fld.AAlias)) == false)
                                    {
                                        break;
                                    }
                                }

                                var faellig = c.GetDateTime(History.Fld.Faellig);
                                // The comparison is strict, so rows on currentDate itself are
                                // passed over. Example: from 5 March 00:00, rows at exactly 5
                                // March 00:00 are skipped and the next later due date, such as 5
                                // March 09:00 or 6 March, is returned.
                                if (faellig > currentDate)
                                {
                                    return faellig;
                                }
                            }
                            while (c.Next() == true);
                        }
                    }
                    else
                    {
                        // Positions at (currentDate, 0) whether or not a row has that key, and
                        // then steps back with Previous. The row the cursor lands on is never
                        // tested itself; only rows reached by Previous are.
                        c.IdxEqual(new IdxHis4(currentDate, 0));
                        while (c.Previous() == true)
                        {
                            if (accountAliases.Any() == true)
                            {
                                if (accountAliases.Contains(c.GetString(History.Fld.AAlias)) == false)
                                {
                                    break;
                                }
                            }

                            var faellig = c.GetDateTime(History.Fld.Faellig);
                            // Again strict: the first row found with a due date before currentDate
                            // supplies the result. If the start of the index is reached first, the
                            // method returns null.
                            if (faellig < currentDate)
                            {
                                return faellig;
                            }
                        }
                    }

                    return null;
                }
            }
        }


        /// <summary>
        /// Suchen des letzten Eintrages zu einem Empfänger unter bestimmtem Kontoalias um ggf. Kategorie/Unterkategorie übernehmen zu können
        /// </summary>
        /// <param name="ename">Name Empfänger</param>
        /// <param name="alias">Kontoalias</param>
        /// <returns>IHistory</returns>
        public IHistory GetLastHistoryItem(String ename, String alias)
        {
            using (var db = DatabaseConnector.Get())
            {
                using (ITable historyTable = db?.OpenTable(ident))
                {
                    if (historyTable == null)
                    {
                        return null;
                    }

                    // Uses the recipient-name index so that one recipient's rows are adjacent and
                    // ordered by LfdNr.
                    ICursor c = historyTable.OpenCursor((int)History.Ix.EName);
                    // The result of this seek is not checked. The name test in the loop body
                    // handles a cursor that lands on another recipient's row.
                    c.IdxEqualMaster(new IdxHis2(ename, Int64.MaxValue));  // max LfdNr für gesuchten Lieferanten
                                                                           // dann zu passendem Konto suchen

                    do
                    {
                        // Walks from the highest LfdNr downward and returns the first row that has
                        // both the wanted alias and recipient name, which is the newest such entry
                        // by LfdNr. The loop ends when PreviousMaster fails or the name changes,
                        // and the method then returns null.
                        if (c.GetString(History.Fld.AAlias) == alias && c.GetString(History.Fld.EName) == ename)
                            return FromCursor(c);
                    }
                    while (c.PreviousMaster() == true && c.GetString(History.Fld.EName) == ename);

                    return null;
                }
            }
        }

        /// <summary>
        /// Prüfung des VK-Vorhandenseins vor Druckstart für Historydaten 
        /// </summary>
        /// <param name="data">VK</param>
        /// <param name="dbContext">DB-Kontext</param>
        /// <param name="lfdnr">Lfdnr PK</param>
        /// <param name="hlp">Parameter für die auszuführende Methode</param>
        /// <param name="func">auszuführende Methode im Drucklauf</param>
        public void PrintHistoryItem(IHistory data, IDbContext dbContext, long lfdnr, object hlp, Action<object> func)
        {
            // With a null dbContext, nothing happens and func is not called. Otherwise the
            // connection is taken from that context.
            if (dbContext != null)
            {
                using (var db = DatabaseConnector.Get(dbContext))
                {
                    using (ITable t = db?.OpenTable(Ident))
                    {
                        if (t == null)
                        {
                            return;
                        }

                        ICursor c = t.OpenCursor((int)Models.History.Ix.LfdNr);
                        // Seeks by LfdNr and then compares the LfdNr on the row again, so func
                        // runs only when a row with exactly this LfdNr exists.
                        if (c.IdxEqual(new IdxHis1(lfdnr)) == true)
                        {
                            if (c.GetLong(History.Fld.LfdNr) == lfdnr)
                            {
                                // func runs synchronously while the connection and table from the
                                // using blocks are still open. Exceptions from it pass to the
                                // caller after those blocks dispose.
                                func(hlp);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
