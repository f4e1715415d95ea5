/*
 * Holds an Art code and a Zweck text; equality and hashing use Art's digits followed by Zweck, so
 * Art 2 with Zweck "X" gives key "2X".
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class Purpose : Model, IPurpose
	{
		public int Art { get; set; }
		public String Zweck { get; set; }

		private static String getPK( IPurpose obj )
		{
			return obj.Art.ToString() + obj.Zweck;
		}

		public override bool Equals( Object obj )
		{
			if ( obj == null )
				return false;
			else 
				return obj is IPurpose && Equals( getPK( this ), getPK( ( IPurpose )obj ) );
		}

		public override int GetHashCode()
		{
			return getPK( this ).GetHashCode();
		}
	}
}
