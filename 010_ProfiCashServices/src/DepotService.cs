/*
 * Reads depot rows from table 168000 and maps each one to an IDepot through FromCursor. The
 * service is read-only: Delete and Update throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    public class DepotService : Service, IDepotService
    {
        public IEnumerable<IDepot> GetAll(CancellationToken cancelToken = new CancellationToken())
        {
            // The cancellation token is not passed on, and the table ident is written as a
            // literal. The result is lazy, so FromCursor runs again on every enumeration.
            return DatabaseConnector.OpenCursor(168000, 1, -1, 0, false, null, QueryOperator.Equal).Select(FromCursor);
        }

        public IDepot Create()
        {
            return new Depot();
        }

        public IDepot FromCursor(ICursor c)
        {
            // Column ids 168000 to 168018 map in order to the depot fields. ToCursor uses the same
            // ids, so any change must be made in both methods.
            var o = new Depot();
            o.DepotValue = c.GetString(168000);
            o.Depot_Inh = c.GetString(168001);
            o.Depot_Blz = c.GetInt(168002);
            o.Depot_Nr = c.GetLong(168003);
            o.Kto_Nr = c.GetLong(168004);
            o.Wknr = c.GetString(168005);
            o.Bezeichnung = c.GetString(168006);
            o.Kurs = c.GetDecimal(168007);
            o.Kurs_Wkz = c.GetString(168008);
            o.Kurs_Datum = c.GetDateTime(168009);
            o.Kurs_Zeit = c.GetString(168010);
            o.Stk_Nom = c.GetDecimal(168011);
            o.Limit = c.GetDecimal(168012);
            o.Limit_Wkz = c.GetString(168013);
            o.Wert = c.GetDecimal(168014);
            o.Wert_Wkz = c.GetString(168015);
            o.Boerse = c.GetString(168016);
            o.Datum = c.GetDateTime(168017);
            o.Telefon = c.GetString(168018);
            return o;
        }

        private void ToCursor(ICursor c, IDepot from)
        {
            c.SetString(168000, from.DepotValue);
            c.SetString(168001, from.Depot_Inh);
            c.SetInt(168002, from.Depot_Blz);
            c.SetLong(168003, from.Depot_Nr);
            c.SetLong(168004, from.Kto_Nr);
            c.SetString(168005, from.Wknr);
            c.SetString(168006, from.Bezeichnung);
            c.SetDecimal(168007, from.Kurs);
            c.SetString(168008, from.Kurs_Wkz);
            c.SetDateTime(168009, from.Kurs_Datum);
            c.SetString(168010, from.Kurs_Zeit);
            c.SetDecimal(168011, from.Stk_Nom);
            c.SetDecimal(168012, from.Limit);
            c.SetString(168013, from.Limit_Wkz);
            c.SetDecimal(168014, from.Wert);
            c.SetString(168015, from.Wert_Wkz);
            c.SetString(168016, from.Boerse);
            c.SetDateTime(168017, from.Datum);
            c.SetString(168018, from.Telefon);
        }
        /// <summary>
        /// Throws instead of returning false, so a caller that deletes through IDepotService gets
        /// an exception rather than a failed result.
        /// </summary>
        public bool Delete(IDepot data)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Update throws the same way, so no depot row is written through this service.
        /// </summary>
        public bool Update(IDepot data)
        {
            throw new NotSupportedException();
        }
    }
}
