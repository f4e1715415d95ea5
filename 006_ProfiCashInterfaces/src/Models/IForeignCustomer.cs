/*
 * Defines a cloneable customer record with a string id, name and three address lines, int code and
 * group, and further string codes.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;

	using ProfiCash.Interfaces.Models.Base;

	public interface IForeignCustomer : IModel, ICloneable
	{
		#region Properties

		string EmpId { get; set; }

		string EmpName { get; set; }

		string EmpAdr1 { get; set; }

		string EmpAdr2 { get; set; }

		string EmpAdr3 { get; set; }

		int EmpCode { get; set; }

		string EmpWirt { get; set; }

		string EmpFibu { get; set; }

		int EmpGrp { get; set; }

		string EmpIso { get; set; }

		#endregion
	}
}
