/*
 * Reads and writes rows of table 44000, mapping each to a Vhu through FromCursor and ToCursor over
 * fields 44000 to 44014. Rows are identified by the pair Datum and lfdnr. GetByPK, Delete and
 * Update match both through IdxVhu1 with an equality query, and Update appends a new row when no
 * match exists. GetByAlias builds on GetAll and filters in memory rather than through an index.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.TransactionVolume;
using ProfiCash.Models;
using ProfiCash.Services.Database;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;



namespace ProfiCash.Services
{
	[IoCRegistration(typeof(IVhuService), IoCInstantiationType.Transient)]
	public class VhuService  : Service, IVhuService
	{
		public int Ident => ident;
		protected int ident = 44000;




		/// <summary>
		/// The cursor is opened with the token at call time; rows are mapped lazily as they are
		/// enumerated.
		/// </summary>
		public IEnumerable<IVhu> GetAll(CancellationToken cancelToken = default) => DatabaseConnector.OpenCursor(ident, cancelToken).Select(c => FromCursor(c));
		
		/// <summary>
		/// Yields null when no row has this Datum and lfdnr pair, and throws if several do.
		/// </summary>
		public IVhu GetByPK(DateTime datum, int lfdnr) => DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVhu1(datum, lfdnr), QueryOperator.Equal).Select(c => FromCursor(c)).SingleOrDefault();
		
		public bool Delete(IVhu data)
		{
			// Only the first match is deleted; false means nothing matched.
			foreach (ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVhu1(data.Datum, data.lfdnr), QueryOperator.Equal))
				return c.Delete();
			return false;
		}

		public bool Update(IVhu data)
		{
			foreach(ICursor c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxVhu1(data.Datum, data.lfdnr), QueryOperator.Equal))
			{
				ToCursor(c, data);
				return c.Update();
			}
			// no entry found? create one
			using(var connector = DatabaseConnector.Get())
			using(var table  = connector?.OpenTable(ident))
			{
				// A null connector from DatabaseConnector.Get also ends here, because the
				// null-conditional leaves table null.
				if(table==null) return false;
				var c = table.OpenCursor();
				c.Top();
				c.Clear();
				ToCursor(c, data);
				return c.Update();
			}
		}

		
		public IVhu Create() => new Vhu();

		
		/// <summary>
		/// Saldo and Saldo_EUR are read as decimals and fields 44008 to 44010 and 44012 as longs.
		/// ToCursor writes each field back with the setter of the same type.
		/// </summary>
		public IVhu FromCursor(ICursor c) => new Vhu {
			Datum	               = c.GetDateTime(44000),
			lfdnr	               = c.GetInt(44001),
			Saldo	               = c.GetDecimal(44002),
			Saldo_EUR	           = c.GetDecimal(44003),
			SH	                   = c.GetString(44004),
			U_Alias	               = c.GetString(44005),
			U_BuDat                = c.GetDateTime(44006),
			U_Zeit	               = c.GetInt(44007),
			U_lfdnr	               = c.GetLong(44008),
			H_VON_NR	           = c.GetLong(44009),
			H_BIS_NR	           = c.GetLong(44010),
			U_EBLZ		           = c.GetInt(44011),
			U_EKtoNr	           = c.GetLong(44012),
			U_EIBAN	               = c.GetString(44013),
			Auf_ID	               = c.GetString(44014)

			       
		};

		private void ToCursor(ICursor c, IVhu from)
		{
			c.SetDateTime(44000, from.Datum);
			c.SetInt(44001, from.lfdnr);
			c.SetDecimal(44002, from.Saldo);
			c.SetDecimal(44003, from.Saldo_EUR);
			c.SetString(44004, from.SH);
			c.SetString(44005, from.U_Alias);
			c.SetDateTime(44006, from.U_BuDat);
			c.SetInt(44007, from.U_Zeit);
			c.SetLong(44008, from.U_lfdnr);
			c.SetLong(44009, from.H_VON_NR);
			c.SetLong(44010, from.H_BIS_NR);
			c.SetInt(44011, from.U_EBLZ);
			c.SetLong(44012, from.U_EKtoNr);
			c.SetString(44013, from.U_EIBAN);
			c.SetString(44014, from.Auf_ID);
		}

		public IEnumerable<IVhu> GetByAlias(string alias, CancellationToken cancelToken = default)
		{
			// The filter runs over every row GetAll yields, each time the result is enumerated. It
			// keeps only rows with this alias whose U_BuDat equals DateTime.MinValue.
			return GetAll(cancelToken).Where(x => x.U_Alias == alias && x.U_BuDat== DateTime.MinValue) ;
		}

		public class IdxVhu0 : Index
		{
			public IdxVhu0(DateTime datum, int lfdnr) : base(0, 44000, 44001) => StoreValues(datum, lfdnr);
		}

		public class IdxVhu1 : Index
		{
			public IdxVhu1(DateTime datum, int lfdnr) : base(1, 44000, 44001) => StoreValues(datum, lfdnr);
		}

		public class IdxVhu2 : Index
		{
			/// <summary>
			/// Passes index number 2 with Saldo, SH, Datum and lfdnr in that order; IdxVhu3 does
			/// the same with Saldo_EUR in place of Saldo.
			/// </summary>
			public IdxVhu2(decimal saldo, string sh, DateTime datum, int lfdnr) : base(2, 44002, 44004, 44000, 44001) => StoreValues(saldo, sh, datum, lfdnr);
		}

		public class IdxVhu3 : Index
		{
			public IdxVhu3(decimal saldo_eur, string sh, DateTime datum, int lfdnr) : base(3, 44003, 44004, 44000, 44001) => StoreValues(saldo_eur, sh, datum, lfdnr);
		}
	}

}
