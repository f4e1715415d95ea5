using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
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
/// <summary>
/// Registered as the IDataReportingService implementation; every member works on table 71000, with
/// field numbers 71000 to 71026.
/// </summary>
[IoCRegistration(typeof(IDataReportingService), IoCInstantiationType.ProfiCash)]
/// <summary>The ParadoxService IDataReportingService impl operates on the MEDA paradox table.</summary>
public class DataReportingService : Service, IDataReportingService
{
	/// <summary>Get table identifier</summary>
	public int Ident => ident;

		/// <summary>    Get all data entries </summary>
		/// <remarks>    Reads 71000 table records via LINQ</remarks>
		/// <param name="cancelToken">   Cancellation token </param>
		public IEnumerable<IDataReporting> GetAll(CancellationToken cancelToken = default(CancellationToken))
		{
			return DatabaseConnector.OpenCursor(this.ident, cancelToken)
				.Select(FromCursor);
		}

		/// <summary>    Get specific data record </summary>
		/// <remarks>    Selects 71000 table records via LINQ over the server-side index IdxMeda1 with primary key parameters</remarks>
		/// <param name="lfdnrauf">    Primary key &lt;LfdNrAuf&gt; parameter of type long to filter LfdNrAuf =  </param>
		/// <param name="lfdnrhis">    Primary key &lt;LfdNrHis&gt; parameter of type long to filter LfdNrHis =  </param>
		/// <param name="timestamp">    Primary key &lt;Timestamp&gt; parameter of type long to filter Timestamp =  </param>
		/// <param name="izv0_azv1">    Primary key &lt;IZV0_AZV1&gt; parameter of type int to filter IZV0_AZV1 =  </param>
		public IDataReporting GetByPK(Int64 lfdnrauf, Int64 lfdnrhis, Int64 timestamp, Int32 izv0_azv1)
		{
			// The key is four fields: order number, history number, timestamp and the IZV0_AZV1
			// flag; all must match. SingleOrDefault throws on more than one match and returns null
			// on none.
			var recs = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxMeda1(lfdnrauf, lfdnrhis, timestamp, izv0_azv1), QueryOperator.Equal)
				.Select(FromCursor);
			return recs.SingleOrDefault();
		}

		/// <summary>    Delete specific data record </summary>
		/// <remarks>    Reads 71000 table records via LINQ over the server-side index IdxMeda1 and deletes them</remarks>
		/// <param name="data">    Data instance according to generalization G000008 with regards to G000029 with respect to G000033 </param>
		public bool Delete(IDataReporting data)
		{
			// Only the first row matching the full four-part key is deleted; returns false when
			// none matches.
			var cursor = from c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxMeda1(data.LfdNrAuf, data.LfdNrHis, data.Timestamp, data.IZV0_AZV1), QueryOperator.Equal)
						 select c;
			foreach (var rec in cursor)
				return rec.Delete();
			return false;
		}

		/// <summary>    Update data set </summary>
		/// <param name="data">    Data to update or insert (if not yet existing) </param>
		public bool Update(IDataReporting data)
		{
			// Upsert on the full four-part key; changing any key property makes this insert a new
			// row instead of updating the old one.
			var cursor = from c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxMeda1(data.LfdNrAuf, data.LfdNrHis, data.Timestamp, data.IZV0_AZV1), QueryOperator.Equal) select c;

			foreach (var c in cursor)
			{
				ToCursor(c, data);
				return c.Update();
			}
			// insert new data instead of not existing update
			using (DatabaseConnector db = DatabaseConnector.Get())
			using (ITable dataReportingTable = db?.OpenTable(ident))
			{
				// A null table means no connection or table could be opened; the insert fails with
				// false.
				if (dataReportingTable == null)
					return false;

				ICursor c = dataReportingTable.OpenCursor(1);
				// Top then Clear gives a blank record buffer before the new values are placed.
				c.Top(0);
				c.Clear();
				ToCursor(c, data);
				return c.Update();
			}
		}

		/// <summary>    This method provides a new empty data instance. </summary>
		/// <remarks>    No corresponding operation on the ISS database!</remarks>
		public IDataReporting Create()
		{
			return new DataReporting();
		}

		/// <summary>    This generated member will be called by the standard selection</summary>
		/// <remarks>    Calls of queries via LINQ use basically this method for data instanciation</remarks>
		/// <param name="c">    Current cursor position or user defined field record.</param>
		public IDataReporting FromCursor(ICursor c)
		{
			// Field numbers must stay paired with those in ToCursor; Betrag and the securities
			// amounts are read as long, not decimal.
			return new DataReporting
			{
				LfdNrAuf = c.GetLong(71000),
				LfdNrHis = c.GetLong(71001),
				Timestamp = c.GetLong(71002),
				Buchdatum = c.GetDateTime(71003),
				Formular = c.GetString(71004),
				Art = c.GetInt(71005),
				Belegart = c.GetInt(71006),
				DKZ = c.GetInt(71007),
				Betrag = c.GetLong(71008),
				WKZ = c.GetString(71009),
				Storno = c.GetBool(71010),
				LKZ = c.GetString(71011),
				LKZBez = c.GetString(71012),
				VKZ = c.GetString(71013),
				Zweck = c.GetString(71014),
				WNR = c.GetInt(71015),
				WNRBez = c.GetString(71016),
				ISIN = c.GetString(71017),
				ISINBEZ = c.GetString(71018),
				WertpAnz = c.GetLong(71019),
				WertpBetr = c.GetLong(71020),
				Investor = c.GetString(71021),
				ErstDatum = c.GetDateTime(71022),
				AAlias = c.GetString(71023),
				BUBAFrNr = c.GetInt(71024),
				Radio_Z10 = c.GetInt(71025),
				IZV0_AZV1 = c.GetInt(71026)
			};
		}

		/// <summary>    This generated member will place data values to the cursor</summary>
		/// <remarks>    Inserts or updates records from the current session by calling this method.</remarks>
		/// <param name="c">    The cursor or user defined field record for data placement.</param>
		/// <param name="from">    Data to place interface according to generalization G000008 with regards to G000029 with respect to G000033.</param>
		private void ToCursor(ICursor c, IDataReporting from)
		{
			// All fields are written, including the four key fields 71000, 71001, 71002 and 71026.
			c.SetLong(71000, from.LfdNrAuf);
			c.SetLong(71001, from.LfdNrHis);
			c.SetLong(71002, from.Timestamp);
			c.SetDateTime(71003, from.Buchdatum);
			c.SetString(71004, from.Formular);
			c.SetInt(71005, from.Art);
			c.SetInt(71006, from.Belegart);
			c.SetInt(71007, from.DKZ);
			c.SetLong(71008, from.Betrag);
			c.SetString(71009, from.WKZ);
			c.SetBool(71010, from.Storno);
			c.SetString(71011, from.LKZ);
			c.SetString(71012, from.LKZBez);
			c.SetString(71013, from.VKZ);
			c.SetString(71014, from.Zweck);
			c.SetInt(71015, from.WNR);
			c.SetString(71016, from.WNRBez);
			c.SetString(71017, from.ISIN);
			c.SetString(71018, from.ISINBEZ);
			c.SetLong(71019, from.WertpAnz);
			c.SetLong(71020, from.WertpBetr);
			c.SetString(71021, from.Investor);
			c.SetDateTime(71022, from.ErstDatum);
			c.SetString(71023, from.AAlias);
			c.SetInt(71024, from.BUBAFrNr);
			c.SetInt(71025, from.Radio_Z10);
			c.SetInt(71026, from.IZV0_AZV1);
		}

		/// <remarks>    Reads all 71000 table records via LINQ and filters them by the payment order</remarks>
		/// <param name="paymentOrder">    &lt;PaymentOrder.LfdNr&gt; of type of type long  </param>
		/// <param name="applicantAccount">    &lt;PaymentOrder.ApplicantAccount&gt; of type of type IApplicantAccount  </param>
		public IEnumerable<IDataReporting> GetByPaymentOrder(IPaymentOrder paymentOrder, IApplicantAccount applicantAccount)
		{
			// Reads the whole table and filters in memory. Rows for a pending order have LfdNrHis
			// 0 and IZV0_AZV1 0; applicantAccount is not used.
			return GetAll().Where(data => data.LfdNrAuf == paymentOrder.LfdNr && data.LfdNrHis == 0 && data.IZV0_AZV1 == 0);
		}

		/// <remarks>    Reads all 71000 table records via LINQ and filters them by the historical order</remarks>
		/// <param name="historicalOrder">    &lt;HistoricalOrder.LfdNr&gt; of type of type long  </param>
		/// <param name="applicantAccount">    &lt;HistoricalOrder.ApplicantAccount&gt; of type of type IApplicantAccount  </param>
		public IEnumerable<IDataReporting> GetByHistOrder(IHistory historicalOrder, IApplicantAccount applicantAccount)
		{
			// Matches rows for a history order by its LfdNrIZV and LfdNr with IZV0_AZV1 0;
			// applicantAccount is not used.
			return GetAll().Where(data => data.LfdNrAuf == historicalOrder.LfdNrIZV && data.LfdNrHis == historicalOrder.LfdNr && data.IZV0_AZV1 == 0);
		}

		/// <remarks>    Reads all 71000 table records via LINQ and filters them by the foreign historical order</remarks>
		/// <param name="historicalOrder">    &lt;HistoricalOrder.LfdNr&gt; of type of type long  </param>
		/// <param name="applicantAccount">    &lt;HistoricalOrder.ApplicantAccount&gt; of type of type IApplicantAccount  </param>
		public IEnumerable<IDataReporting> GetByAzvHistOrder(IForeignHistory historicalOrder, IApplicantAccount applicantAccount)
		{
			// Foreign history rows are those with IZV0_AZV1 1, keyed by HisAuflfd and HisLfd; e.g.
			// HisAuflfd 12 and HisLfd 7 match LfdNrAuf 12 and LfdNrHis 7.
			return GetAll().Where(data => data.LfdNrAuf == historicalOrder.HisAuflfd && data.LfdNrHis == historicalOrder.HisLfd && data.IZV0_AZV1 == 1);
		}

		/// <remarks>    Variable (used to identify which table in the database the service op works on)</remarks>
		protected int ident = 71000;

		/// <summary>    Index 'Primary' implementation </summary>
		public class IdxMeda0 : Index
		{
			/// <summary>
			/// Indexes 0 to 3 share the same four key fields in the same order and differ only in
			/// the index number passed to base.
			/// </summary>
			public IdxMeda0(Int64 lfdnrauf, Int64 lfdnrhis, Int64 timestamp, Int32 izv0_azv1)
				: base(0, new int[] {
				71000, 
				71001, 
				71002, 
				71026 })
			{
				StoreValues(lfdnrauf, lfdnrhis, timestamp, izv0_azv1);
			}
		}

		/// <summary>    Index 'Primary1' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxMeda1 : Index
		{
			public IdxMeda1(Int64 lfdnrauf, Int64 lfdnrhis, Int64 timestamp, Int32 izv0_azv1)
				: base(1, new int[] {
				71000, 
				71001, 
				71002, 
				71026 })
			{
				StoreValues(lfdnrauf, lfdnrhis, timestamp, izv0_azv1);
			}
		}

		/// <summary>    Index 'Index_0' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxMeda2 : Index
		{
			public IdxMeda2(Int64 lfdnrauf, Int64 lfdnrhis, Int64 timestamp, Int32 izv0_azv1)
				: base(2, new int[] {
				71000, 
				71001, 
				71002, 
				71026 })
			{
				StoreValues(lfdnrauf, lfdnrhis, timestamp, izv0_azv1);
			}
		}

		/// <summary>    Index 'Auftr/Timestamp' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxMeda3 : Index
		{
			public IdxMeda3(Int64 lfdnrauf, Int64 lfdnrhis, Int64 timestamp, Int32 izv0_azv1)
				: base(3, new int[] {
				71000, 
				71001, 
				71002, 
				71026 })
			{
				StoreValues(lfdnrauf, lfdnrhis, timestamp, izv0_azv1);
			}
		}

		/// <summary>    Index 'Art/Auftr/Timestamp' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxMeda4 : Index
		{
			public IdxMeda4(Int64 lfdnrauf, Int64 lfdnrhis, string formular, Int64 timestamp, Int32 izv0_azv1)
				: base(4, new int[] {
				71000, 
				71001, 
				71004, 
				71002, 
				71026 })
			{
				StoreValues(lfdnrauf, lfdnrhis, formular, timestamp, izv0_azv1);
			}
		}

		/// <summary>    Index 'Art/Auftrag/Timestamp' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxMeda5 : Index
		{
			public IdxMeda5(Int64 lfdnrauf, Int64 lfdnrhis, string formular, Int64 timestamp, Int32 izv0_azv1)
				: base(5, new int[] {
				71000, 
				71001, 
				71004, 
				71002, 
				71026 })
			{
				StoreValues(lfdnrauf, lfdnrhis, formular, timestamp, izv0_azv1);
			}
		}

		/// <summary>    Index 'Timestamp' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxMeda6 : Index
		{
			/// <summary>
			/// Orders by booking date first, then flag, history number, order number and timestamp,
			/// unlike the order-first indexes above.
			/// </summary>
			public IdxMeda6(DateTime buchdatum, Int32 izv0_azv1, Int64 lfdnrhis, Int64 lfdnrauf, Int64 timestamp)
				: base(6, new int[] {
				71003, 
				71026, 
				71001, 
				71000, 
				71002 })
			{
				StoreValues(buchdatum, izv0_azv1, lfdnrhis, lfdnrauf, timestamp);
			}
		}
	}
}
