/*
 * Defines a cloneable model holding BanId with an int BanLfdnr, account, name and address strings,
 * int codes and two bool flags.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IForeignCustomerAccounts : IModel, ICloneable
	{
		#region Properties

		string BanId { get; set; }

		int BanLfdnr { get; set; }

		string BanKonto { get; set; }

		string BanSwift { get; set; }

		string BanVer { get; set; }

		string BanName { get; set; }

		string BanAdr1 { get; set; }

		string BanAdr2 { get; set; }

		string BanAdr3 { get; set; }

		int BanCode { get; set; }

		string BanWae { get; set; }

		int BanLzb { get; set; }

		string BanLeit { get; set; }

		string BanIBAN { get; set; }

		string BanLC { get; set; }

		bool BanTipa { get; set; }

		string BanIso { get; set; }

		/// <summary>
		/// The four Tip address lines (2 to 5) are separate from BanAdr1 to BanAdr3 and can hold
		/// different values.
		/// </summary>
		string BanAdr2Tip { get; set; }

		string BanAdr3Tip { get; set; }

		string BanAdr4Tip { get; set; }

		string BanAdr5Tip { get; set; }

		string BanInfo { get; set; }

		bool BanMonaco { get; set; }

		#endregion
	}
}
