/*
 * Reads and writes rows of table 16000, mapping them to Stp objects through FromCursor and
 * ToCursor over fields 16000 to 16005, keyed by the Iso string. GetByPK and Update locate a row
 * through IdxStp1, and Delete locates one through IdxStp0. Both indexes work on field 16000 with
 * an equality match. Update overwrites the first hit or appends a new row when there is none.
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
using System.Threading;



namespace ProfiCash.Services
{
	[IoCRegistration(typeof(IStpService), IoCInstantiationType.Transient)]
	public class StpService  : Service, IStpService
	{
		public int Ident => ident;
		protected int ident = 16000;




		/// <summary>
		/// Mapping is deferred until the caller enumerates the result.
		/// </summary>
		public IEnumerable<IStp> GetAll(CancellationToken cancelToken = default) => DatabaseConnector.OpenCursor(ident, cancelToken).Select(c => FromCursor(c));
		
		/// <summary>
		/// Returns null when no row has this Iso; SingleOrDefault throws on more than one.
		/// </summary>
		public IStp GetByPK(string iso) => DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxStp1(iso), QueryOperator.Equal).Select(c => FromCursor(c)).SingleOrDefault();
		
		public bool Delete(IStp data)
		{
			// Deletes the first match and returns its result, or false when none exists.
			foreach (ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxStp0(data.Iso), QueryOperator.Equal))
				return c.Delete();
			return false;
		}

		public bool Update(IStp data)
		{
			foreach(ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxStp1(data.Iso), QueryOperator.Equal))
			{
				ToCursor(c, data);
				return c.Update();
			}
			// no entry found? create one
			using(var connector = DatabaseConnector.Get())
			using(var table  = connector?.OpenTable(ident))
			{
				// Also reached when DatabaseConnector.Get returns null, as the null-conditional
				// then yields no table.
				if(table==null) return false;
				var c = table.OpenCursor();
				c.Top();
				c.Clear();
				ToCursor(c, data);
				return c.Update();
			}
		}

		
		public IStp Create() => new Stp();
		
		public IStp FromCursor(ICursor c) => new Stp {
			Iso	                               = c.GetString(16000),
			Name	                           = c.GetString(16001),
			Datum	                           = c.GetDateTime(16002),
			DatumSepa	                       = c.GetDateTime(16003),
			DatumEu	                           = c.GetDateTime(16004),
			NotEu	                           = c.GetBool(16005)

			                           
		};

		private void ToCursor(ICursor c, IStp from)
		{
			c.SetString(16000, from.Iso);
			c.SetString(16001, from.Name);
			c.SetDateTime(16002, from.Datum);
			c.SetDateTime(16003, from.DatumSepa);
			c.SetDateTime(16004, from.DatumEu);
			c.SetBool(16005, from.NotEu);
		}

		public class IdxStp0 : Index
		{
			/// <summary>
			/// IdxStp0 and IdxStp1 differ only in the index number passed to Index; both store the
			/// Iso value for field 16000.
			/// </summary>
			public IdxStp0(string iso) : base(0, 16000) => StoreValues(iso);
		}

		public class IdxStp1 : Index
		{
			public IdxStp1(string iso) : base(1, 16000) => StoreValues(iso);
		}
		
	}

}
