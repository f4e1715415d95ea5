/*
 * Holds one order group: text fields Zweck1 to Zweck14, amount, currency code, start and end
 * dates, Turnus and further booking fields. Identity rests on Nr alone, so two groups with the
 * same Nr are equal however much else differs.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class OrderGroup : Model, IOrderGroup
	{
		public int Nr { get; set; }
		public String Name { get; set; }
		public String Zweck1 { get; set; }
		public String Zweck2 { get; set; }
		public String Zweck3 { get; set; }
		public String Zweck4 { get; set; }
		public String Zweck5 { get; set; }
		public String Zweck6 { get; set; }
		public String Zweck7 { get; set; }
		public String Zweck8 { get; set; }
		public String Zweck9 { get; set; }
		public String Zweck10 { get; set; }
		public String Zweck11 { get; set; }
		public String Zweck12 { get; set; }
		public String Zweck13 { get; set; }
		public String Zweck14 { get; set; }
		public String WKZ { get; set; }
		public Decimal Betrag { get; set; }
		public DateTime Beginn { get; set; }
		public DateTime Ende { get; set; }
		public String Turnus { get; set; }
		public String TxtSchl { get; set; }
		public Decimal Brutto { get; set; }
		public Decimal Skontopro { get; set; }
		public Decimal Skontoabs { get; set; }
		public String BelegNr { get; set; }
		public String Fibu { get; set; }
		public Decimal Mwstpro { get; set; }
		public Decimal Mwstabs { get; set; }
		public String Kategorie { get; set; }
		public String UKategorie { get; set; }
		public Boolean Chk_Beginn { get; set; }
		public String VerwSchl { get; set; }
		public String Referenz { get; set; }
		public String AAlias { get; set; }
		public String abweichKnd { get; set; }
		public String NrAndName
		{
			get
			{
				// Nr 0 yields an empty string; otherwise, for example, Nr 7 with Name "Rent" gives
				// "7 Rent".
				if ( Nr == 0 )
					return String.Empty;
				else
					return Nr.ToString() + " " + Name;
			}
		}

		/// <summary>
		/// Key shared by Equals and GetHashCode; only Nr counts.
		/// </summary>
		private static String getPK( IOrderGroup obj )
		{
			return obj.Nr.ToString();
		}

		/// <summary>
		/// Any IOrderGroup with the same Nr matches, even one of another class; a null argument
		/// gives false.
		/// </summary>
		public override bool Equals( Object obj )
		{
			if ( obj == null )
				return false;
			else 
				return obj is IOrderGroup && Equals( getPK( this ), getPK( ( IOrderGroup )obj ) );
		}

		/// <summary>
		/// Hashes the same key as Equals, so equal groups hash alike; changing Nr while the group
		/// is stored in a hash set or as a dictionary key makes it unfindable.
		/// </summary>
		public override int GetHashCode()
		{
			return getPK( this ).GetHashCode();
		}
	}
}
