/*
 * Holds a named, versioned list of Mobilfunkanbieter entries, which stays null until assigned.
 */
using System;
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class PPDS : IPPDS
	{
		#region IPPDS Members
		public string Name { get; set; }
		public int Version { get; set; }
		public IList<IMobilfunkanbieter> Anbieter { get; set; }
		#endregion
	}
}
