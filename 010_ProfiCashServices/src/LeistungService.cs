/*
 * Reads and writes rows of table 72000, turning each cursor row into a Leistung through FromCursor
 * and back through ToCursor over fields 72000 to 72002. Single-row lookups open a cursor through
 * IdxLeistung1 on WirtKz with an equality match. Update overwrites the first hit or appends a row
 * when none exists.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;



namespace ProfiCash.Services
{
	[IoCRegistration(typeof(ILeistungService), IoCInstantiationType.Transient)]
	public class LeistungService  : Service, ILeistungService
	{
		public int Ident => ident;
		protected int ident = 72000;




		/// <summary>
		/// The cursor is opened with the token at call time, but rows are mapped only as the caller
		/// enumerates.
		/// </summary>
		public IEnumerable<ILeistung> GetAll(CancellationToken cancelToken = default) => DatabaseConnector.OpenCursor(ident, cancelToken).Select(c => FromCursor(c));
		
		/// <summary>
		/// SingleOrDefault gives null when no row has this WirtKz and throws if several do.
		/// </summary>
		public ILeistung GetByPK(int wirtKz) => DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxLeistung1(wirtKz), QueryOperator.Equal).Select(c => FromCursor(c)).SingleOrDefault();
		
		public bool Delete(ILeistung data)
		{
			// Only the first match is deleted and its result returned; false means nothing
			// matched.
			foreach (ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxLeistung1(data.WirtKz), QueryOperator.Equal))
				return c.Delete();
			return false;
		}

		public bool Update(ILeistung data)
		{
			foreach(ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxLeistung1(data.WirtKz), QueryOperator.Equal))
			{
				ToCursor(c, data);
				return c.Update();
			}
			// no entry found? create one
			using(var connector = DatabaseConnector.Get())
			using(var table  = connector?.OpenTable(ident))
			{
				// A null connector from DatabaseConnector.Get also ends here, since the
				// null-conditional leaves table null.
				if(table==null) return false;
				var c = table.OpenCursor();
				c.Top();
				c.Clear();
				ToCursor(c, data);
				return c.Update();
			}
		}

		
		public ILeistung Create() => new Leistung();
		
		public ILeistung FromCursor(ICursor c) => new Leistung {
			WirtKz	                                   = c.GetInt(72000),
			WirtBez	                                   = c.GetString(72001),
			WirtArt	                                   = c.GetInt(72002)

			                                   
		};

		private void ToCursor(ICursor c, ILeistung from)
		{
			c.SetInt(72000, from.WirtKz);
			c.SetString(72001, from.WirtBez);
			c.SetInt(72002, from.WirtArt);
		}

		public class IdxLeistung1 : Index
		{
			/// <summary>
			/// Passes index number 1 and field 72000 to Index, storing WirtKz as the value to
			/// match.
			/// </summary>
			public IdxLeistung1(int wirtKz) : base(1, 72000) => StoreValues(wirtKz);
		}
		
	}

}
