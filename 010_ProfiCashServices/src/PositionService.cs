/*
 * Manages the records of table 14000, keyed by alias, blz, ktonr, iban, referenz and datum, and
 * can check whether payment or imputed orders still refer to one. GetByPK, Delete and Update
 * locate a record through IdxMnd1 with QueryOperator.Equal, and FromCursor and ToCursor map the
 * twenty fields 14000 to 14019 between ICursor and the Position model. GetCurrent and ClearCurrent
 * work on cursor 1 of the table for a given IDbContext without positioning it.
 * GetPositionsByAliasAndAccount walks the table from a start key and keeps its connector and table
 * open for as long as the caller enumerates. CanDelete asks the two order services passed to the
 * constructor.
 */
using DatabaseWrapper;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Models;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace ProfiCash.Services
{
    public class PositionService : Service, IPositionService
    {
        /// <summary>
        /// Table number used by GetAll, GetByPK, Delete and Update. GetCurrent, ClearCurrent and
        /// GetPositionsByAliasAndAccount pass the literal 14000 instead, so they would not follow a
        /// change to this field.
        /// </summary>
        protected int ident = 14000;
        public int Ident
        {
            get { return ident; }
        }
        public class IdxMnd0: Index
        {
            /// <summary>
            /// IdxMnd0 and IdxMnd1 cover the same six fields and differ only in index number. Each
            /// constructor hands StoreValues its values in the order of the field numbers given to
            /// base, and the two lists have to stay aligned.
            /// </summary>
            public IdxMnd0( string alias, int blz, long ktonr, string iban, string referenz, DateTime datum) : base(0,
                14000, /* alias */
                14001, /* blz */
                14002, /* ktonr */
                14003, /* iban */
                14004, /* referenz */
                14005 /* datum */ )
            { StoreValues( alias, blz, ktonr, iban, referenz, datum); }
        }
        public class IdxMnd1: Index
        {
            public IdxMnd1(string alias, int blz, long ktonr, string iban, string referenz, DateTime datum) : base( 1,
                14000, /* alias */
                14001, /* blz */
                14002, /* ktonr */
                14003, /* iban */
                14004, /* referenz */
                14005 /* datum */ )
            { StoreValues(alias, blz, ktonr, iban, referenz, datum ); }
        }
        public class IdxMnd2 : Index
        {
            /// <summary>
            /// Inserts field 14006 between iban and referenz, so values must be supplied as alias,
            /// blz, ktonr, iban, nr, referenz, datum.
            /// </summary>
            public IdxMnd2(string alias, int blz, long ktonr, string iban, int nr, string referenz, DateTime datum) : base(2,
                14000, /* alias */
                14001, /* blz */
                14002, /* ktonr */
                14003, /* iban */
                14006, /* nr */
                14004, /* referenz */
                14005 /* datum */ )
            { StoreValues(alias, blz, ktonr, iban, nr, referenz, datum ); }
        }
        public class IdxMnd3 : Index
        {
            /// <summary>
            /// Leads with referenz and then follows with the account fields and datum; the
            /// parameter order mirrors that.
            /// </summary>
            public IdxMnd3(string referenz, string alias, int blz, long ktonr, string iban, DateTime datum) : base(3,
                14004, /* referenz */
                14000, /* alias */
                14001, /* blz */
                14002, /* ktonr */
                14003, /* iban */
                14005 /* datum */ )
            { StoreValues(referenz, alias, blz, ktonr, iban, datum ); }
        }
        public class IdxMnd4 : Index
        {
            /// <summary>
            /// Leads with field 14011 ahead of referenz and the account fields, and the constructor
            /// takes sepa_ls_id first to match.
            /// </summary>
            public IdxMnd4(string sepa_ls_id, string referenz, string alias, int blz, long ktonr, string iban, DateTime datum) : base(4,
                14011, /* sepa_ls_id */
                14004, /* referenz */
                14000, /* alias */
                14001, /* blz */
                14002, /* ktonr */
                14003, /* iban */
                14005 /* datum */ )
            { StoreValues(sepa_ls_id, referenz, alias, blz, ktonr, iban, datum ); }
        }
        public class IdxMnd5 : Index
        {
            /// <summary>
            /// Leads with 14009 and then 14008, so the field numbers here are not ascending. The
            /// constructor parameters ls_typ and sequenz follow that same order.
            /// </summary>
            public IdxMnd5(int ls_typ, int sequenz, string referenz, string alias, int blz, long ktonr, string iban, DateTime datum) : base(5,
                14009, /* ls_typ */
                14008, /* sequenz */
                14004, /* referenz */
                14000, /* alias */
                14001, /* blz */
                14002, /* ktonr */
                14003, /* iban */
                14005 /* datum */ )
            { StoreValues(ls_typ, sequenz, referenz, alias, blz, ktonr, iban, datum ); }
        }

        

        /// <summary>
        /// returns all IPositions
        /// </summary>
        public IEnumerable<IPosition> GetAll(CancellationToken cancelToken = default(CancellationToken))
        {
            // Select is deferred, so each record is mapped only when the caller enumerates it.
            IEnumerable<IPosition> entries = DatabaseConnector.OpenCursor(ident, cancelToken)
                .Select(c => FromCursor(c));
            return entries;
        }


        /// <summary>
        /// returns the IPosition
        /// </summary>
        public IPosition GetByPK(string alias, int blz, long ktonr, string iban, string referenz, DateTime datum)
        {
            // All six key parts must be equal for a hit. SingleOrDefault gives null on no match
            // and throws InvalidOperationException if two records match.
            return DatabaseConnector.OpenCursor(
                table: ident,
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxMnd1(alias, blz, ktonr, iban, referenz, datum),
                qo: QueryOperator.Equal)
                .Select(c => FromCursor(c))
                .SingleOrDefault();
        }

        public bool Delete(IPosition data)
        {
            // The lookup uses the six key values currently in data. If any of them changed since
            // the record was read, nothing matches and false is returned; otherwise only the first
            // match is deleted.
            foreach (ICursor c in DatabaseConnector.OpenCursor(
                table: ident, 
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxMnd1(data.Alias, data.BLZ, data.KtoNr, data.IBAN, data.Referenz, data.Datum),
                qo: QueryOperator.Equal))
            {
                return c.Delete();
            }
            return false;
        }

        public bool Update(IPosition data)
        {
            // When a record with data's key exists, it is overwritten in place with all twenty
            // fields. Because the key comes from data itself, editing a key field sends the call
            // to the fallback write below instead of changing the existing record.
            foreach (ICursor c in DatabaseConnector.OpenCursor(
                table: ident, 
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxMnd1(data.Alias, data.BLZ, data.KtoNr, data.IBAN, data.Referenz, data.Datum),
                qo: QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }
            // Runs when no record matched: cursor 1 of a directly opened table is reset with
            // Top(0) and Clear, so values set by nothing in ToCursor do not carry over from
            // another record. A null connector or table gives false.
            using (DatabaseConnector DBcon = DatabaseConnector.Get(null))
            using (ITable tbl = DBcon?.OpenTable(ident))
            {
                if (tbl == null)
                    return false;
                ICursor c = tbl.OpenCursor(1);
                c.Top(0);
                c.Clear();
                ToCursor(c, data);
                return c.Update();
            }
        }

        public IPosition Create()
        {
            return new ProfiCash.Models.Position()
            {
            };
        }
        /// <summary>
        /// Reads the record the cursor stands on. Each getter type, such as GetLong for 14002 or
        /// GetDateTime for 14005, 14010 and 14018, must match the setter used for that field in
        /// ToCursor.
        /// </summary>
        public IPosition FromCursor(ICursor c)
        {
            //assign IPosition members
            return new ProfiCash.Models.Position()
            {
                Alias = c.GetString(14000 /* alias */),
                BLZ = c.GetInt(14001 /* blz */),
                KtoNr = c.GetLong(14002 /* ktonr */),
                IBAN = c.GetString(14003 /* iban */),
                Referenz = c.GetString(14004 /* referenz */),
                Datum = c.GetDateTime(14005 /* datum */),
                Nr = c.GetInt(14006 /* ls_nr */),
                Name = c.GetString(14007 /* ls_nname */),
                Sequenz = c.GetInt(14008 /* sequenz */),
                LS_Typ = c.GetInt(14009 /* ls_typ */),
                Nutzung = c.GetDateTime(14010 /* nutzung */),
                SEPA_LS_ID = c.GetString(14011 /* ls_id */),
                Zuordnung = c.GetString(14012 /* knd_text6 */),
                A_Referenz = c.GetString(14013 /* knd_text7 */),
                A_LS_ID = c.GetString(14014 /* knd_text8 */),
                A_Name = c.GetString(14015 /* knd_text9 */),
                A_IBAN = c.GetString(14016 /* knd_text10 */),
                A_BIC = c.GetString(14017 /* knd_text11 */),
                Chg_Datum = c.GetDateTime(14018 /* chg_datum */),
                abweichKnd = c.GetString(14019 /* knd_text4 */),
            };
        }
        private void ToCursor(ICursor c, IPosition from)
        {
            //assign ICursor members
            c.SetString (14000 /* alias */, from.Alias);
            c.SetInt (14001 /* blz */, from.BLZ);
            c.SetLong (14002 /* ktonr */, from.KtoNr);
            c.SetString (14003 /* iban */, from.IBAN);
            c.SetString (14004 /* referenz */, from.Referenz);
            // Field 14005 is part of each index class in this file, so the exact DateTime stored
            // here decides whether later Equal lookups with a date find this record.
            c.SetDateTime (14005 /* datum */, from.Datum);
            c.SetInt (14006 /* ls_nr */, from.Nr);
            c.SetString (14007 /* ls_nname */, from.Name);
            c.SetInt (14008 /* sequenz */, from.Sequenz);
            c.SetInt (14009 /* ls_typ */, from.LS_Typ);
            c.SetDateTime (14010 /* nutzung */, from.Nutzung);
            c.SetString (14011 /* ls_id */, from.SEPA_LS_ID);
            c.SetString (14012 /* knd_text6 */, from.Zuordnung);
            c.SetString (14013 /* knd_text7 */, from.A_Referenz);
            c.SetString (14014 /* knd_text8 */, from.A_LS_ID);
            c.SetString (14015 /* knd_text9 */, from.A_Name);
            c.SetString (14016 /* knd_text10 */, from.A_IBAN);
            c.SetString (14017 /* knd_text11 */, from.A_BIC);
            c.SetDateTime (14018 /* chg_datum */, from.Chg_Datum);
            c.SetString (14019 /* knd_text4 */, from.abweichKnd);
        }

        /// <summary>
        /// Order services set by the constructor and used only by CanDelete.
        /// </summary>
        private IPaymentOrderService paymentOrderService;
        private IImputedOrderService imputedOrderService;

        public PositionService(IPaymentOrderService paymentOrderService, IImputedOrderService imputedOrderService)
        {
            this.paymentOrderService = paymentOrderService;
            this.imputedOrderService = imputedOrderService;
        }

        /// <summary>
        /// returns the first position with teh data in cursor
        /// this happens on read from files
        /// </summary>
        /// <param name="ctx"></param>
        /// <returns></returns>
        public IPosition GetCurrent(IDbContext ctx)
        {
            // The cursor is read without being positioned first. A null from Get, OpenTable or
            // OpenCursor makes the method return null instead of throwing.
            ICursor c = DatabaseConnector.Get(ctx)?
                .OpenTable(14000 /*_account_new*/)?
                .OpenCursor(1);
            if (c == null)
                return null;
            return FromCursor(c);
        }

        /// <summary>
        /// clears the global cursor for reading on files
        /// </summary>
        /// <param name="ctx"></param>
        public void ClearCurrent(IDbContext ctx)
        {
            // Clear acts on the same table and cursor number that GetCurrent reads. A null
            // connector, table or cursor is skipped silently.
            ICursor c = DatabaseConnector.Get(ctx)?
                .OpenTable(14000 /*_account_new*/)?
                .OpenCursor(1);
            if (c != null)
                c.Clear();
        }

        private int RecordNr(ICursor c)
        {
            return c.RecordNr();
        }

        /// <summary>
        /// checks, if the position has any orders attached to
        /// </summary>
        /// <param name="alias"></param>
        /// <param name="blz"></param>
        /// <param name="ktoNr"></param>
        /// <param name="iban"></param>
        /// <param name="referenz"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool CanDelete(string alias, int blz, long ktoNr, string iban, string referenz, DateTime date)
        {
            // Payment orders are queried first. blz and ktoNr are passed as strings, so 12345
            // becomes "12345". An order counts only if its Dat_Mandat equals date exactly, time of
            // day included.
            bool hasOrder = paymentOrderService.GetByCustomerAccountPosition(alias,
                    blz.ToString(), ktoNr.ToString(), iban, referenz, "")
                .Any(x => x.Dat_Mandat == date);
            // Imputed orders are queried only when no payment order matched, so a single hit in
            // either service is enough to refuse.
            if (!hasOrder)
                hasOrder = imputedOrderService.GetByCustomerAccountPosition(alias,
                        blz.ToString(), ktoNr.ToString(), iban, referenz, "")
                    .Any(x => x.Dat_Mandat == date);
            // True means neither service returned an order with this position's key and date.
            return !hasOrder;
        }

        /// <summary>
        /// checks, if the position has any orders attached to
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool CanDelete(IPosition p)
        {
            // Passes the position's own key fields, with Datum as the date compared against
            // Dat_Mandat.
            return CanDelete(p.Alias, p.BLZ, p.KtoNr, p.IBAN, p.Referenz, p.Datum);
        }

        #region Position deletion

        /// <summary>
        /// Returns all positions the first matching the given alias and account number.
        /// When the result is iterated, the database connector is kept open until the last position is returned!
        /// </summary>
        /// <param name="alias"></param>
        /// <param name="blz"></param>
        /// <param name="ktoNr"></param>
        /// <param name="iban"></param>
        /// <returns>The list of positions with matching alias and the given account number.</returns>
        public IEnumerable<IPosition> GetPositionsByAliasAndAccount(
            string alias, int blz, long ktoNr, string iban, CancellationToken cancelToken = default)
        {
            // As an iterator, none of this runs until enumeration starts. The using blocks dispose
            // the table and connector when the loop ends, when the caller stops early, or when the
            // token throws.
            using (DatabaseConnector db = DatabaseConnector.Get(null))
            using (ITable table = db?.OpenTable( /*_account_new*/14000))
            {
                // A null connector or table ends the sequence empty rather than throwing.
                if (table == null)
                    yield break;
                ICursor c = table.OpenCursor(1);
                DateTime minDate = DateTime.MinValue;
                // Positions the cursor at the first entry at or after the key built from the given
                // account values, an empty referenz and DateTime.MinValue. False means there is no
                // such entry, so the result is empty.
                bool hasPosition = c.IdxGreaterOrEqual(new IdxMnd1(alias, blz, ktoNr, iban, "", minDate));
                if (!hasPosition)
                    yield break;
                while (hasPosition)
                {
                    IPosition p = FromCursor(c);
                    // The walk relies on the records of one account following each other from the
                    // start key onward. The first record whose alias, blz, ktonr or iban differs
                    // ends it, for example the first position of the next account.
                    if (p.Alias != alias || p.BLZ != blz || p.KtoNr != ktoNr || p.IBAN != iban)
                        break;
                    yield return p;
                    hasPosition = c.Next();
                    // Cancellation is checked only after a position has been yielded and the
                    // cursor advanced, so a token that is already cancelled still lets the first
                    // position through.
                    cancelToken.ThrowIfCancellationRequested();
                }
            }
        }


        /// <summary>
        /// deletes the position
        /// </summary>
        /// <param name="p">Position</param>
        public void DeletePosition(IPosition p)
        {
            // The bool from Delete is dropped, so callers cannot tell whether a record with the
            // position's key existed.
            Delete(p);
        }

        #endregion
    }
}
