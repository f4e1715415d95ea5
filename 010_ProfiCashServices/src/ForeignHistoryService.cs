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
/// Registered as the IForeignHistoryService implementation; every member reads or writes table
/// 84000 through the ident field, with field numbers 84000 to 84072.
/// </summary>
[IoCRegistration(typeof(IForeignHistoryService), IoCInstantiationType.ProfiCash)]
/// <summary>The ParadoxService IForeignHistoryService impl operates on the AHIS paradox table.</summary>
public class ForeignHistoryService : Service, IForeignHistoryService
{
	/// <summary>Get table identifier</summary>
	public int Ident => ident;

		/// <summary>    Get all data entries </summary>
		/// <remarks>    Reads 84000 table records via LINQ</remarks>
		/// <param name="cancelToken">   Cancellation token </param>
		public IEnumerable<IForeignHistory> GetAll(CancellationToken cancelToken = default(CancellationToken))
		{
			return DatabaseConnector.OpenCursor(this.ident, cancelToken)
				.Select(FromCursor);
		}

		/// <summary>    Get specific data record </summary>
		/// <remarks>    Selects 84000 table records via LINQ over the server-side index IdxAhis1 with primary key parameters</remarks>
		/// <param name="hislfd">    Primary key &lt;HisLfd&gt; parameter of type long to filter HisLfd =  </param>
		public IForeignHistory GetByPK(Int64 hislfd)
		{
			// SingleOrDefault throws if more than one row matches HisLfd, and returns null when
			// none does.
			var recs = DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxAhis1(hislfd), QueryOperator.Equal)
				.Select(FromCursor);
			return recs.SingleOrDefault();
		}

		/// <summary>    Delete specific data record </summary>
		/// <remarks>    Reads 84000 table records via LINQ over the server-side index IdxAhis1 and deletes them</remarks>
		/// <param name="data">    Data instance according to generalizationG000008 with regards to G000032 with respect to G000033 </param>
		public bool Delete(IForeignHistory data)
		{
			// Only the first matching row is deleted; returns false when HisLfd has no row.
			var cursor = from c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxAhis1(data.HisLfd), QueryOperator.Equal)
						 select c;
			foreach (var rec in cursor)
				return rec.Delete();
			return false;
		}

		/// <summary>    Update data set </summary>
		/// <param name="data">    Data to update or insert (if not yet existing) </param>
		public bool Update(IForeignHistory data)
		{
			// Upsert keyed on HisLfd: an existing row is overwritten in full by ToCursor,
			// otherwise a new row is written.
			var cursor = from c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxAhis1(data.HisLfd), QueryOperator.Equal) select c;

			foreach (var c in cursor)
			{
				ToCursor(c, data);
				return c.Update();
			}
			// insert new data instead of not existing update
			using (DatabaseConnector db = DatabaseConnector.Get())
			using (ITable aHISTable = db?.OpenTable(ident))
			{
				// A null table means no connection or table could be opened; the insert is
				// reported as failed.
				if (aHISTable == null)
					return false;

				ICursor c = aHISTable.OpenCursor(1);
				// Top then Clear gives a blank record buffer so fields not set by ToCursor cannot
				// carry values from the first row.
				c.Top(0);
				c.Clear();
				ToCursor(c, data);
				return c.Update();
			}
		}

		/// <summary>    This method provides a new empty data instance. </summary>
		/// <remarks>    No corresponding operation on the ISS database!</remarks>
		public IForeignHistory Create()
		{
			return new ForeignHistory();
		}

		/// <summary>    This generated member will be called by the standard selection</summary>
		/// <remarks>    Calls of queries via LINQ use basically this method for data instanciation</remarks>
		/// <param name="c">    Current cursor position or user defined field record.</param>
		public IForeignHistory FromCursor(ICursor c)
		{
			// Each field number must match the one written by ToCursor for the same property; a
			// mismatch swaps columns on the next round trip.
			return new ForeignHistory
			{
				HisLfd = c.GetLong(84000),
				HisAbsId = c.GetString(84001),
				HisAbsNa = c.GetString(84002),
				HisAbsLk = c.GetString(84003),
				HisAbsSw = c.GetString(84004),
				HisAbsKt = c.GetString(84005),
				HisAbsB1 = c.GetString(84006),
				HisAbsB2 = c.GetString(84007),
				HisAbsB3 = c.GetString(84008),
				HisOption = c.GetString(84009),
				HisEmpId = c.GetString(84010),
				HisEmpNa = c.GetString(84011),
				HisEmpLk = c.GetString(84012),
				HisEmpSw = c.GetString(84013),
				HisEmpKt = c.GetString(84014),
				HisEmpB1 = c.GetString(84015),
				HisEmpB2 = c.GetString(84016),
				HisEmpB3 = c.GetString(84017),
				HisFaell = c.GetDateTime(84018),
				HisArt = c.GetString(84019),
				HisZusa = c.GetString(84020),
				HisBetr = c.GetDecimal(84021),
				HisKurs = c.GetDecimal(84022),
				HisGeb = c.GetDecimal(84023),
				HisNetto = c.GetDecimal(84024),
				HisZweck1 = c.GetString(84025),
				HisZweck2 = c.GetString(84026),
				HisZweck3 = c.GetString(84027),
				HisZweck4 = c.GetString(84028),
				HisDatAus1 = c.GetDateTime(84029),
				HisAbsRef = c.GetString(84030),
				HisTrCode = c.GetString(84031),
				HisDatRec1 = c.GetDateTime(84032),
				HisEmpRef = c.GetString(84033),
				HisDatAus2 = c.GetDateTime(84034),
				HisWkz = c.GetString(84035),
				HisMeldkz = c.GetBool(84036),
				HisMeldAnz = c.GetString(84037),
				HisNeu = c.GetString(84038),
				HisGebZuL = c.GetString(84039),
				HisJobnr = c.GetInt(84040),
				HisW1 = c.GetInt(84041),
				HisW2 = c.GetInt(84042),
				HisW3 = c.GetInt(84043),
				HisW4 = c.GetInt(84044),
				HisWText = c.GetString(84045),
				HisOrd1 = c.GetString(84046),
				HisOrd2 = c.GetString(84047),
				HisLfdBan = c.GetInt(84048),
				HisGrp = c.GetInt(84049),
				HisTurnus = c.GetString(84050),
				HisEnde = c.GetDateTime(84051),
				HisLAusf = c.GetDateTime(84052),
				HisBegin = c.GetDateTime(84053),
				HisAbr = c.GetBool(84054),
				HisEurGeg = c.GetDecimal(84055),
				HisStell = c.GetString(84056),
				HisKursEur = c.GetDecimal(84057),
				HisBetr95 = c.GetDecimal(84058),
				HisKurs95 = c.GetDecimal(84059),
				HisRW1 = c.GetBool(84060),
				HisAuflfd = c.GetLong(84061),
				HisBelegNr = c.GetString(84062),
				HisAbsIdGe = c.GetString(84063),
				HisKtoGeb = c.GetLong(84064),
				HisBLZGeb = c.GetInt(84065),
				HisWKZGeb = c.GetString(84066),
				HisHBCIkz = c.GetInt(84067),
				HisHBCIlkz = c.GetInt(84068),
				Ref_Auftr = c.GetString(84069),
				Ref_Mandat = c.GetString(84070),
				Dat_Mandat = c.GetDateTime(84071),
				LS_Art = c.GetInt(84072)
			};
		}

		/// <summary>    This generated member will place data values to the cursor</summary>
		/// <remarks>    Inserts or updates records from the current session by calling this method.</remarks>
		/// <param name="c">    The cursor or user defined field record for data placement.</param>
		/// <param name="from">    Data to place interface according to generalization G000008 with regards to G000032 with respect to G000033.</param>
		private void ToCursor(ICursor c, IForeignHistory from)
		{
			// Writes every field, including the key 84000, so an update can change nothing but the
			// row it matched.
			c.SetLong(84000, from.HisLfd);
			c.SetString(84001, from.HisAbsId);
			c.SetString(84002, from.HisAbsNa);
			c.SetString(84003, from.HisAbsLk);
			c.SetString(84004, from.HisAbsSw);
			c.SetString(84005, from.HisAbsKt);
			c.SetString(84006, from.HisAbsB1);
			c.SetString(84007, from.HisAbsB2);
			c.SetString(84008, from.HisAbsB3);
			c.SetString(84009, from.HisOption);
			c.SetString(84010, from.HisEmpId);
			c.SetString(84011, from.HisEmpNa);
			c.SetString(84012, from.HisEmpLk);
			c.SetString(84013, from.HisEmpSw);
			c.SetString(84014, from.HisEmpKt);
			c.SetString(84015, from.HisEmpB1);
			c.SetString(84016, from.HisEmpB2);
			c.SetString(84017, from.HisEmpB3);
			c.SetDateTime(84018, from.HisFaell);
			c.SetString(84019, from.HisArt);
			c.SetString(84020, from.HisZusa);
			c.SetDecimal(84021, from.HisBetr);
			c.SetDecimal(84022, from.HisKurs);
			c.SetDecimal(84023, from.HisGeb);
			c.SetDecimal(84024, from.HisNetto);
			c.SetString(84025, from.HisZweck1);
			c.SetString(84026, from.HisZweck2);
			c.SetString(84027, from.HisZweck3);
			c.SetString(84028, from.HisZweck4);
			c.SetDateTime(84029, from.HisDatAus1);
			c.SetString(84030, from.HisAbsRef);
			c.SetString(84031, from.HisTrCode);
			c.SetDateTime(84032, from.HisDatRec1);
			c.SetString(84033, from.HisEmpRef);
			c.SetDateTime(84034, from.HisDatAus2);
			c.SetString(84035, from.HisWkz);
			c.SetBool(84036, from.HisMeldkz);
			c.SetString(84037, from.HisMeldAnz);
			c.SetString(84038, from.HisNeu);
			c.SetString(84039, from.HisGebZuL);
			c.SetInt(84040, from.HisJobnr);
			c.SetInt(84041, from.HisW1);
			c.SetInt(84042, from.HisW2);
			c.SetInt(84043, from.HisW3);
			c.SetInt(84044, from.HisW4);
			c.SetString(84045, from.HisWText);
			c.SetString(84046, from.HisOrd1);
			c.SetString(84047, from.HisOrd2);
			c.SetInt(84048, from.HisLfdBan);
			c.SetInt(84049, from.HisGrp);
			c.SetString(84050, from.HisTurnus);
			c.SetDateTime(84051, from.HisEnde);
			c.SetDateTime(84052, from.HisLAusf);
			c.SetDateTime(84053, from.HisBegin);
			c.SetBool(84054, from.HisAbr);
			c.SetDecimal(84055, from.HisEurGeg);
			c.SetString(84056, from.HisStell);
			c.SetDecimal(84057, from.HisKursEur);
			c.SetDecimal(84058, from.HisBetr95);
			c.SetDecimal(84059, from.HisKurs95);
			c.SetBool(84060, from.HisRW1);
			c.SetLong(84061, from.HisAuflfd);
			c.SetString(84062, from.HisBelegNr);
			c.SetString(84063, from.HisAbsIdGe);
			c.SetLong(84064, from.HisKtoGeb);
			c.SetInt(84065, from.HisBLZGeb);
			c.SetString(84066, from.HisWKZGeb);
			c.SetInt(84067, from.HisHBCIkz);
			c.SetInt(84068, from.HisHBCIlkz);
			c.SetString(84069, from.Ref_Auftr);
			c.SetString(84070, from.Ref_Mandat);
			c.SetDateTime(84071, from.Dat_Mandat);
			c.SetInt(84072, from.LS_Art);
		}

		/// <remarks>    Reads 84000 table records via LINQ over the server-side index IdxAhis7 with impl param calls</remarks>
		/// <param name="faelligBegin">    Impl parameter &lt;HisFaell&gt; of type System.DateTime to filter HisFaell =  </param>
		/// <param name="faelligEnd">    Impl parameter &lt;HisFaell&gt; of type System.DateTime to filter HisFaell =  </param>
		/// <param name="cancelToken">   Cancellation token </param>
		public IEnumerable<IForeignHistory> GetByFaellig(DateTime faelligBegin, DateTime faelligEnd, CancellationToken cancelToken = default(CancellationToken))
		{
			// Iterator method: the connection and table stay open until the caller finishes or
			// disposes the enumeration, and nothing runs until the first MoveNext.
			using (DatabaseConnector db = DatabaseConnector.Get())
			using (var historyTable = db?.OpenTable(ident))
			{
				if (historyTable == null) yield break;

				// Index 7 orders by due date then HisLfd, so rows come in date order and the first
				// row outside the range ends the scan.
				var historyCursor = historyTable.OpenCursor(7);
				// HisLfd 0 in the seek key starts at the first row on faelligBegin, assuming
				// running numbers are not negative.
				if (historyCursor.IdxGreaterOrEqual(new ForeignHistoryService.IdxAhis7(faelligBegin, 0)))
					do
					{
						DateTime hisFaell = historyCursor.GetDateTime(84018);
						// Both bounds are inclusive; for 1 March to 31 March, rows due on either
						// of those days are returned.
						if (hisFaell >= faelligBegin && hisFaell <= faelligEnd)
							yield return FromCursor(historyCursor);
						else
							yield break;

						// Cancellation is checked only after a row has been yielded, so a
						// cancelled caller still gets the row already read.
						cancelToken.ThrowIfCancellationRequested();
					}
					while (historyCursor.Next());
			}
		}
		/// <summary>
		/// Returns the physical record number of the row with HisLfd equal to lfdnr, or null when
		/// no row matches.
		/// </summary>
		public int? GetRecordNo(long lfdnr)
		{
			return DatabaseConnector.OpenCursor(ident, 1, -1, 0, false, new IdxAhis1(lfdnr), QueryOperator.Equal)
									.Select(c => c.RecordNr()).FirstOrDefault();
		}

		/// <summary>
		/// Returns the due date (field 84018) of the last row in index 3 order; with an alias,
		/// walks backwards to the last row whose field 84001 equals it. Returns null when the table
		/// cannot be opened, is empty or no row matches.
		/// </summary>
		public DateTime? GetMostRecentHistoryOrder(string alias = null)
		{
			using (DatabaseConnector db = DatabaseConnector.Get())
			using (ITable historyTable = db?.OpenTable(ident))
			{
				if (historyTable == null) return null;

				var historyCursor = historyTable.OpenCursor(3);
				if(historyCursor.Bottom(0))
				{
					// Without an alias the bottom row answers at once, so no scan is needed.
					if (alias is null)
						return historyCursor.GetDateTime(84018);
					do
					{
						if(historyCursor.GetString(84001) == alias)
							return historyCursor.GetDateTime(84018);
					}
					while (historyCursor.Previous());
				}
			};
			return null;
		}

		/// <summary>
		/// Finds the nearest due date strictly after (forward) or strictly before (backward)
		/// currentDate. An empty accountAliases means no alias filter. Returns null when the table
		/// cannot be opened or nothing qualifies.
		/// </summary>
		public DateTime? StepByFaellig(IEnumerable<string> accountAliases, DateTime currentDate, bool forward)
		{
			using (DatabaseConnector db = DatabaseConnector.Get())
			using (ITable historyTable = db?.OpenTable(ident))
			{
				if (historyTable == null) return null;

				// The cursor is opened on index 7, matching the IdxAhis7 key used by the seeks
				// below.
				var historyCursor = historyTable.OpenCursor(7);
				if (forward)
				{
					if (historyCursor.IdxGreaterOrEqual(new ForeignHistoryService.IdxAhis7(currentDate, 0)))
					{
						do
						{
							// The scan stops at the first row whose alias is not in the list; it
							// does not skip it and go on.
							if (accountAliases.Any() && !accountAliases.Contains(historyCursor.GetString(84001)))
								break;
							var currFaellDate = historyCursor.GetDateTime(84018);
							// Strictly greater, so rows due exactly on currentDate are passed over
							// and the next later date is returned.
							if (currFaellDate > currentDate)
								return currFaellDate;
						}
						while (historyCursor.Next());
					}
				}
				else
				{
					// The result of this positioning is not checked; Previous then steps back from
					// wherever the cursor ended up.
					historyCursor.IdxEqual(new ForeignHistoryService.IdxAhis7(currentDate, 0));
					while (historyCursor.Previous())
					{
						if (accountAliases.Any() && !accountAliases.Contains(historyCursor.GetString(84001)))
							break;
						var currFaellDate = historyCursor.GetDateTime(84018);
						// Strictly smaller, so equal dates are skipped, as in the forward branch.
						if (currFaellDate < currentDate)
							return currFaellDate;
					}
				}
			};
			return null;
		}

		/// <remarks>    Variable (used to identify which table in the database the service op works on)</remarks>
		protected int ident = 84000;

		/// <summary>    Index 'Primary' implementation </summary>
		public class IdxAhis0 : Index
		{
			/// <summary>
			/// Index numbers passed to base select the table index; IdxAhis0 and IdxAhis1 both key
			/// on field 84000 alone, and the service uses IdxAhis1.
			/// </summary>
			public IdxAhis0(Int64 hislfd)
				: base(0, new int[] {
				84000 })
			{
				StoreValues(hislfd);
			}
		}

		/// <summary>    Index 'Index_0' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxAhis1 : Index
		{
			public IdxAhis1(Int64 hislfd)
				: base(1, new int[] {
				84000 })
			{
				StoreValues(hislfd);
			}
		}

		/// <summary>    Index 'HAbsID' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxAhis2 : Index
		{
			public IdxAhis2(string hisabsid, string hisempid, int hislfdban, Int64 hislfd)
				: base(2, new int[] {
				84001, 
				84010, 
				84048, 
				84000 })
			{
				StoreValues(hisabsid, hisempid, hislfdban, hislfd);
			}
		}

		/// <summary>    Index 'HAbsID_Dat1' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxAhis3 : Index
		{
			public IdxAhis3(DateTime hisdataus1, Int64 hislfd)
				: base(3, new int[] {
				84029, 
				84000 })
			{
				StoreValues(hisdataus1, hislfd);
			}
		}

		/// <summary>    Index 'HEmpID1' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxAhis4 : Index
		{
			public IdxAhis4(string hisempid, Int64 hislfd)
				: base(4, new int[] {
				84010, 
				84000 })
			{
				StoreValues(hisempid, hislfd);
			}
		}

		/// <summary>    Index 'HEmpID_LfdBan' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxAhis5 : Index
		{
			public IdxAhis5(string hisempid, int hislfdban, Int64 hislfd)
				: base(5, new int[] {
				84010, 
				84048, 
				84000 })
			{
				StoreValues(hisempid, hislfdban, hislfd);
			}
		}

		/// <summary>    Index 'HAbsID1' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxAhis6 : Index
		{
			public IdxAhis6(string hisabsid, Int64 hislfd)
				: base(6, new int[] {
				84001, 
				84000 })
			{
				StoreValues(hisabsid, hislfd);
			}
		}

		/// <summary>    Index 'Akt1' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxAhis7 : Index
		{
			/// <summary>
			/// Due date first, then HisLfd, so rows sharing a date are ordered by running number.
			/// </summary>
			public IdxAhis7(DateTime hisfaell, Int64 hislfd)
				: base(7, new int[] {
				84018, 
				84000 })
			{
				StoreValues(hisfaell, hislfd);
			}
		}

		/// <summary>    Index 'AkzBetrNo' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxAhis8 : Index
		{
			public IdxAhis8(decimal hisbetr, Int64 hislfd)
				: base(8, new int[] {
				84021, 
				84000 })
			{
				StoreValues(hisbetr, hislfd);
			}
		}

		/// <summary>    Index 'R4' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxAhis9 : Index
		{
			public IdxAhis9(string hisbelegnr, Int64 hislfd)
				: base(9, new int[] {
				84062, 
				84000 })
			{
				StoreValues(hisbelegnr, hislfd);
			}
		}

		/// <summary>    Index 'HAuflfd' implementation in order to find the key by a set of request FIELDS  </summary>
		public class IdxAhis10 : Index
		{
			public IdxAhis10(Int64 hisauflfd, Int64 hislfd)
				: base(10, new int[] {
				84061, 
				84000 })
			{
				StoreValues(hisauflfd, hislfd);
			}
		}
	}
}
