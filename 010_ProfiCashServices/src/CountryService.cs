/*
 * Two services over lookup tables: CountryService maps rows to Country objects keyed by an integer
 * code, and CurrencyService maps rows to Currency objects keyed by a code string. Both follow the
 * same pattern. GetAll and GetByPK open cursors through DatabaseConnector and convert rows with
 * FromCursor, and Delete removes the first matching row. Update rewrites a found row or, when none
 * exists, opens the table and writes a new record through ToCursor. Each nested Idx class pairs an
 * index number with the key columns and values that OpenCursor searches by.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(ICountryService), IoCInstantiationType.NewInstance)]
    public class CountryService : Service, ICountryService
    {
        /// <summary>
        /// Table identifier for every cursor and table this service opens, read through Ident.
        /// </summary>
        protected int ident = 17000;

        #region IService

        public int Ident => ident;

        public IEnumerable<ICountry> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector
                .OpenCursor(Ident, cancelToken)
                .Select(FromCursor);
        }
       
        /// <summary>
        /// Looks a country up by LAN_CODE through IdxLan1. SingleOrDefault gives null for no match
        /// and throws InvalidOperationException for more than one.
        /// </summary>
        public ICountry GetByPK(int lancode)
        {
            return DatabaseConnector
                .OpenCursor(Ident, 1, 1, 0, false, new IdxLan1(lancode))
                .Select(FromCursor)
                .SingleOrDefault();
        }

        /// <summary>
        /// Deletes at most the first row found for data.LanCode and returns false when none
        /// matches.
        /// </summary>
        public bool Delete(ICountry data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(Ident, 1, 1, 0, false, new IdxLan1(data.LanCode)))
                return c.Delete();
            return false;
        }

        /// <summary>
        /// Rewrites the row with data.LanCode if one exists. Otherwise it writes a new record, and
        /// it returns false when DatabaseConnector.Get yields no connector or OpenTable returns
        /// null.
        /// </summary>
        public bool Update(ICountry data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(Ident, 1, 1, 0, false, new IdxLan1(data.LanCode)))
            {
                ToCursor(c, data);
                return c.Update();
            }

            using (DatabaseConnector connector = DatabaseConnector.Get())
            {
                using (ITable table = connector?.OpenTable(Ident))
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
        }

        public ICountry Create()
        {
            return new Country();
        }

        /// <summary>
        /// Reads the eleven columns of the current row into a new Country. ToCursor writes the same
        /// columns with matching types, so both methods must change together.
        /// </summary>
        public ICountry FromCursor(ICursor c)
        {
            return new Country()
            {
                LanCode = c.GetInt(CountryFields.LAN_CODE),
                LanBez = c.GetString(CountryFields.LAN_BEZ),
                LanKurzBez = c.GetString(CountryFields.LAN_KURZBEZ),
                LanWae1 = c.GetString(CountryFields.LAN_WAE1),
                LanWae2 = c.GetString(CountryFields.LAN_WAE2),
                LanWae3 = c.GetString(CountryFields.LAN_WAE3),
                LanLeit = c.GetString(CountryFields.LAN_LEIT),
                LanIso = c.GetString(CountryFields.LAN_ISO),
                Lan3611 = c.GetInt(CountryFields.LAN_3611),
                LanZus = c.GetString(CountryFields.LAN_ZUS),
                LanDat = c.GetDateTime(CountryFields.LAN_DAT),
            };
        }

        /// <summary>
        /// Only fills the cursor's fields; the caller's Update call on the cursor saves them.
        /// </summary>
        private void ToCursor(ICursor c, ICountry from)
        {
            c.SetInt(CountryFields.LAN_CODE, from.LanCode);
            c.SetString(CountryFields.LAN_BEZ, from.LanBez);
            c.SetString(CountryFields.LAN_KURZBEZ, from.LanKurzBez);
            c.SetString(CountryFields.LAN_WAE1, from.LanWae1);
            c.SetString(CountryFields.LAN_WAE2, from.LanWae2);
            c.SetString(CountryFields.LAN_WAE3, from.LanWae3);
            c.SetString(CountryFields.LAN_LEIT, from.LanLeit);
            c.SetString(CountryFields.LAN_ISO, from.LanIso);
            c.SetInt(CountryFields.LAN_3611, from.Lan3611);
            c.SetString(CountryFields.LAN_ZUS, from.LanZus);
            c.SetDateTime(CountryFields.LAN_DAT, from.LanDat);
        }

        /// <summary>
        /// IdxLan0 and IdxLan1 share the LAN_CODE key and differ only in index number; the methods
        /// here use IdxLan1.
        /// </summary>
        public class IdxLan0 : Index
        {
            public IdxLan0(int lancode) : base(0, new int[] { CountryFields.LAN_CODE })
            {
                StoreValues(lancode);
            }
        }

        public class IdxLan1 : Index
        {
            public IdxLan1(int lancode) : base(1, new int[] { CountryFields.LAN_CODE })
            {
                StoreValues(lancode);
            }
        }

        /// <summary>
        /// Composite key on LAN_BEZ and then LAN_CODE, so values are stored name first and code
        /// second, in the same order as the column list.
        /// </summary>
        public class IdxLan2 : Index
        {
            public IdxLan2(string lanbez, int lancode) : base(2, new int[] { CountryFields.LAN_BEZ, CountryFields.LAN_CODE })
            {
                StoreValues(lanbez, lancode);
            }
        }

        public class IdxLan3 : Index
        {
            public IdxLan3(string laniso, int lancode) : base(3, new int[] { CountryFields.LAN_ISO, CountryFields.LAN_CODE })
            {
                StoreValues(laniso, lancode);
            }
        }

        /// <summary>
        /// Key on LAN_3611 and then LAN_ISO; the StoreValues order must match the column list.
        /// </summary>
        public class IdxLan4 : Index
        {
            public IdxLan4(int lan3611, string laniso) : base(4, new int[] { CountryFields.LAN_3611, CountryFields.LAN_ISO })
            {
                StoreValues(lan3611, laniso);
            }
        }

        #endregion
    }

    [IoCRegistration(typeof(ICurrencyService), IoCInstantiationType.NewInstance)]
    public class CurrencyService : Service, ICurrencyService
    {
        /// <summary>
        /// Lists the WAE_KZ code of every row without building Currency objects. It opens the
        /// cursor without a cancellation token, and Select defers the reads until enumeration.
        /// </summary>
        public IEnumerable<string> GetAllWaeKz()
        {
            return DatabaseConnector
               .OpenCursor(this.Ident)
               .Select(x => x.GetString(CurrencyFields.WAE_KZ));
        }

        /// <summary>
        /// Field initializers run before any constructor, whatever their position in the class, so
        /// GetAllWaeKz above already sees this value.
        /// </summary>
        protected int ident = 74000;

        #region IService

        public int Ident => ident;

        public IEnumerable<ICurrency> GetAll(CancellationToken cancelToken = default)
        {
            return DatabaseConnector
                .OpenCursor(ident, cancelToken)
                .Select(FromCursor);
        }

        /// <summary>
        /// Looks a currency up by its code string through IdxWae1: null when absent,
        /// InvalidOperationException on more than one match.
        /// </summary>
        public ICurrency GetByPK(string waehkz)
        {
            return DatabaseConnector
                .OpenCursor(ident, 1, 1, 0, false, new IdxWae1(waehkz))
                .Select(FromCursor)
                .SingleOrDefault();
        }

        public bool Delete(ICurrency data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxWae1(data.WaehKz)))
                return c.Delete();
            return false;
        }

        /// <summary>
        /// Same upsert as CountryService.Update, keyed by data.WaehKz.
        /// </summary>
        public bool Update(ICurrency data)
        {
            foreach (ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxWae1(data.WaehKz)))
            {
                ToCursor(c, data);
                return c.Update();
            }

            using (DatabaseConnector connector = DatabaseConnector.Get())
            {
                using (ITable table = connector?.OpenTable(ident))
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
        }

        public ICurrency Create()
        {
            return new Currency();
        }

        /// <summary>
        /// WaehNk is read as an integer and WaehBet as a decimal; ToCursor must use the matching
        /// setters for these columns.
        /// </summary>
        public ICurrency FromCursor(ICursor c)
        {
            return new Currency()
            {
                WaehKz = c.GetString(CurrencyFields.WAE_KZ),
                WaehBez = c.GetString (CurrencyFields.WAE_BEZ),
                WaehNk = c.GetInt(CurrencyFields.WAE_NK),
                WaehBet = c.GetDecimal(CurrencyFields.WAE_BET),
                WaehDat = c.GetDateTime(CurrencyFields.WAE_DAT),
            };
        }

        private void ToCursor(ICursor c, ICurrency from)
        {
            c.SetString(CurrencyFields.WAE_KZ, from.WaehKz);
            c.SetString(CurrencyFields.WAE_BEZ, from.WaehBez);
            c.SetInt(CurrencyFields.WAE_NK, from.WaehNk);
            c.SetDecimal(CurrencyFields.WAE_BET, from.WaehBet);
            c.SetDateTime(CurrencyFields.WAE_DAT, from.WaehDat);
        }

        /// <summary>
        /// IdxWae0 and IdxWae1 both key on WAE_KZ, with index numbers 0 and 1; lookups in this
        /// class use IdxWae1.
        /// </summary>
        public class IdxWae0 : Index
        {
            public IdxWae0(string waehkz) : base(0, new int[] { CurrencyFields.WAE_KZ })
            {
                StoreValues(waehkz);
            }
        }

        public class IdxWae1 : Index
        {
            public IdxWae1(string waehkz) : base(1, new int[] { CurrencyFields.WAE_KZ })
            {
                StoreValues(waehkz);
            }
        }

        /// <summary>
        /// Keys on WAE_BEZ alone, so searches by this index go by description rather than by code.
        /// </summary>
        public class IdxWae2 : Index
        {
            public IdxWae2(string waehbez) : base(2, new int[] { CurrencyFields.WAE_BEZ })
            {
                StoreValues(waehbez);
            }
        }

        #endregion
    }
}
