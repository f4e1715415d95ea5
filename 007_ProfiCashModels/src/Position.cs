/*
 * Holds one position record with account, date, sequence and name fields plus a second set
 * prefixed A_. Equality and hashing use one key joined from Alias, BLZ, KtoNr, IBAN, Referenz and
 * Datum.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class Position : Model, IPosition
	{
		public String Alias { get; set; }
		public int BLZ { get; set; }
		public long KtoNr { get; set; }
		public String IBAN { get; set; }
		public String Referenz { get; set; }
		public DateTime Datum { get; set; }
		public int Nr { get; set; }
		public String Name { get; set; }
		public int Sequenz { get; set; }
		public int LS_Typ { get; set; }
		public DateTime Nutzung { get; set; }
		public string SEPA_LS_ID { get; set; }
		public String Zuordnung { get; set; }
		public String A_Referenz { get; set; }
		public string A_LS_ID { get; set; }
		public String A_Name { get; set; }
		public String A_IBAN { get; set; }
		public String A_BIC { get; set; }
		public DateTime Chg_Datum { get; set; }
		public String abweichKnd { get; set; }

		private static String getPK( IPosition obj )
		{
			// A null Alias, IBAN or Referenz adds nothing, so null and empty compare equal; Datum
			// enters with its time of day.
			return obj.Alias + obj.BLZ.ToString() + obj.KtoNr.ToString() + obj.IBAN + obj.Referenz + obj.Datum.ToString();
		}

		/// <summary>
		/// Any IPosition with the same key matches; a null argument gives false.
		/// </summary>
		public override bool Equals( Object obj )
		{
			if ( obj == null )
				return false;
			else 
				return obj is IPosition && Equals( getPK( this ), getPK( ( IPosition )obj ) );
		}

		/// <summary>
		/// Follows the same key, so changing a key field on a stored position breaks hash lookups.
		/// </summary>
		public override int GetHashCode()
		{
			return getPK( this ).GetHashCode();
		}
	}
}
