/*
 * Loads and stores applicant account records in database table 12000. FromCursor maps each row to
 * an ApplicantAccount and ToCursor writes one back. Reads either go through
 * DatabaseConnector.OpenCursor, whose cursors are mapped with Select and filtered with LINQ, or
 * open the table directly and walk a cursor along an index. GetByAlias, GetByPK, Delete and Update
 * find a record by alias through the nested IdxFko1 key. Update inserts a new row when no record
 * has that alias. The nested IdxFkoN classes build search keys for the table's numbered indexes.
 */
namespace ProfiCash.Services
{
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.Services;
    using ProfiCash.Interfaces.Services.Database;
    using ProfiCash.Models;
    using ProfiCash.Services.Database;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public class ApplicantAccountService : Service, IApplicantAccountService
    {
        private IBalanceService balanceService;
        /// <summary>
        /// Table identifier returned by Ident and passed to every OpenCursor and OpenTable call
        /// here; it is protected and not readonly, so a derived class can change it.
        /// </summary>
        protected int ident = 12000;

        public ApplicantAccountService(IBalanceService balanceService)
        {
            this.balanceService = balanceService;
        }

        /// <summary>
        /// Builds the distinct Kategorie values with GroupBy over a full scan, in first-seen order.
        /// If no account has an empty category, an empty entry is added at the end, so the result
        /// always offers one; for categories "A","B" it returns "A","B","".
        /// </summary>
        public IEnumerable<string> GetAllCategories()
        {
            var result = GetAll().GroupBy(x => x.Kategorie).Select(x => x.Key).ToList();
            if (!result.Contains(string.Empty))
            {
                result.Add(string.Empty);
            }
            return result;
        }

        /// <summary>
        /// Distinct aliases from a full scan, in the order each first appears.
        /// </summary>
        public IEnumerable<string> GetAllAlias()
        {
            return GetAll().GroupBy(x => x.Alias).Select(x => x.Key).ToArray();
        }

        public IApplicantAccount GetByAlias(string alias)
        {
            // Looks up through index 1 with the alias-only key, as GetByPK does.
            var result = DatabaseConnector.OpenCursor(Ident, 1, 1, 0, false, new IdxFko1(alias), QueryOperator.Equal)
                                        .Select(FromCursor)
                                        .SingleOrDefault();
            // The row is returned only if its stored Alias equals the requested one under
            // string.Equals, which is ordinal and case-sensitive. Otherwise the result is null. So
            // a row the index lookup yields whose alias differs in any character comes back as
            // null here, while GetByPK would return it.
            return result != null && Equals(result.Alias, alias) ? result : null;
        }

        /// <summary>
        /// Reuses one connection and one cursor for the whole list. Aliases without a row are
        /// skipped, so the result can be shorter than the input. Results follow input order, and a
        /// repeated alias yields the record twice. Cancellation is checked after each alias and
        /// throws, discarding what was collected.
        /// </summary>
        public IEnumerable<IApplicantAccount> GetByAliases(IEnumerable<string> aliases, CancellationToken cancelToken = default)
        {
            var result = new List<IApplicantAccount>();
            using (var database = DatabaseConnector.Get())
            using (var table = database?.OpenTable(Ident))
            {
                // DatabaseConnector.Get or OpenTable may give null (hence the ?.), and then the
                // result is empty rather than an exception.
                if (table == null)
                {
                    return Enumerable.Empty<IApplicantAccount>();
                }

                var c = table.OpenCursor();
                foreach (var alias in aliases)
                {
                    if (c.IdxEqual(new IdxFko1(alias)))
                    {
                        result.Add(FromCursor(c));
                    }

                    cancelToken.ThrowIfCancellationRequested();
                }
            }

            return result;
        }

        /// <summary>
        /// An iterator, so nothing runs until enumeration starts. The connection and table stay
        /// open until the loop ends or the enumerator is disposed.
        /// </summary>
        public IEnumerable<IApplicantAccount> GetByKtoArt(string KtoArt, CancellationToken cancelToken = default)
        {
            using (var db = DatabaseConnector.Get())
            using (var table = db?.OpenTable(Ident))
            {
                if (table == null)
                {
                    yield break;
                }

                var c = table.OpenCursor(8);
                // Seeks to the first key at or above (KtoArt, 0, ""), the lowest possible nr and
                // alias, so the cursor lands on the first row of this account type in index 8
                // order.
                var found = c.IdxGreaterOrEqual(new IdxFko8(KtoArt, 0, string.Empty));

                // Index 8 sorts by account type first, so rows of one type are contiguous and the
                // loop stops at the first row of another type. With types "10" and "20", asking
                // for "10" reads every "10" row and stops at the first "20".
                while (found && c.GetString(NumDesc.tnrAPKtoArt) == KtoArt)
                {
                    yield return FromCursor(c);
                    found = c.Next();
                    cancelToken.ThrowIfCancellationRequested();
                }
            }
        }

        /// <summary>
        /// Returns an unsaved account with only Alias set.
        /// </summary>
        public IApplicantAccount GetNullObject(string text)
        {
            return new ApplicantAccount { Alias = text };
        }

        /// <summary>
        /// The account is not stored until it is passed to Update.
        /// </summary>
        public IApplicantAccount GetNew(string alias, long ktoNr, int blz)
        {
            return new ApplicantAccount { Alias = alias, KtoNr = ktoNr, BLZ = blz };
        }

        /// <summary>
        /// A null or empty category returns every account as a lazy sequence. Any other value
        /// returns an array of accounts whose Kategorie matches exactly. So "" returns all
        /// accounts, not only those without a category.
        /// </summary>
        public IEnumerable<IApplicantAccount> GetByCategory(string category)
        {
            if (!string.IsNullOrEmpty(category))
            {
                var result = GetAll()
                            .Where(x => x.Kategorie.Equals(category))
                            .ToArray();

                return result;
            }
            return GetAll();
        }

        /// <summary>
        /// Opens a cursor on index 5 without a key value. It drops accounts flagged OhneZV and
        /// those whose WKZ differs from wkz, which is compared ordinally, then orders by Nr. The
        /// query is lazy, and OrderBy reads every matching row on first enumeration.
        /// </summary>
        public IEnumerable<IApplicantAccount> GetAll4PaymentOrders(string wkz = "EUR")
        {
            return DatabaseConnector.OpenCursor(Ident, 5, -1, 0, false, null, QueryOperator.Equal)
                                .Select(FromCursor)
                                .Where(account => !account.OhneZV && account.WKZ == wkz)
                                .OrderBy(account => account.Nr);
        }

        /// <summary>
        /// Lazy scan that leaves out accounts of type "80"; the token is handed to OpenCursor.
        /// </summary>
        public IEnumerable<IApplicantAccount> GetAll4AccountList(CancellationToken cancelToken = default)
        {
            return DatabaseConnector.OpenCursor(Ident, cancelToken)
                                .Select(FromCursor)
                                .Where(account => account.KtoArt != "80");
        }

        /// <summary>
        /// Scans the table and returns the first account with this number, ignoring BLZ and
        /// currency. If two banks share an account number, the one met first wins; null when none
        /// matches.
        /// </summary>
        public IApplicantAccount GetAccountByKtoNr(long ktoNr)
        {
            return DatabaseConnector.OpenCursor(Ident)
                                .Select(FromCursor)
                                .Where(account => account.KtoNr == ktoNr)
                                .FirstOrDefault();
        }
        /// <summary>
        /// iban must not be null, since Equals is called on it. The match is exact and
        /// case-sensitive, so spacing and letter case must be as stored.
        /// </summary>
        public IApplicantAccount GetAccountByIban(string iban)
        {
            return DatabaseConnector.OpenCursor(Ident)
                                .Select(FromCursor)
                                .Where(account => iban.Equals(account.IBAN))
                                .FirstOrDefault();
        }
        public int Ident
        {
            get
            {
                return ident;
            }
        }

        /// <summary>
        /// Lazy: every enumeration opens a new cursor and reads the table again.
        /// </summary>
        public IEnumerable<IApplicantAccount> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector.OpenCursor(this.Ident, cancelToken).Select(FromCursor);
        }

