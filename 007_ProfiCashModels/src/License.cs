/*
 * Records which modules are licensed as separate Boolean flags and folds them into one
 * ModuleLicenseFlag bitmask on each read.
 */
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class License : ILicense
	{
		public bool HasHBCI { get; set; }
		public bool HasEBICS{ get; set; }
		public bool HasAZV { get; set; }
		public bool HasCMM { get; set; }
		public bool HasWP { get; set; }
		public ModuleLicenseFlag LicenseFlags
		{
			get
			{
				// Starts from None and ORs in one bit per true flag; for example HasHBCI and HasWP
				// true give HBCI | WP, and all false give None.
				ModuleLicenseFlag result = ModuleLicenseFlag.None;
				if ( HasHBCI )
					result |= ModuleLicenseFlag.HBCI;
				if ( HasEBICS )
					result |= ModuleLicenseFlag.EBICS;
				if ( HasAZV )
					result |= ModuleLicenseFlag.AZV;
				if ( HasCMM )
					result |= ModuleLicenseFlag.CMM;
				if ( HasWP )
					result |= ModuleLicenseFlag.WP;

				return result;
			}
		}
	}
}
