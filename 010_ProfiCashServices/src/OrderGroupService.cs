/*
 * Stores order groups in table 22000, each identified by an integer nr, and maps them to
 * OrderGroup models with a name, Zweck1 to Zweck14, WKZ, decimal, date, flag and text fields.
 * GetByPK, Delete and Update find a group through IdxGrp1 with QueryOperator.Equal on nr.
 * FromCursor and ToCursor copy all thirty-six fields, 22000 to 22035, in both directions. GetNew
 * builds a group in memory from a number and a name. GetAllWithEmpty puts a placeholder group with
 * number 0 ahead of the stored groups.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IOrderGroupService), IoCInstantiationType.MultiInstance)]
    public class OrderGroupService : Service, IOrderGroupService
    {
        /// <summary>
        /// Table number for GetAll, GetByPK, Delete and Update. The index and field numbers below
        /// are literals that do not follow this field.
        /// </summary>
        protected int ident = 22000;
        public int Ident
        {
            get { return ident; }
        }
        /// <summary>
        /// IdxGrp0 and IdxGrp1 both cover only nr and differ in index number. The lookups in this
        /// class use IdxGrp1 with cursor key 1.
        /// </summary>
        public class IdxGrp0 : Index
        {
            public IdxGrp0(int nr) : base(0,
                22000 /* nr */)
            {
                StoreValues(nr);
            }
        }
        public class IdxGrp1 : Index
        {
            public IdxGrp1(int nr) : base(1,
                22000 /* nr */)
            {
                StoreValues(nr);
            }
        }
        public class IdxGrp2 : Index
        {
            /// <summary>
            /// Orders by wkz (22016) first and nr second, so values go in as wkz, nr to line up
            /// with the field list given to base.
            /// </summary>
            public IdxGrp2(string wkz, int nr) : base(2,
                22016 /* wkz */,
                22000 /* nr */)
            {
                StoreValues(wkz, nr);
            }
        }

        /// <summary>
        /// returns all groups for Orders
        /// </summary>
        public IEnumerable<IOrderGroup> GetAll(CancellationToken cancelToken = default(CancellationToken))
        {
            // Select is deferred, so FromCursor runs per record only as the result is enumerated.
            IEnumerable<IOrderGroup> entries = DatabaseConnector.OpenCursor(ident, cancelToken)
                .Select(c => FromCursor(c));
            return entries;
        }


        /// <summary>
        /// returns the IOrderGroup with Nr
        /// </summary>
        public IOrderGroup GetByPK(int nr)
        {
            // Returns null if no group has this nr; SingleOrDefault throws
            // InvalidOperationException if more than one does.
            return DatabaseConnector.OpenCursor(
                table: ident,
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxGrp1(nr),
                qo: QueryOperator.Equal)
                .Select(c => FromCursor(c))
                .SingleOrDefault();
        }

        public bool Delete(IOrderGroup data)
        {
            // Only the first group with data.Nr is deleted; returns false when no group has that
            // number.
            foreach (ICursor c in DatabaseConnector.OpenCursor(
                table: ident, 
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxGrp1(data.Nr),
                qo: QueryOperator.Equal))
            {
                return c.Delete();
            }
            return false;
        }

        public bool Update(IOrderGroup data)
        {
            // The Nr in data is both the search key and a written value. Changing Nr on a loaded
            // group therefore leads to the fallback write below rather than renumbering the
            // existing group.
            foreach (ICursor c in DatabaseConnector.OpenCursor(
                table: ident, 
                key: 1, section: 1, top: 0, revOrder: false,
                index: new IdxGrp1(data.Nr),
                qo: QueryOperator.Equal))
            {
                ToCursor(c, data);
                return c.Update();
            }
            // Reached when no group has this nr: cursor 1 of a directly opened table is reset with
            // Top(0) and Clear before ToCursor fills it, so no values of another record remain.
            // Without a connector or table the result is false.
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

        public IOrderGroup Create()
        {
            return new ProfiCash.Models.OrderGroup()
            {
            };
        }
        /// <summary>
        /// Reads the fields of the record the cursor stands on. Each getter type must match the
        /// setter in ToCursor: GetDecimal for Betrag, Brutto, Skontopro, Skontoabs, Mwstpro and
        /// Mwstabs, GetDateTime for Beginn and Ende, and GetBool for Chk_Beginn.
        /// </summary>
        public IOrderGroup FromCursor(ICursor c)
        {
            //assign IOrderGroup members
            return new ProfiCash.Models.OrderGroup()
            {
                Nr = c.GetInt(22000 /* nr */),
                Name = c.GetString(22001 /* nname */),
                Zweck1 = c.GetString(22002 /* txt*/),
                Zweck2 = c.GetString(22003 /* txt_2 */),
                Zweck3 = c.GetString(22004 /* txt_3 */),
                Zweck4 = c.GetString(22005 /* txt_4 */),
                Zweck5 = c.GetString(22006 /* txt_5 */),
                Zweck6 = c.GetString(22007 /* txt_6 */),
                Zweck7 = c.GetString(22008 /* txt_7 */),
                Zweck8 = c.GetString(22009 /* txt_8 */),
                Zweck9 = c.GetString(22010 /* txt_9 */),
                Zweck10 = c.GetString(22011 /* txt_10 */),
                Zweck11 = c.GetString(22012 /* txt_11 */),
                Zweck12 = c.GetString(22013 /* txt_12 */),
                Zweck13 = c.GetString(22014 /* txt_13 */),
                Zweck14 = c.GetString(22015 /* txt_14 */),
                WKZ = c.GetString(22016 /* wkz */),
                Betrag = c.GetDecimal(22017 /* betrag */),
                Beginn = c.GetDateTime(22018 /* von_dat */),
                Ende = c.GetDateTime(22019 /* bis_dat */),
                Turnus = c.GetString(22020 /* ttt */),
                TxtSchl = c.GetString(22021 /* txt_schl */),
                Brutto = c.GetDecimal(22022 /* brut_to */),
                Skontopro = c.GetDecimal(22023 /* skontopro */),
                Skontoabs = c.GetDecimal(22024 /* skontoabs */),
                BelegNr = c.GetString(22025 /* belegnr */),
                Fibu = c.GetString(22026 /* fibukonto */),
                Mwstpro = c.GetDecimal(22027 /* mwstpro */),
                Mwstabs = c.GetDecimal(22028 /* mwstabs */),
                Kategorie = c.GetString(22029 /* kat */),
                UKategorie = c.GetString(22030 /* ukat */),
                Chk_Beginn = c.GetBool(22031 /* chk_beginn */),
                VerwSchl = c.GetString(22032 /* ganz_l_txt1 */),
                Referenz = c.GetString(22033 /* ganz_l_txt2 */),
                AAlias = c.GetString(22034 /* ganz_l_txt3 */),
                abweichKnd = c.GetString(22035 /* ganz_l_txt4 */),
            };
        }
        private void ToCursor(ICursor c, IOrderGroup from)
        {
            //assign ICursor members
            c.SetInt (22000 /* nr */, from.Nr);
            c.SetString (22001 /* nname */, from.Name);
            // Zweck1 to Zweck14 take the consecutive fields 22002 to 22015, so ZweckN goes to
            // 22001 plus N; for example, Zweck5 goes to 22006.
            c.SetString (22002 /* txt */, from.Zweck1);
            c.SetString (22003 /* txt_2 */, from.Zweck2);
            c.SetString (22004 /* txt_3 */, from.Zweck3);
            c.SetString (22005 /* txt_4 */, from.Zweck4);
            c.SetString (22006 /* txt_5 */, from.Zweck5);
            c.SetString (22007 /* txt_6 */, from.Zweck6);
            c.SetString (22008 /* txt_7 */, from.Zweck7);
            c.SetString (22009 /* txt_8 */, from.Zweck8);
            c.SetString (22010 /* txt_9 */, from.Zweck9);
            c.SetString (22011 /* txt_10 */, from.Zweck10);
            c.SetString (22012 /* txt_11 */, from.Zweck11);
            c.SetString (22013 /* txt_12 */, from.Zweck12);
            c.SetString (22014 /* txt_13 */, from.Zweck13);
            c.SetString (22015 /* txt_14 */, from.Zweck14);
            // Field 22016 is also the leading field of IdxGrp2, so the WKZ written here decides
            // where the group falls in that index.
            c.SetString (22016 /* wkz */, from.WKZ);
            c.SetDecimal (22017 /* betrag */, from.Betrag);
            c.SetDateTime (22018 /* von_dat */, from.Beginn);
            c.SetDateTime (22019 /* bis_dat */, from.Ende);
            c.SetString (22020 /* ttt */, from.Turnus);
            c.SetString (22021 /* txt_schl */, from.TxtSchl);
            c.SetDecimal (22022 /* brut_to */, from.Brutto);
            c.SetDecimal (22023 /* skontopro */, from.Skontopro);
            c.SetDecimal (22024 /* skontoabs */, from.Skontoabs);
            c.SetString (22025 /* belegnr */, from.BelegNr);
            c.SetString (22026 /* fibukonto */, from.Fibu);
            c.SetDecimal (22027 /* mwstpro */, from.Mwstpro);
            c.SetDecimal (22028 /* mwstabs */, from.Mwstabs);
            c.SetString (22029 /* kat */, from.Kategorie);
            c.SetString (22030 /* ukat */, from.UKategorie);
            c.SetBool (22031 /* chk_beginn */, from.Chk_Beginn);
            c.SetString (22032 /* ganz_l_txt1 */, from.VerwSchl);
            c.SetString (22033 /* ganz_l_txt2 */, from.Referenz);
            c.SetString (22034 /* ganz_l_txt3 */, from.AAlias);
            c.SetString (22035 /* ganz_l_txt4 */, from.abweichKnd);
        }

        /// <summary>
        /// The group exists only in memory; Update has to be called with it to store it.
        /// </summary>
        public IOrderGroup GetNew(int number, string name)
        {
            IOrderGroup group = Create();
            group.Name = name;
            group.Nr = number;
            return group;
        }

        public IEnumerable<IOrderGroup> GetAllWithEmpty(CancellationToken cancelToken = default)
        {
            // Placeholder group with Nr 0 and the name "keine". This method does not write it to
            // the table; it only places it first in the returned sequence.
            IOrderGroup emptyGroup = Create();
            emptyGroup.Nr = 0;
            emptyGroup.Name = "keine";
            IOrderGroup[] all = new IOrderGroup[1] { emptyGroup };
            // Concat keeps the result deferred. With stored groups 1 and 2, the caller gets 0
            // "keine", then 1, then 2, and FromCursor runs for stored groups only once enumeration
            // moves past the placeholder.
            IEnumerable<IOrderGroup> groups = GetAll();
            return all.Concat(groups);
        }
    }
}
