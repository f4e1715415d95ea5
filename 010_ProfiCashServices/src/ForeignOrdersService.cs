/*
 * Manages rows of table 82000 keyed by AufLfd, mapping each row to a ForeignOrders object through
 * FromCursor and back through ToCursor. GetAll and GetAllDueOrders stream the whole table; the
 * latter filters on field 82041 (AufNFael) before mapping. GetByPK, Delete and Update find one row
 * through index 1 on AufLfd, and Update writes through a fresh cursor when no row exists.
 * GetTypeAbbreviationFromOrder turns the numeric AufArt into a short label.
 * ForeignCustomerAccountsService reads GetAll to check whether an account is still referenced by
 * AufEmpId and AufLfdBan.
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
    [IoCRegistration(typeof(IForeignOrdersService))]
    public class ForeignOrdersService : Service, IForeignOrdersService
    {
        protected int ident = 82000;

        public IEnumerable<IForeignOrders> GetAllDueOrders(DateTime dueDate, CancellationToken cancelToken = default)
        {
            // The filter reads field 82041, which FromCursor maps to AufNFael, straight from the
            // cursor, so only matching rows are mapped. The comparison is inclusive: an order
            // dated exactly dueDate is returned. Every row of the table is still visited.
            return DatabaseConnector.OpenCursor(ident, cancelToken)
                .Where(x => x.GetDateTime(82041) <= dueDate)
                .Select(FromCursor);
        }

        public string GetTypeAbbreviationFromOrder(IForeignOrders order)
        {
            // A null, empty or non-numeric AufArt yields an empty string rather than a label.
            // int.TryParse with default settings accepts surrounding spaces and a sign, so " 3"
            // gives "SL" and "-1" falls to the default "S".
            if (!int.TryParse(order.AufArt, out int type))
                return string.Empty;

            switch (type)
            {
                case 1: return "SÜ";
                case 2:
                case 3: return "SL";
                case 13: return "EÜ";
                case 14: return "EÜ";
                // Type 15 is the only case that also looks at AufW1. An AufW1 of 2 gives "TS"; any
                // other value gives "TÜ".
                case 15:
                    if (order.AufW1 == 2) return "TS";
                    return "TÜ";
                case 0:
                case 10:
                case 11:
                    return "Ü";
                // Any number not listed, for example 7, yields "S".
                default:
                    return "S";
            }
        }

        public int Ident => ident;

        public IEnumerable<IForeignOrders> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector.OpenCursor(ident, cancelToken)
                .Select(FromCursor);
        }

        public IForeignOrders GetByPK(long auflfd)
        {
            // SingleOrDefault yields null when no order has this AufLfd and throws if the query
            // returns more than one.
            return DatabaseConnector.OpenCursor(ident, CursorType.Dynamic, 1, 0, false, new IdxAuf1(auflfd), QueryOperator.Equal)
                .Select(FromCursor)
                .SingleOrDefault();
        }

        public bool Delete(IForeignOrders data)
        {
            // The return inside the loop means at most the first match is deleted. With no match
            // the body is skipped and the method returns false.
            foreach (var c in DatabaseConnector.OpenCursor(ident, CursorType.Dynamic, 1, 0, false, new IdxAuf1(data.AufLfd), QueryOperator.Equal))
            {
                return c.Delete();
            }

            return false;
        }

        public bool Update(IForeignOrders data)
        {
            // The lookup uses data.AufLfd, so changing AufLfd does not renumber an existing order.
            // The old row stays, the new number is looked up, and if it is absent the code falls
            // to the fresh-cursor write below. The result is false when no table can be opened or
            // when the cursor's Update returns false.
            foreach (var c in DatabaseConnector.OpenCursor(ident, CursorType.Dynamic, 1, 0, false, new IdxAuf1(data.AufLfd), QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }

            using var db = DatabaseConnector.Get();
            using var table = db?.OpenTable(ident);
            if (table == null) return false;
            // Top(0) and Clear() are called on the new cursor before ToCursor fills all sixty
            // fields and Update writes them.
            ICursor c2 = table.OpenCursor(CursorType.Dynamic);
            c2.Top(0);
            c2.Clear();
            ToCursor(c2, data);
            return c2.Update();
        }

        public IForeignOrders Create()
        {
            return new ForeignOrders();
        }

        public IForeignOrders FromCursor(ICursor c)
        {
            // Sixty fields, ids 82000 to 82059 in order, are each read with the getter for the
            // property type: GetLong for AufLfd and AufKtoGeb, GetInt for AufLfdBan and GetDecimal
            // for AufBetr and the other decimals. ToCursor must list the same ids and types, or
            // values are lost or mistyped when the object is written back.
            return new ForeignOrders
            {
                AufLfd = c.GetLong(82000),
                AufAbsId = c.GetString(82001),
                AufEmpId = c.GetString(82002),
                AufEmpSw = c.GetString(82003),
                AufEmpKt = c.GetString(82004),
                AufFaell = c.GetDateTime(82005),
                AufArt = c.GetString(82006),
                AufZusa = c.GetString(82007),
                AufBetr = c.GetDecimal(82008),
                AufKurs = c.GetDecimal(82009),
                AufGeb = c.GetDecimal(82010),
                AufNetto = c.GetDecimal(82011),
                AufZweck1 = c.GetString(82012),
                AufZweck2 = c.GetString(82013),
                AufZweck3 = c.GetString(82014),
                AufZweck4 = c.GetString(82015),
                AufDatAus1 = c.GetDateTime(82016),
                AufAbsRef = c.GetString(82017),
                AufTrCode = c.GetString(82018),
                AufDatRec1 = c.GetDateTime(82019),
                AufEmpRef = c.GetString(82020),
                AufDatAus2 = c.GetDateTime(82021),
                AufWkz = c.GetString(82022),
                AufMeldkz = c.GetBool(82023),
                AufMeldAnz = c.GetString(82024),
                AufNeu = c.GetString(82025),
                AufGebZuL = c.GetString(82026),
                AufW1 = c.GetInt(82027),
                AufW2 = c.GetInt(82028),
                AufW3 = c.GetInt(82029),
                AufW4 = c.GetInt(82030),
                AufWText = c.GetString(82031),
                AufOrd1 = c.GetString(82032),
                AufOrd2 = c.GetString(82033),
                AufLfdBan = c.GetInt(82034),
                AufRW1 = c.GetInt(82035),
                AufGrp = c.GetInt(82036),
                AufTurnus = c.GetString(82037),
                AufEnde = c.GetDateTime(82038),
                AufLAusf = c.GetDateTime(82039),
                AufBegin = c.GetDateTime(82040),
                AufNFael = c.GetDateTime(82041),
                AufAbr = c.GetBool(82042),
                AufEurGeg = c.GetDecimal(82043),
                AufStell = c.GetString(82044),
                AufKursEur = c.GetDecimal(82045),
                AufBetr95 = c.GetDecimal(82046),
                AufKurs95 = c.GetDecimal(82047),
                AufUPD = c.GetString(82048),
                AufBelegNr = c.GetString(82049),
                AufAbsIdGe = c.GetString(82050),
                AufKtoGeb = c.GetLong(82051),
                AufBLZGeb = c.GetInt(82052),
                AufWKZGeb = c.GetString(82053),
                AufHBCIkz = c.GetInt(82054),
                AufHBCIlkz = c.GetInt(82055),
                Ref_Auftr = c.GetString(82056),
                Ref_Mandat = c.GetString(82057),
                Dat_Mandat = c.GetDateTime(82058),
                LS_Art = c.GetInt(82059),
            };
        }

        private void ToCursor(ICursor c, IForeignOrders from)
        {
            // The key AufLfd is written as well, so the stored row always carries the number held
            // in data.
            c.SetLong(82000, from.AufLfd);
            c.SetString(82001, from.AufAbsId);
            c.SetString(82002, from.AufEmpId);
            c.SetString(82003, from.AufEmpSw);
            c.SetString(82004, from.AufEmpKt);
            c.SetDateTime(82005, from.AufFaell);
            c.SetString(82006, from.AufArt);
            c.SetString(82007, from.AufZusa);
            c.SetDecimal(82008, from.AufBetr);
            c.SetDecimal(82009, from.AufKurs);
            c.SetDecimal(82010, from.AufGeb);
            c.SetDecimal(82011, from.AufNetto);
            c.SetString(82012, from.AufZweck1);
            c.SetString(82013, from.AufZweck2);
            c.SetString(82014, from.AufZweck3);
            c.SetString(82015, from.AufZweck4);
            c.SetDateTime(82016, from.AufDatAus1);
            c.SetString(82017, from.AufAbsRef);
            c.SetString(82018, from.AufTrCode);
            c.SetDateTime(82019, from.AufDatRec1);
            c.SetString(82020, from.AufEmpRef);
            c.SetDateTime(82021, from.AufDatAus2);
            c.SetString(82022, from.AufWkz);
            c.SetBool(82023, from.AufMeldkz);
            c.SetString(82024, from.AufMeldAnz);
            c.SetString(82025, from.AufNeu);
            c.SetString(82026, from.AufGebZuL);
            c.SetInt(82027, from.AufW1);
            c.SetInt(82028, from.AufW2);
            c.SetInt(82029, from.AufW3);
            c.SetInt(82030, from.AufW4);
            c.SetString(82031, from.AufWText);
            c.SetString(82032, from.AufOrd1);
            c.SetString(82033, from.AufOrd2);
            c.SetInt(82034, from.AufLfdBan);
            c.SetInt(82035, from.AufRW1);
            c.SetInt(82036, from.AufGrp);
            c.SetString(82037, from.AufTurnus);
            c.SetDateTime(82038, from.AufEnde);
            c.SetDateTime(82039, from.AufLAusf);
            c.SetDateTime(82040, from.AufBegin);
            c.SetDateTime(82041, from.AufNFael);
            c.SetBool(82042, from.AufAbr);
            c.SetDecimal(82043, from.AufEurGeg);
            c.SetString(82044, from.AufStell);
            c.SetDecimal(82045, from.AufKursEur);
            c.SetDecimal(82046, from.AufBetr95);
            c.SetDecimal(82047, from.AufKurs95);
            c.SetString(82048, from.AufUPD);
            c.SetString(82049, from.AufBelegNr);
            c.SetString(82050, from.AufAbsIdGe);
            c.SetLong(82051, from.AufKtoGeb);
            c.SetInt(82052, from.AufBLZGeb);
            c.SetString(82053, from.AufWKZGeb);
            c.SetInt(82054, from.AufHBCIkz);
            c.SetInt(82055, from.AufHBCIlkz);
            c.SetString(82056, from.Ref_Auftr);
            c.SetString(82057, from.Ref_Mandat);
            c.SetDateTime(82058, from.Dat_Mandat);
            c.SetInt(82059, from.LS_Art);
        }

        /// <summary>
        /// IdxAuf0 and IdxAuf1 key the same field 82000 and differ only in the index number. The
        /// lookups here use index 1.
        /// </summary>
        public class IdxAuf0: Index
        {
            public IdxAuf0(long auflfd): base(0, new[] {82000}) {StoreValues(auflfd);}
        }

        public class IdxAuf1: Index
        {
            public IdxAuf1(long auflfd): base(1, new[] {82000}) {StoreValues(auflfd);}
        }

        public class IdxAuf2: Index
        {
            /// <summary>
            /// Every composite index from IdxAuf2 to IdxAuf12 ends with field 82000 (AufLfd), so
            /// entries tied on the leading fields are ordered by AufLfd, and each constructor needs
            /// that value as well.
            /// </summary>
            public IdxAuf2(string aufabsid, string aufempid, int auflfdban, long auflfd): base(2, new[] {82001, 82002, 82034, 82000}) {StoreValues(aufabsid, aufempid, auflfdban, auflfd);}
        }

        public class IdxAuf3: Index
        {
            public IdxAuf3(string aufabsid, DateTime aufnfael, long auflfd): base(3, new[] {82001, 82041, 82000}) {StoreValues(aufabsid, aufnfael, auflfd);}
        }

        public class IdxAuf4: Index
        {
            public IdxAuf4(string aufempid, long auflfd): base(4, new[] {82002, 82000}) {StoreValues(aufempid, auflfd);}
        }

        public class IdxAuf5: Index
        {
            public IdxAuf5(string aufabsid, long auflfd): base(5, new[] {82001, 82000}) {StoreValues(aufabsid, auflfd);}
        }

        public class IdxAuf6: Index
        {
            public IdxAuf6(string aufempid, int auflfdban, long auflfd): base(6, new[] {82002, 82034, 82000}) {StoreValues(aufempid, auflfdban, auflfd);}
        }

        public class IdxAuf7: Index
        {
            public IdxAuf7(DateTime auffaell, long auflfd): base(7, new[] {82005, 82000}) {StoreValues(auffaell, auflfd);}
        }

        public class IdxAuf8: Index
        {
            public IdxAuf8(decimal aufbetr, long auflfd): base(8, new[] {82008, 82000}) {StoreValues(aufbetr, auflfd);}
        }

        public class IdxAuf9: Index
        {
            public IdxAuf9(string aufwkz, long auflfd): base(9, new[] {82022, 82000}) {StoreValues(aufwkz, auflfd);}
        }

        public class IdxAuf10: Index
        {
            public IdxAuf10(string aufbelegnr, long auflfd): base(10, new[] {82049, 82000}) {StoreValues(aufbelegnr, auflfd);}
        }

        public class IdxAuf11: Index
        {
            /// <summary>
            /// IdxAuf11 places AufHBCIkz between AufAbsId and the date AufNFael, and IdxAuf12
            /// places AufArt there as well. Within one AufAbsId, entries are therefore grouped by
            /// those values before the date.
            /// </summary>
            public IdxAuf11(string aufabsid, int aufhbcikz, DateTime aufnfael, long auflfd): base(11, new[] {82001, 82054, 82041, 82000}) {StoreValues(aufabsid, aufhbcikz, aufnfael, auflfd);}
        }

        public class IdxAuf12: Index
        {
            public IdxAuf12(string aufabsid, int aufhbcikz, string aufart, DateTime aufnfael, long auflfd): base(12, new[] {82001, 82054, 82006, 82041, 82000}) {StoreValues(aufabsid, aufhbcikz, aufart, aufnfael, auflfd);}
        }
    }
}
