/*
 * Maps customer account rows of table 11000 to ICustomerAccount objects and offers keyed lookup,
 * update and delete through DatabaseConnector cursors. It also looks up accounts for several
 * aliases in one batch over a shared cursor. Account number and bank code can be derived from an
 * IBAN through SepaTools, and failures surface as exceptions with German messages. Deleting works
 * with the injected services: CanDelete asks the payment order and imputed order services for
 * references, and DeleteCustomerAccount removes the account's positions before the account row.
 * FromCursor and ToCursor are the only mapping between cursor columns and the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Models;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    public class CustomerAccountService : Service, ICustomerAccountService
    {
        /// <summary>
        /// CheckIban result treated as "SepaTools not reachable". It is tested before the other
        /// error codes.
        /// </summary>
        private const int SepaToolsNotAccessible = -999;
        private IPositionService positionService;
        private IPaymentOrderService paymentOrderService;
        private IImputedOrderService imputedOrderService;
        /// <summary>
        /// Table ident for GetAll and the keyed operations. GetAccountsByAliases opens 11000
        /// directly, so changing this field does not redirect it.
        /// </summary>
        protected int ident = 11000;
        public int Ident => this.ident;
        
        public CustomerAccountService(IPositionService positionService, IPaymentOrderService paymentOrderService, IImputedOrderService imputedOrderService)
        {
            this.positionService = positionService;
            this.paymentOrderService = paymentOrderService;
            this.imputedOrderService = imputedOrderService;
        }
        public IEnumerable<ICustomerAccount> GetAll(CancellationToken cancelToken = new CancellationToken())
        {
            return DatabaseConnector.OpenCursor(this.ident, cancelToken).Select(FromCursor);
        }

        public ICustomerAccount GetByPK(string alias, int blz, long ktonr, string iban)
        {
            // Looks up an exact match on all four key parts: alias, bank code, account number and
            // IBAN. A differing IBAN alone makes it return null.
            return DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxKto1(alias, blz, ktonr, iban), QueryOperator.Equal).Select(FromCursor).SingleOrDefault();
        }

        public bool Delete(ICustomerAccount data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxKto1(data.Alias, data.BLZ, data.KtoNr, data.IBAN), QueryOperator.Equal))
            {
                return c.Delete();
            }
            return false;
        }

        public bool Update(ICustomerAccount data)
        {
            // Updates the first row with this four-part key in place. When there is none, it
            // writes the data through a cleared table cursor, and returns false if the connection
            // or table cannot be opened.
            foreach (ICursor c in DatabaseConnector.OpenCursor(this.ident, 1, 1, 0, false, new IdxKto1(data.Alias, data.BLZ, data.KtoNr, data.IBAN), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }
            using (DatabaseConnector conn = DatabaseConnector.Get(null))
            using (ITable table = conn?.OpenTable(this.ident))
            {
                if (table == null)
                    return false;

                ICursor cur = table.OpenCursor(1);
                cur.Top(0);
                cur.Clear();
                ToCursor(cur, data);
                return cur.Update();
            }
        }

        public ICustomerAccount Create()
        {
            return new CustomerAccount();
        }

        /// <summary>
        /// Column ids 11000 to 11009 must match ToCursor one for one. A field added to one method
        /// must also be added to the other.
        /// </summary>
        public ICustomerAccount FromCursor(ICursor c)
        {
            var o = new CustomerAccount();
            o.Alias = c.GetString(11000);
            o.BLZ = c.GetInt(11001);
            o.KtoNr = c.GetLong(11002);
            o.Nr = c.GetInt(11003);
            o.LS = c.GetBool(11004);
            o.Bezeichng = c.GetString(11005);
            o.IBAN = c.GetString(11006);
            o.ISOLKZ = c.GetString(11007);
            o.Swift = c.GetString(11008);
            o.IBAN_ok = c.GetBool(11009);
            return o;
        }

        private void ToCursor(ICursor c, ICustomerAccount from)
        {
            c.SetString(11000, from.Alias);
            c.SetInt(11001, from.BLZ);
            c.SetLong(11002, from.KtoNr);
            c.SetInt(11003, from.Nr);
            c.SetBool(11004, from.LS);
            c.SetString(11005, from.Bezeichng);
            c.SetString(11006, from.IBAN);
            c.SetString(11007, from.ISOLKZ);
            c.SetString(11008, from.Swift);
            c.SetBool(11009, from.IBAN_ok);
        }

        public IEnumerable<ICustomerAccount> GetAccountsByAlias(string alias, CancellationToken cancelToken = default(CancellationToken))
        {
            // Runs the batch lookup for a single alias. When nothing is found for it, the ??
            // operator gives an empty sequence instead of null.
            return GetAccountsByAliases(new List<string> { alias }, cancelToken).TryGetValue(alias) ?? Enumerable.Empty<ICustomerAccount>();
        }

        /// <summary>
        /// Returns a dictionary keyed by the requested alias strings, and aliases without rows are
        /// absent. A null or empty input, or a table that cannot be opened, gives an empty
        /// dictionary.
        /// </summary>
        public IDictionary<string, IList<ICustomerAccount>> GetAccountsByAliases(IEnumerable<string> aliases, CancellationToken cancelToken = default(CancellationToken))
        {
            var result = new Dictionary<string, IList<ICustomerAccount>>();

            if (aliases == null || !aliases.Any())
                return result;

            using (DatabaseConnector conn = DatabaseConnector.Get(null))
            using (ITable table = conn?.OpenTable(11000))
            {
                if (table == null)
                    return result;

                // SortedSet drops duplicate aliases and sorts them, so each alias is sought once
                // and the seeks go through the index in ascending order.
                var sortedAliases = new SortedSet<string>(aliases);
                ICursor cur = table.OpenCursor(1);

                foreach (var alias in sortedAliases)
                {
                    // Seeks to the first key at or after the alias, with only the alias part of
                    // the key set. False means no such key exists, and the alias is skipped.
                    if (!cur.IdxGreaterOrEqual(new IdxKto5(alias)))
                        continue;

                    do
                    {
                        // The seek can land on a later alias, so each row is checked, and the scan
                        // stops at the first row whose alias differs, ignoring case. Example:
                        // aliases {A, C} with rows A, A, B give two entries for A, and the scan
                        // stops at B. C is skipped because no key lies at or after it.
                        if (!string.Equals(cur.GetString(11000), alias, StringComparison.OrdinalIgnoreCase))
                            break;

                        if (!result.ContainsKey(alias))
                            result.Add(alias, new List<ICustomerAccount>());

                        result[alias].Add(FromCursor(cur));
                        // Cancellation is checked after each row is added. A cancelled call throws
                        // OperationCanceledException and returns no partial dictionary.
                        cancelToken.ThrowIfCancellationRequested();

                    } while (cur.Next());
                }
            }
            return result;
        }

        /// <summary>
        /// Sets only the alias, account number and bank code. All other fields keep the defaults of
        /// CustomerAccount.
        /// </summary>
        public ICustomerAccount GetNew(string alias, long ktoNr, int blz)
        {
            var result = Create();

            result.Alias = alias;
            result.KtoNr = ktoNr;
            result.BLZ = blz;

            return result;
        }

        /// <summary>
        /// Returns the account number and bank code as strings, in that order. A null or empty IBAN
        /// gives ("0", "0") without calling SepaTools. An IBAN that passes the check but starts
        /// with neither DE nor AT also gives ("0", "0"). Error codes become exceptions.
        /// </summary>
        public Tuple<string, string> GetKtoBlzFromIban(string iban)
        {
            if(string.IsNullOrEmpty(iban))
            {
                return Tuple.Create("0", "0");
            }
            var kto = string.Empty; 
            var blz = string.Empty;


            SepaTools st = SepaTools.Instance;
            var iRet = st.CheckIban(iban);
            if (iRet != SepaToolsNotAccessible)
            {

                switch (iRet)
                {
                    case (int)SepaTools.ErrorCode.ERROR:
                        throw new Exception("Sepa Tools sind nicht verfügbar!");

                    case (int)SepaTools.ErrorCode.NOT_OPEN:
                        throw new Exception("Iban Format ungültig");

                    case (int)SepaTools.ErrorCode.NOTSUPPORTED:
                        throw new Exception("Iban Format ungültig");

                    case (int)SepaTools.ErrorCode.PARAMERROR:
                        throw new Exception("Iban Format ungültig");

                    case (int)SepaTools.ErrorCode.CHECKSUM:
                        throw new Exception("Iban Prüfsumme ungültig");

                    case (int)SepaTools.ErrorCode.ISOLKZ:
                        throw new Exception("Land ungültig");

                    case (int)SepaTools.ErrorCode.ALL_OK:
                    // Any code not listed above is handled like ALL_OK.
                    default:
                        kto = "0";
                        blz = "0";
                        // The prefix test ignores case, and only DE and AT IBANs are split into
                        // bank code and account.
                        if (iban.ToUpper().StartsWith("DE") || iban.ToUpper().StartsWith("AT"))
                        {
                            SepaTools.BlzKontoStruct struc = new SepaTools.BlzKontoStruct();
                            iRet = st.GetBlzKonto(iban, ref struc);
                            // Any non-zero result from GetBlzKonto throws, so the else-if branch
                            // runs exactly when the call succeeded.
                            if (iRet != 0)
                            {
                                throw new Exception("Bankverbindung konnte nicht aus der Iban berechnet werden.");
                            }
                            else if (iRet == 0)
                            {
                                kto = struc.Konto;
                                blz = struc.BLZ;
                            }
                        }
                        break;
                }
            }
            else
            {
                throw new Exception("Sepa Tools sind nicht verfügbar!");
            }
            return Tuple.Create(kto, blz);
        }

        public ICustomerAccount GetNewByIban(string alias, string iban)
        {
            var blzKto = GetKtoBlzFromIban(iban);
            // Item1 is the account number and Item2 the bank code. For an empty IBAN, or one
            // without a DE or AT prefix, both are "0", so the account gets KtoNr 0 and BLZ 0 with
            // only the IBAN set. long.Parse and Convert.ToInt32 throw if the strings are not
            // numeric.
            ICustomerAccount returnvalue = GetNew(alias, long.Parse(blzKto.Item1), Convert.ToInt32(blzKto.Item2));
            returnvalue.IBAN = iban;
            return returnvalue;
        }

        /// <summary>
        /// True when neither payment orders nor imputed orders refer to the account. The second
        /// query runs only when the first finds nothing.
        /// </summary>
        public bool CanDelete(ICustomerAccount acc)
        {
            var result = paymentOrderService.GetByCustomerAccountPosition(acc.Alias, acc.BLZ.ToString(), acc.KtoNr.ToString(), acc.IBAN, string.Empty, string.Empty).Any();
            if (!result)
                result = imputedOrderService.GetByCustomerAccountPosition(acc.Alias, acc.BLZ.ToString(), acc.KtoNr.ToString(), acc.IBAN, string.Empty, string.Empty).Any();
            return !result;
        }

        /// <summary>
        /// Deletes every position returned for the account before deleting the account row. Neither
        /// delete result is checked, and CanDelete is not consulted here.
        /// </summary>
        public void DeleteCustomerAccount(ICustomerAccount acc)
        {
            var positions = positionService.GetPositionsByAliasAndAccount(acc.Alias, acc.BLZ, acc.KtoNr, acc.IBAN);
            foreach (var p in positions)
            {
                positionService.Delete(p);
            }
            Delete(acc);
        }

        /// <summary>
        /// These key variants cover the same account columns and differ in index number and column
        /// order. Only IdxKto1 and IdxKto5 are used in this class.
        /// </summary>
        public class IdxKto0 : Index
        {
            public IdxKto0(string alias, int blz, long ktonr, string iban) : base(0, new[] { 11000, 11001, 11002, 11006 })
            {
                this.StoreValues(alias, blz, ktonr, iban);
            }
        }
        public class IdxKto1 : Index
        {
            public IdxKto1(string alias, int blz, long ktonr, string iban) : base(1, new[] { 11000, 11001, 11002, 11006 })
            {
                this.StoreValues(alias, blz, ktonr, iban);
            }
        }
        public class IdxKto2 : Index
        {
            /// <summary>
            /// The only key that includes column 11003, which comes second, after the alias.
            /// </summary>
            public IdxKto2(string alias, int nr, int blz, long ktonr, string iban) : base(2, new[] { 11000, 11003, 11001, 11002, 11006 })
            {
                this.StoreValues(alias, nr, blz, ktonr, iban);
            }
        }
        public class IdxKto3 : Index
        {
            public IdxKto3(int blz, long ktonr, string iban, string alias) : base(3, new[] { 11001, 11002, 11006, 11000 })
            {
                this.StoreValues(blz, ktonr, iban, alias);
            }
        }
        public class IdxKto4 : Index
        {
            public IdxKto4(int blz, long ktonr, string alias, string iban) : base(4, new[] { 11001, 11002, 11000, 11006 })
            {
                this.StoreValues(blz, ktonr, alias, iban);
            }
        }
        public class IdxKto5 : Index
        {
            /// <summary>
            /// Same index number and columns as IdxKto1, but the trailing parts are optional. A key
            /// with only the alias can therefore start the seek in GetAccountsByAliases.
            /// </summary>
            public IdxKto5(string alias, int? blz = default(int?), int? ktonr = default(int?), string iban = null) : base(1, new[] { 11000, 11001, 11002, 11006 })
            {
                this.StoreValues(alias, blz, ktonr, iban);
            }
        }
    }
}
