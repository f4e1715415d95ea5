/*
 * Holds one user's login and per-user settings: password fields, Boolean *_erl flags, Gesperrt
 * with the Anz_fehl and Max_fehl counters, window and field positions, proxy data and key
 * directories. Identity rests on FrmNr and UserValue joined into one string, so the same UserValue
 * under two FrmNr values counts as two users.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class User : Model, IUser
	{
		public int FrmNr { get; set; }
		public String UserValue { get; set; }
		public String Passwort { get; set; }
		public Boolean Dat_erl { get; set; }
		public Boolean Dta_erl { get; set; }
		public Boolean Sta_erl { get; set; }
		public Boolean Dfue_erl { get; set; }
		public Boolean Tan_erl { get; set; }
		public Boolean Verw_erl { get; set; }
		public String EU_PW_A004 { get; set; }
		public String EU_PW { get; set; }
		public String EU_SK_A004 { get; set; }
		public String EU_SKPATH { get; set; }
		public Boolean EU_PWSPEI { get; set; }
		public Boolean Uschr_erl { get; set; }
		public String RKF { get; set; }
		public String Menu { get; set; }
		public String WinPos { get; set; }
		public String Field199Pos { get; set; }
		public String Field209Pos { get; set; }
		public String SPK { get; set; }
		public String HBCIKeyDir { get; set; }
		public Boolean Split_erl { get; set; }
		public Boolean Gesperrt { get; set; }
		public int Anz_fehl { get; set; }
		public int Max_fehl { get; set; }
		public Boolean Kto_neu { get; set; }
		public String Proxy_User { get; set; }
		public String Proxy_Pass { get; set; }
		public String EU_US_A004 { get; set; }
		public String EU_US_A003 { get; set; }
		public String FTAMKeyDir { get; set; }
		public String Field225Pos { get; set; }
		public String Field228Pos { get; set; }
		public String Icons { get; set; }
		public int PassTage { get; set; }
		public DateTime PassDatum { get; set; }
		public String TxtSchl { get; set; }
		public Boolean ProxyAuth { get; set; }
		public String User_Art { get; set; }
		public String Profil_M { get; set; }
		public String Profil_K { get; set; }
		public String VRRS_Name { get; set; }
		public String VRRS_Pass { get; set; }
		public byte[] MenuBytes { get; set; }
		public Boolean NoUpdate { get; set; }
		public String Field251Pos { get; set; }
		public int Iconstyle { get; set; }

		private static String getPK( IUser obj )
		{
			// A null UserValue adds nothing, so it equals an empty one; for example FrmNr 3 with
			// "admin" gives "3admin".
			return obj.FrmNr.ToString() + obj.UserValue;
		}

		/// <summary>
		/// Any IUser with the same key matches, whatever its other fields hold; a null argument
		/// gives false.
		/// </summary>
		public override bool Equals( Object obj )
		{
			if ( obj == null )
				return false;
			else
				return obj is IUser && Equals( getPK( this ), getPK( ( IUser )obj ) );
		}

		/// <summary>
		/// Uses the same key as Equals, so changing FrmNr or UserValue on a stored user breaks hash
		/// lookups.
		/// </summary>
		public override int GetHashCode()
		{
			return getPK( this ).GetHashCode();
		}

		public Boolean IsMaster 
		{
			get
			{
				// Case-sensitive ordinal comparison: "Master" does not count, and a null UserValue
				// gives false.
				return UserValue == "master";
			}
		}
		/// <summary>
		/// Not part of identity; Clone copies only this reference, so a clone shares the same
		/// company object.
		/// </summary>
		public ICompany Company { get; set; }
	}
}