        /// <summary>
        /// SingleOrDefault returns null when no row matches and throws when more than one does.
        /// Unlike GetByAlias, the returned alias is not compared again.
        /// </summary>
        public IApplicantAccount GetByPK(string alias)
        {
            return DatabaseConnector.OpenCursor(this.Ident, 1, 1, 0, false, new IdxFko1(alias), QueryOperator.Equal)
                                .Select(FromCursor)
                                .SingleOrDefault();
        }

        /// <summary>
        /// Returns from inside the loop, so at most one row is deleted. The result is that of
        /// cursor.Delete, or false when no row has data.Alias.
        /// </summary>
        public bool Delete(IApplicantAccount data)
        {
            foreach (var cursor in DatabaseConnector.OpenCursor(Ident, 1,1,0, false, new IdxFko1(data.Alias), QueryOperator.Equal))
            {
                return cursor.Delete();
            }

            return false;
        }

        /// <summary>
        /// Acts as an upsert keyed on data.Alias. An existing row is overwritten with every field
        /// and saved. Because the lookup uses the new alias, changing Alias and calling Update adds
        /// a second row and leaves the old one in place.
        /// </summary>
        public bool Update(IApplicantAccount data)
        {
            foreach (var c in DatabaseConnector.OpenCursor(Ident, 1,1,0, false, new IdxFko1(data.Alias), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }

            // Insert path, reached only when no row has the alias.
            using (var database = DatabaseConnector.Get())
            using (var table = database?.OpenTable(Ident))
            {
                if (table == null)
                {
                    return false;
                }

                var c = table.OpenCursor();
                // Top(0) and Clear run before ToCursor, so this Update writes from a reset cursor
                // rather than a row found by key. The result is false when the table cannot be
                // opened.
                c.Top(0);
                c.Clear();
                ToCursor(c, data);
                return c.Update();
            }

        }

        public IApplicantAccount Create()
        {
            return new ApplicantAccount();
        }

        /// <summary>
        /// Reads the current cursor row into a new ApplicantAccount. It is public so OpenCursor
        /// results can be mapped with Select. It mirrors ToCursor field by field; a column added to
        /// one and not the other is lost on a round trip.
        /// </summary>
        public IApplicantAccount FromCursor(ICursor c)
        {
            return new ApplicantAccount
            {
                Alias = c.GetString(NumDesc.tnrAPAlias),
                Nr = c.GetInt(NumDesc.tnrAPNr),
                BLZ = c.GetInt(NumDesc.tnrAPBLZ),
                KtoNr = c.GetLong(NumDesc.tnrAPKtoNr),
                Inhaber = c.GetString(NumDesc.tnrAPInhaber),
                Zusatz = c.GetString(NumDesc.tnrAPZusatz),
                Fibu = c.GetString(NumDesc.tnrAPFibu),
                Zv = c.GetLong(NumDesc.tnrAPZV),
                Ums = c.GetLong(NumDesc.tnrAPUms),
                Reg = c.GetInt(NumDesc.tnrAPReg),
                Rpf = c.GetString(NumDesc.tnrAPRpf),
                PIN = c.GetString(NumDesc.tnrAPPIN),
                PIN2 = c.GetString(NumDesc.tnrAPPIN2),
                Kndnr = c.GetString(NumDesc.tnrAPKndNr),
                Filiale = c.GetString(NumDesc.tnrAPFilial),
                Swift = c.GetString(NumDesc.tnrAPSwift),
                Untschr = c.GetString(NumDesc.tnrAPUntschr),
                Bpd = c.GetString(NumDesc.tnrAPBPD),
                Frei2 =c.GetInt(NumDesc.tnrAPFrei2),
                SammlerNr = c.GetInt(NumDesc.tnrAPSammlerNr),
                DatName = c.GetString(NumDesc.tnrAPDatName),
                KtoArt = c.GetString(NumDesc.tnrAPKtoArt),
                Geldkenn = c.GetLong(NumDesc.tnrAPGeldkenn),
                ManBu = c.GetBool(NumDesc.tnrAPManBu),
                WKZ = c.GetString(NumDesc.tnrAPWKZ),
                CATServer = c.GetBool(NumDesc.tnrAPCAT_Server),
                Adr2 = c.GetString(NumDesc.tnrAPAdr2),
                Adr3 = c.GetString(NumDesc.tnrAPAdr3),
                IBAN = c.GetString(NumDesc.tnrAPIBAN),
                BIC = c.GetString(NumDesc.tnrAPBIC),
                SEPALSID = c.GetString(NumDesc.tnrAPSEPALsId),
                OhneZV = c.GetBool(NumDesc.tnrAPOhneZV),
                OhneAZV = c.GetBool(NumDesc.tnrAPOhneAZV),
                Kategorie = c.GetString(NumDesc.tnrAPKategorie),
                SEPAeinzel = c.GetBool(NumDesc.tnrAPSEPAeinzel),
                FrmNummer = c.GetInt(NumDesc.tnrAPFormNummer),
                CAMT = c.GetBool(NumDesc.tnrAPCAMT),
                KndNrAZV = c.GetLong(NumDesc.tnrAPKndNrAZV),
                CM_Gruppe= c.GetString(NumDesc.tnrAPCM_Gruppe),
                CM_Sockel= c.GetDecimal(NumDesc.tnrAPCM_Sockel),
                CM_Sock_SH= c.GetString(NumDesc.tnrAPCM_Sock_SH),
                CM_SMax= c.GetDecimal(NumDesc.tnrAPCM_SMax),
                CM_SMax_SH= c.GetString(NumDesc.tnrAPCM_SMax_SH),
                CM_Kredit= c.GetDecimal(NumDesc.tnrAPCM_Kredit),
                CM_Kred_SH= c.GetString(NumDesc.tnrAPCM_Kred_SH),
                CM_TxtSchl= c.GetString(NumDesc.tnrAPCM_TxtSchl),
                CM_Verf= c.GetInt(NumDesc.tnrAPCM_Verf),
                CMM_Ziel= c.GetBool(NumDesc.tnrAPCMM_Ziel),
                CM_Zweck= c.GetString(NumDesc.tnrAPCM_Zweck),
                IP_ZUL=c.GetBool(NumDesc.tnrAPIP_ZUL),
                SIP_EXC= c.GetBool(NumDesc.tnrAPSIP_EXC),
                VOP=c.GetBool(NumDesc.tnrAPVOP),
            };
        }

        /// <summary>
        /// Only fills the cursor's fields; nothing is saved until the caller invokes Update on the
        /// cursor. Alias is written as well, which is why Update can insert a complete new row.
        /// </summary>
        private void ToCursor(ICursor c, IApplicantAccount from)
        {
            c.SetString(NumDesc.tnrAPAlias,from.Alias);
            c.SetInt(NumDesc.tnrAPNr,from.Nr);
            c.SetInt(NumDesc.tnrAPBLZ,from.BLZ);
            c.SetLong(NumDesc.tnrAPKtoNr,from.KtoNr);
            c.SetString(NumDesc.tnrAPInhaber,from.Inhaber);
            c.SetString(NumDesc.tnrAPZusatz,from.Zusatz);
            c.SetString(NumDesc.tnrAPFibu,from.Fibu);
            c.SetLong(NumDesc.tnrAPZV,from.Zv);
            c.SetLong(NumDesc.tnrAPUms, from.Ums);
            c.SetInt(NumDesc.tnrAPReg,from.Reg);
            c.SetString(NumDesc.tnrAPRpf, from.Rpf);
            c.SetString(NumDesc.tnrAPPIN, from.PIN);
            c.SetString(NumDesc.tnrAPPIN2, from.PIN2);
            c.SetString(NumDesc.tnrAPKndNr, from.Kndnr);
            c.SetString(NumDesc.tnrAPFilial, from.Filiale);
            c.SetString(NumDesc.tnrAPSwift, from.Swift);
            c.SetString(NumDesc.tnrAPUntschr, from.Untschr);
            c.SetString(NumDesc.tnrAPBPD, from.Bpd);
            c.SetInt(NumDesc.tnrAPFrei2, from.Frei2);
            c.SetInt(NumDesc.tnrAPSammlerNr, from.SammlerNr);
            c.SetString(NumDesc.tnrAPDatName, from.DatName);
            c.SetString(NumDesc.tnrAPKtoArt,from.KtoArt);
            c.SetLong(NumDesc.tnrAPGeldkenn, from.Geldkenn);
            c.SetBool(NumDesc.tnrAPManBu , from.ManBu);
            c.SetString(NumDesc.tnrAPWKZ, from.WKZ);
            c.SetBool(NumDesc.tnrAPCAT_Server, from.CATServer);
            c.SetString(NumDesc.tnrAPAdr2, from.Adr2);
            c.SetString(NumDesc.tnrAPAdr3, from.Adr3);
            c.SetString(NumDesc.tnrAPIBAN, from.IBAN);
            c.SetString(NumDesc.tnrAPBIC, from.BIC);
            c.SetString(NumDesc.tnrAPSEPALsId, from.SEPALSID);
            c.SetBool(NumDesc.tnrAPOhneZV, from.OhneZV);
            c.SetBool(NumDesc.tnrAPOhneAZV, from.OhneAZV);
            c.SetString(NumDesc.tnrAPKategorie, from.Kategorie);
            c.SetBool(NumDesc.tnrAPSEPAeinzel, from.SEPAeinzel);
            c.SetInt(NumDesc.tnrAPFormNummer, from.FrmNummer);
            c.SetBool(NumDesc.tnrAPCAMT, from.CAMT);
            c.SetLong(NumDesc.tnrAPKndNrAZV, from.KndNrAZV);
            c.SetString(NumDesc.tnrAPCM_Gruppe, from.CM_Gruppe);
            c.SetDecimal(NumDesc.tnrAPCM_Sockel,from.CM_Sockel);
            c.SetString(NumDesc.tnrAPCM_Sock_SH, from.CM_Sock_SH);
            c.SetDecimal(NumDesc.tnrAPCM_SMax, from.CM_SMax);
            c.SetString(NumDesc.tnrAPCM_SMax_SH, from.CM_SMax_SH);
            c.SetDecimal(NumDesc.tnrAPCM_Kredit, from.CM_Kredit);
            c.SetString(NumDesc.tnrAPCM_Kred_SH, from.CM_Kred_SH);
            c.SetString(NumDesc.tnrAPCM_TxtSchl, from.CM_TxtSchl);
            c.SetInt(NumDesc.tnrAPCM_Verf, from.CM_Verf);
            c.SetBool(NumDesc.tnrAPCMM_Ziel,from.CMM_Ziel);
            c.SetString(NumDesc.tnrAPCM_Zweck, from.CM_Zweck);
            c.SetBool(NumDesc.tnrAPIP_ZUL, from.IP_ZUL);
            c.SetBool(NumDesc.tnrAPSIP_EXC, from.SIP_EXC);
            c.SetBool(NumDesc.tnrAPVOP, from.VOP);
        }


        /// <summary>
        /// Each key class passes its index number and then one further number per key part, and
        /// StoreValues receives the values in that same order. A search or seek uses the key object
        /// for the index it names.
        /// </summary>
        public class IdxFko0 : Index
        {
            public IdxFko0(string alias) : base(0, 12000)
            {
                StoreValues(alias);
            }
        }

        /// <summary>
        /// The alias key used by GetByAlias, GetByPK, GetByAliases, Delete and Update.
        /// </summary>
        public class IdxFko1 : Index
        {
            public IdxFko1(string alias) : base(1, 12000)
            {
                StoreValues(alias);
            }
        }

        /// <summary>
        /// IdxFko2, IdxFko5 and IdxFko12 list the same numbers and differ only in index number, so
        /// the class chosen decides which index is searched. GetAll4PaymentOrders opens index 5 by
        /// number rather than through IdxFko5.
        /// </summary>
        public class IdxFko2 : Index
        {
            public IdxFko2(int nr, string alias) : base(2, 12001, 12000)
            {
                StoreValues(nr, alias);
            }
        }

        /// <summary>
        /// IdxFko3 and IdxFko7 likewise share their part list, taking bank code, account number and
        /// currency in that order.
        /// </summary>
        public class IdxFko3 : Index
        {
            public IdxFko3(int blz, long ktonr, string wkz) : base(3, 12002, 12003, 12024)
            {
                StoreValues(blz, ktonr, wkz);
            }

        }

        public class IdxFko4 : Index
        {
            public IdxFko4(string alias) : base(4, 12000)
            {
                StoreValues(alias);
            }

        }

        public class IdxFko5 : Index
        {
            public IdxFko5(int nr, string alias) : base(5, 12001, 12000)
            {
                StoreValues(nr, alias);
            }

        }

        /// <summary>
        /// Key for index 6, led by category, then nr and alias.
        /// </summary>
        public class IdxFko6 : Index
        {
            public IdxFko6(string kategorie, int nr, string alias) : base(6, 12033, 12001, 12000)
            {
                StoreValues(kategorie, nr, alias);
            }

        }

        public class IdxFko7 : Index
        {
            public IdxFko7(int blz, long ktonr, string wkz) : base(7, 12002, 12003, 12024)
            {
                StoreValues(blz, ktonr, wkz);
            }

        }

        /// <summary>
        /// GetByKtoArt seeds this key with nr 0 and an empty alias as a lower bound, which relies
        /// on account type being the leading part.
        /// </summary>
        public class IdxFko8 : Index
        {
            public IdxFko8(string ktoart, int nr, string alias) : base(8, 12021, 12001, 12000)
            {
                StoreValues(ktoart, nr, alias);
            }

        }

        /// <summary>
        /// Parts run IBAN, currency, then nr, so a seek on IBAN alone has to supply lower bounds
        /// for the other two.
        /// </summary>
        public class IdxFko9 : Index
        {
            public IdxFko9(string iban, string wkz, int nr) : base(9, 12028, 12024, 12001)
            {
                StoreValues(iban, wkz,nr);
            }

        }

        /// <summary>
        /// Key for index 10, led by CM_Gruppe and then nr and alias.
        /// </summary>
        public class IdxFko10 : Index
        {
            public IdxFko10(string cm_gruppe, int nr, string alias) : base(10, 12038, 12001, 12000)
            {
                StoreValues(cm_gruppe, nr, alias);
            }
        }

        /// <summary>
        /// Same single alias part as IdxFko0, IdxFko1 and IdxFko4, on index 11.
        /// </summary>
        public class IdxFko11 : Index
        {
            public IdxFko11(string alias) : base(11, 12000)
            {
                StoreValues(alias);
            }

        }

        /// <summary>
        /// Same nr-then-alias parts as IdxFko2 and IdxFko5, on index 12.
        /// </summary>
        public class IdxFko12 : Index
        {
            public IdxFko12(int nr, string alias) : base(12, 12001, 12000)
            {
                StoreValues(nr, alias);
            }

        }
    }
}
