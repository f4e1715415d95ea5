/*
 * Defines a cloneable model of flat read-write properties: long sequence numbers and timestamp,
 * DateTime dates, integer and string codes, and long amounts.
 */
namespace ProfiCash.Interfaces.Models
{
	using System;
	using ProfiCash.Interfaces.Models.Base;

	public interface IDataReporting : IModel, ICloneable
	{
		#region Properties

		long LfdNrAuf { get; set; }

		long LfdNrHis { get; set; }

		long Timestamp { get; set; }

		DateTime Buchdatum { get; set; }

		string Formular { get; set; }

		int Art { get; set; }

		int Belegart { get; set; }

		int DKZ { get; set; }

		/// <summary>
		/// Betrag, WertpAnz and WertpBetr are long, unlike the decimal amounts in the other models.
		/// </summary>
		long Betrag { get; set; }

		string WKZ { get; set; }

		bool Storno { get; set; }

		string LKZ { get; set; }

		/// <summary>
		/// Pairs such as LKZ/LKZBez and WNR/WNRBez are independent properties; nothing here keeps
		/// them in step.
		/// </summary>
		string LKZBez { get; set; }

		string VKZ { get; set; }

		string Zweck { get; set; }

		int WNR { get; set; }

		string WNRBez { get; set; }

		string ISIN { get; set; }

		string ISINBEZ { get; set; }

		long WertpAnz { get; set; }

		long WertpBetr { get; set; }

		string Investor { get; set; }

		DateTime ErstDatum { get; set; }

		string AAlias { get; set; }

		int BUBAFrNr { get; set; }

		int Radio_Z10 { get; set; }

		int IZV0_AZV1 { get; set; }

		#endregion
	}
}
