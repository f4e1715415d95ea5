/*
 * Reads and updates balance records in table 40000 through index 1, which keys on alias, sort code
 * and date (fields 40000, 40001, 40003). Each method opens its own connection and cursor and
 * disposes them before returning, so no cursor position carries over between calls. The
 * single-alias lookups wrap GetLastBalances, which walks one cursor backward to find the balance
 * closest to a date. StepBuDate uses the same index to find the neighbouring balance date across
 * several aliases. FromCursor and ToCursor hold the field map that all reads and writes use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;


namespace ProfiCash.Services
{
    /// <summary>
    /// Registered as a lazy singleton, so one instance serves all callers; the only instance state
    /// is the table id, and each call gets its own connection.
    /// </summary>
    [IoCRegistration(typeof(IBalanceService), IoCInstantiationType.LazySingleton)]
    public class BalanceService : Service, IBalanceService
    {
        /// <summary>
        /// Table id returned by Ident and used by GetAll, GetByPK, Delete and Update; other methods
        /// open table 40000 directly, so both must change together.
        /// </summary>
        protected int ident = 40000;

        /// <summary>
        /// The five IdxSsl classes differ only in the index number passed first to Index. All of
        /// them key on fields 40000, 40001 and 40003 and store alias, sort and date in that order.
        /// Every lookup in this class uses IdxSsl1, which matches the cursors opened on index 1.
        /// </summary>
        public class IdxSsl0 : Index
        {
            public IdxSsl0(string alias, string sort, DateTime datum) : base(0, 40000, 40001, 40003)
            {
                StoreValues(alias, sort, datum);
            }
        }

        public class IdxSsl1 : Index
        {
            public IdxSsl1(string alias, string sort, DateTime datum) : base(1, 40000, 40001, 40003)
            {
                StoreValues(alias, sort, datum);
            }
        }

        public class IdxSsl2 : Index
        {
            public IdxSsl2(string alias, string sort, DateTime datum) : base(2, 40000, 40001, 40003)
            {
                StoreValues(alias, sort, datum);
            }
        }

        public class IdxSsl3 : Index
        {
            public IdxSsl3(string alias, string sort, DateTime datum) : base(3, 40000, 40001, 40003)
            {
                StoreValues(alias, sort, datum);
            }
        }

        public class IdxSsl4 : Index
        {
            public IdxSsl4(string alias, string sort, DateTime datum) : base(4, 40000, 40001, 40003)
            {
                StoreValues(alias, sort, datum);
            }
        }
        
        /// <summary>
        /// Exact-key lookup with sort code "B"; returns null when no balance exists on exactly this
        /// date.
        /// </summary>
        public IBalance GetBalanceBuByDateAndAlias(string alias, DateTime date)
        {
            return GetByPK(alias, "B", date);
        }

        public IBalance GetBalanceVaByDateAndAlias(string alias, DateTime date)
        {
            return GetByPK(alias, "V", date);
        }

        /// <summary>
        /// Catches OperationCanceledException from the search and returns null instead.
        /// </summary>
        public IBalance GetLastBalanceBuByDateAndAlias(string alias, DateTime date)
        {
            try
            {
                return GetLastBalances(new List<string> {alias}, date, "B")[alias];
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        public IBalance GetLastBalanceVaByDateAndAlias(string alias, DateTime date)
        {
            try
            {
                return GetLastBalances(new List<string> {alias}, date, "V")[alias];
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        public IDictionary<string, IBalance> GetLastBalancesBuByDateAndAliases(IEnumerable<string> aliases, DateTime date,
            CancellationToken cancelToken = default(CancellationToken))
        {
            return GetLastBalances(aliases, date, "B");
        }

        public IDictionary<string, IBalance> GetLastBalancesVaByDateAndAliases(IEnumerable<string> aliases, DateTime date,
            CancellationToken cancelToken = default(CancellationToken))
        {
            return GetLastBalances(aliases, date, "V");
        }

        /// <summary>
        /// These Iterative searches are optimized to reduce time for a lot of queries
        /// </summary>
        /// <param name="aliases">iterable list of aliases</param>
        /// <param name="date">date</param>
        /// <param name="sort">sort</param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private IDictionary<string, IBalance> GetLastBalances(IEnumerable<string> aliases, DateTime date, string sort, CancellationToken cancelToken = default(CancellationToken))
        {
            // Each alias ends with a key here, null when no balance of that alias and sort exists;
            // a repeated alias overwrites its own entry.
            IDictionary<string, IBalance> result = new Dictionary<string, IBalance>();
            // If the connector or table is unavailable, the method returns an empty dictionary
            // rather than one with null entries.
            using (var db = DatabaseConnector.Get())
            using (var btable = db?.OpenTable(40000))
            {
                if (btable == null) return result;
                // One cursor serves all aliases, and every loop pass starts by seeking with
                // IdxEqual for that alias.
                var orderedCursor = btable.OpenCursor(1);

                foreach (var aliasQuery in aliases)
                {
                    if (orderedCursor.IdxEqual(new IdxSsl1(aliasQuery, sort, date)))
                    {
                        var balance = FromCursor(orderedCursor);
                        result[aliasQuery] = balance;
                        continue;
                    }

                    // Without an exact match, the cursor walks backward from where the failed seek
                    // left it. prev remembers the last record seen with matching alias and sort
                    // but dated after date.
                    IBalance prev = null;
                    while (orderedCursor.Previous())
                    {
                        var balanceClose = FromCursor(orderedCursor);
                        // Leaving the alias/sort run ends the walk. If later-dated balances were
                        // passed, prev holds the last of them and becomes the answer. For example,
                        // with records 12 Mar and 10 Mar walked in that order for a query of 7
                        // Mar, 10 Mar is returned.
                        if (balanceClose.Alias != aliasQuery || balanceClose.Sort != sort)
                        {
                            if (prev != null)
                            {
                                result[aliasQuery] = prev;
                                break;
                            }
                            // No matching record was passed, so the code seeks the first record of
                            // this alias and sort from DateTime.MinValue. It takes that record
                            // only if the seek really landed inside that run.
                            if (orderedCursor.IdxGreaterOrEqual(new IdxSsl1(aliasQuery, sort, DateTime.MinValue)))
                            { //select first by date:
                                balanceClose = FromCursor(orderedCursor);
                                if (balanceClose.Alias == aliasQuery && balanceClose.Sort == sort)
                                {
                                    result[aliasQuery] = balanceClose;
                                }
                                else //really no matching balance
                                {
                                    result[aliasQuery] = null;
                                }
                            }
                            else
                            {
                                result[aliasQuery] = null;
                            }
                            break;
                        }
                        // The first record at or before date met while walking back is the closest
                        // earlier balance.
                        if (balanceClose.Datum <= date)
                        {
                            result[aliasQuery] = balanceClose;
                            break;
                        }
                        //if none of both match, continue searching in the past for closest but less than pattern
                        prev = balanceClose;
                        
                        // Cancellation is checked per step here and per alias below; the exception
                        // leaves the method and the partial result is dropped.
                        cancelToken.ThrowIfCancellationRequested();
                    }

                    // Covers the walk reaching the start of the table, where Previous returns
                    // false before any branch set a value.
                    if (!result.ContainsKey(aliasQuery))
                    {
                        result[aliasQuery] = null;
                    }
                    cancelToken.ThrowIfCancellationRequested();
                }
            }
            return result;
        }


        /// <summary>
        /// Finds the nearest "B" balance date strictly after (forward) or before (backward)
        /// currentDate over all given aliases. Each alias adds at most one candidate to a sorted
        /// set. Forward returns the smallest candidate and backward the largest, so candidates 3
        /// Mar and 8 Mar give 3 Mar forward and 8 Mar backward. An empty alias list or no
        /// candidates gives null.
        /// </summary>
        public DateTime? StepBuDate(IEnumerable<string> aliases, DateTime currentDate, bool forward)
        {
            using (var db = DatabaseConnector.Get())
            using (var btable = db?.OpenTable(40000))
            {
                if (btable == null) return null;

                var orderedCursor = btable.OpenCursor(1);
                var resultList = new SortedSet<DateTime>();

                if (forward)
                {
                    //check every account for its next balance
                    foreach (var alias in aliases)
                    {
                        // Scans forward from the first key at or after this alias's record for
                        // currentDate; a record dated exactly currentDate is passed over because
                        // only a later date counts.
                        if (orderedCursor.IdxGreaterOrEqual(new IdxSsl1(alias, "B", currentDate)))
                        {
                            do
                            {
                                if (orderedCursor.GetString(40000) != alias || orderedCursor.GetString(40001) != "B") //other account-> no more balances in the selection!
                                    break;
                                DateTime thisDate = orderedCursor.GetDateTime(40003);
                                if (thisDate > currentDate)
                                {
                                    resultList.Add(thisDate);
                                    break;//no need to check further balances
                                }
                            } while (orderedCursor.Next());
                        }
                    }
                }
                else //search backwards
                {
                    foreach (var alias in aliases)
                    {
                        // The result of IdxEqual is ignored; either way the backward walk starts
                        // where the seek left the cursor.
                        orderedCursor.IdxEqual(new IdxSsl1(alias, "B", currentDate));

                        //cursor will either point on first balance of account with current date or with greater date!
                        //-> search backwards
                        while (orderedCursor.Previous())
                        {
                            if (orderedCursor.GetString(40000) != alias || orderedCursor.GetString(40001) != "B") //other account!
                                break;
                            DateTime thisDate = orderedCursor.GetDateTime(40003);
                            if (thisDate < currentDate)
                            {
                                resultList.Add(thisDate);
                                break;//no need to check further balances
                            }
                        }
                    }
                }
                
                // The "as DateTime?" cast gives the conditional a nullable type, so the null
                // branch compiles.
                return resultList.Any() ? (forward ? resultList.First() as DateTime?: resultList.Last()) : null;
            }
        }

     
        /// <summary>
        /// Moves the "V" balance on balanceDate, or the first one after it, to a new start value
        /// and adds the same difference to every later "V" balance of the alias. Example: first
        /// start 100 and newStartBalance 150 give a difference of 50, so a later record with start
        /// 200 and end 180 becomes 250 and 230. A zero difference stops before any write.
        /// </summary>
        public void ChangeVaBalance(string alias, DateTime balanceDate, decimal newStartBalance)
        {
            using (var db = DatabaseConnector.Get())
            using (var btable = db?.OpenTable(40000))
            {
                if (btable == null) return;
                var cursor = btable.OpenCursor(1);

                // resetutmost marks that the difference is not yet computed; balanceBackup holds
                // that difference, taken from the first qualifying record only.
                bool resetutmost = true;
                decimal balanceBackup = 0.0M;
                
                //step only through this users balances:
                if (cursor.IdxGreaterOrEqual(new IdxSsl1(alias, "V", balanceDate)))
                {
                    do
                    {
                        if (cursor.GetString(40000) != alias)
                            break;
                        if (cursor.GetString(40001) != "V")
                            break;
                        if (cursor.GetDateTime(40003) >= balanceDate)
                        {
                            var balance = FromCursor(cursor);
                            
                            if(resetutmost){ //actual change;
                                resetutmost = false;
                                balanceBackup = newStartBalance - balance.StartSldAsDecimal;
                                if (balanceBackup == 0.0M)
                                {
                                    break;
                                }
                            }
                            decimal newStartSaldo = balance.StartSldAsDecimal + balanceBackup;
                            decimal newEndSaldo = balance.EndSldAsDecimal + balanceBackup;

                            // Each amount is stored as a magnitude plus a sign character, "-" for
                            // negative and "+" otherwise; a new end of -30 is written as 30 with
                            // "-".
                            string newStartSH = newStartSaldo < 0 ? "-" : "+";
                            string newEndSH = newEndSaldo < 0 ? "-" : "+";
                            
                            cursor.SetDecimal(40006, Math.Abs(newStartSaldo)); //StartSldStr
                            cursor.SetString(40007,newStartSH); //StartSH
                            cursor.SetDecimal(40008, Math.Abs(newEndSaldo)); //EndSldStr
                            cursor.SetString(40009, newEndSH);//EndSH
                            cursor.Update();
                        }
                    } while(cursor.Next());
                }
            }
        }

        /// <summary>
        /// Collects all balances of one alias and type by walking index 1 backward, so they come
        /// out in reverse index order. IdxEqual with DateTime.MaxValue adds a record only if one is
        /// stored with that exact date; the walk then starts wherever the seek left the cursor.
        /// </summary>
        public IEnumerable<IBalance> GetBalancesByAliasAndType(string alias, string type, CancellationToken cancelToken = default(CancellationToken))
        {
            var result = new List<IBalance>();
            using (var db = DatabaseConnector.Get())
            using (var btable = db?.OpenTable(40000))
            {
                if (btable == null) return result;

                ICursor cursor = btable.OpenCursor(1);

                if (cursor.IdxEqual(new IdxSsl1(alias, type, DateTime.MaxValue)))
                    result.Add(FromCursor(cursor));

                // The walk stops at the first record of another alias or type, so finding no match
                // gives an empty list.
                while (cursor.Previous())
                {
                    cancelToken.ThrowIfCancellationRequested();

                    if (cursor.GetString(40000) != alias) //other acccount!
                        break;
                    if (cursor.GetString(40001) != type) //other type
                        break;
                    result.Add(FromCursor(cursor));
                }
                
                return result;
            }
        }

        public int Ident => ident;

        public IEnumerable<IBalance> GetAll(CancellationToken cancelToken = default(CancellationToken))
        {
            return DatabaseConnector.OpenCursor(Ident, cancelToken).Select(FromCursor);
        }

        public IBalance GetByPK(string alias, string sort, DateTime datum)
        {
            // The count: 1 argument limits the read to one row, so SingleOrDefault returns that
            // balance or null.
            return DatabaseConnector.OpenCursor(Ident, IndexNumber: 1, whereVariables: new IdxSsl1(alias, sort, datum), count: 1).Select(FromCursor).SingleOrDefault();
        }

        public bool Delete(IBalance data)
        {
            // Deletes only the first row matching the full key and returns false when none
            // matches.
            foreach (var cursor in DatabaseConnector.OpenCursor(Ident, IndexNumber: 1, whereVariables: new IdxSsl1(data.Alias, data.Sort, data.Datum)))
            {
                return cursor.Delete();
            }

            return false;
        }

        public bool Update(IBalance data)
        {
            // An existing row with the same alias, sort and date is overwritten; otherwise the
            // block below writes the data as a new row.
            foreach (var cursor in DatabaseConnector.OpenCursor(Ident, IndexNumber: 1, whereVariables: new IdxSsl1(data.Alias, data.Sort, data.Datum)))
            {
                ToCursor(cursor, data);
                return cursor.Update();
            }

            using (var db = DatabaseConnector.Get())
            using (var tbl = db?.OpenTable(Ident))
            {
                if (tbl == null) return false;
                var cursor = tbl.OpenCursor(1);
                // On the insert path a fresh cursor is moved to Top and cleared before ToCursor
                // fills every field and Update saves it.
                cursor.Top();
                cursor.Clear();

                ToCursor(cursor, data);
                return cursor.Update();
            }
        }

        public IBalance Create()
        {
            return new Balance();
        }

        /// <summary>
        /// These field ids must stay in step with ToCursor and with the index key fields 40000,
        /// 40001 and 40003.
        /// </summary>
        public IBalance FromCursor(ICursor c)
        {
            return new Balance
            {
                Alias = c.GetString(40000),
                Sort = c.GetString(40001),
                AuszugsNr = c.GetInt(40002),
                Datum = c.GetDateTime(40003),
                SumHaben = c.GetDecimal(40004),
                SumSoll = c.GetDecimal(40005),
                StartSld = c.GetDecimal(40006),
                StartSH = c.GetString(40007),
                EndSld = c.GetDecimal(40008),
                EndSH = c.GetString(40009),
                Typ = c.GetInt(40010),
                WKZ = c.GetString(40011),
                BLZ = c.GetInt(40012),
                KontoNr = c.GetLong(40013)
            };
        }

        /// <summary>
        /// Writes all fourteen fields, key fields included, so Update through this cursor rewrites
        /// the whole record.
        /// </summary>
        private void ToCursor(ICursor c, IBalance from)
        {
            c.SetString(40000, from.Alias);
            c.SetString(40001, from.Sort);
            c.SetInt(40002, from.AuszugsNr);
            c.SetDateTime(40003, from.Datum);
            c.SetDecimal(40004, from.SumHaben);
            c.SetDecimal(40005, from.SumSoll);
            c.SetDecimal(40006, from.StartSld);
            c.SetString(40007, from.StartSH);
            c.SetDecimal(40008, from.EndSld);
            c.SetString(40009, from.EndSH);
            c.SetInt(40010, from.Typ);
            c.SetString(40011, from.WKZ);
            c.SetInt(40012, from.BLZ);
            c.SetLong(40013, from.KontoNr);
        }
    }
}
