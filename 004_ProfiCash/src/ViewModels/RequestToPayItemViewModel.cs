/*
 * Wraps a single IRequestToPay record for display and editing. Nearly every property reads
 * straight from DataStore.Model and writes back through DataStore.SetData, so the view model keeps
 * no separate copy of the record's values. A few read-only properties derive values from the
 * record. The recipient name is fetched from the customer service by ZAlias and then kept, the
 * status tooltip comes from RequestToPayStatusHelper, and placeholder dates are turned into null.
 * InitFromModel lets the base class take the record before a PropertyChanged handler is attached.
 */
using System;
using System.ComponentModel;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
	[IoCRegistration(typeof(IRequestToPayItemViewModel), IoCInstantiationType.Instance)]
	public class RequestToPayItemViewModel : BaseItemViewModel<IRequestToPay>, IRequestToPayItemViewModel
	{
        public RequestToPayItemViewModel()
		{
        }

		/// <summary>
		/// Holds the customer that ZName found for ZAlias; it is assigned only there and reused on
		/// later reads.
		/// </summary>
		private ICustomer customer;
		/// <summary>
		/// Resolved from the Caliburn.Micro IoC container when the instance is created, not at
		/// first use.
		/// </summary>
		private ICustomerService customerService = Caliburn.Micro.IoC.Get<ICustomerService> ();

		/// <summary>
		/// Pattern for all stored properties: the getter returns null while no model is loaded. The
		/// setter does nothing without a model, or when the value equals the current one
		/// (object.Equals, so null to null counts as equal). Otherwise it hands the member
		/// expression and the value to DataStore.SetData. Each property's MaxLength attribute sits
		/// at the end of the line before it.
		/// </summary>
		[Required]
		[MaxLength(10)]
		public long? LfdNr { get { return DataStore.Model?.LfdNr; } set { if(DataStore.Model != null && !Equals(DataStore.Model.LfdNr, value)) { DataStore.SetData(this, () => DataStore.Model.LfdNr, value); } } }		[MaxLength(35)]
		public string AAlias { get { return DataStore.Model?.AAlias; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.AAlias, value)) { DataStore.SetData(this, () => DataStore.Model.AAlias, value); } } }		[MaxLength(8)]
		public int? ABLZ { get { return DataStore.Model?.ABLZ; } set { if(DataStore.Model != null && !Equals(DataStore.Model.ABLZ, value)) { DataStore.SetData(this, () => DataStore.Model.ABLZ, value); } } }		[MaxLength(10)]
		public long? AKtoNr { get { return DataStore.Model?.AKtoNr; } set { if(DataStore.Model != null && !Equals(DataStore.Model.AKtoNr, value)) { DataStore.SetData(this, () => DataStore.Model.AKtoNr, value); } } }		[MaxLength(35)]
		public string ZAlias { get { return DataStore.Model?.ZAlias; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.ZAlias, value)) { DataStore.SetData(this, () => DataStore.Model.ZAlias, value); } } }		[MaxLength(8)]
		public int? ZBLZ { get { return DataStore.Model?.ZBLZ; } set { if(DataStore.Model != null && !Equals(DataStore.Model.ZBLZ, value)) { DataStore.SetData(this, () => DataStore.Model.ZBLZ, value); } } }		[MaxLength(10)]
		public long? ZKtoNr { get { return DataStore.Model?.ZKtoNr; } set { if(DataStore.Model != null && !Equals(DataStore.Model.ZKtoNr, value)) { DataStore.SetData(this, () => DataStore.Model.ZKtoNr, value); } } }		[MaxLength(35)]
		public string ZIBAN { get { return DataStore.Model?.ZIBAN; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.ZIBAN, value)) { DataStore.SetData(this, () => DataStore.Model.ZIBAN, value); } } }		[MaxLength(3)]
		public string WKZ { get { return DataStore.Model?.WKZ; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.WKZ, value)) { DataStore.SetData(this, () => DataStore.Model.WKZ, value); } } }		[MaxLength(12, 2)]
		public decimal? Betrag { get { return DataStore.Model?.Betrag; } set { if(DataStore.Model != null && !Equals(DataStore.Model.Betrag, value)) { DataStore.SetData(this, () => DataStore.Model.Betrag, value); } } }		[MaxLength(32)]
		public string E2e_ref { get { return DataStore.Model?.E2e_ref; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.E2e_ref, value)) { DataStore.SetData(this, () => DataStore.Model.E2e_ref, value); } } }		[MaxLength(35)]
		public string Zweck1 { get { return DataStore.Model?.Zweck1; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.Zweck1, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck1, value); } } }		[MaxLength(35)]
		public string Zweck2 { get { return DataStore.Model?.Zweck2; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.Zweck2, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck2, value); } } }		[MaxLength(35)]
		public string Zweck3 { get { return DataStore.Model?.Zweck3; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.Zweck3, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck3, value); } } }		[MaxLength(35)]
		public string Zweck4 { get { return DataStore.Model?.Zweck4; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.Zweck4, value)) { DataStore.SetData(this, () => DataStore.Model.Zweck4, value); } } }		[MaxLength(8)]
		public DateTime? Abldat { get { return DataStore.Model?.Abldat; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.Abldat, value)) { DataStore.SetData(this, () => DataStore.Model.Abldat, value); } } }		[MaxLength(8)]
		public DateTime? Zahldat { get { return DataStore.Model?.Zahldat; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.Zahldat, value)) { DataStore.SetData(this, () => DataStore.Model.Zahldat, value); } } }		[MaxLength(35)]
		public string Belegname { get { return DataStore.Model?.Belegname; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.Belegname, value)) { DataStore.SetData(this, () => DataStore.Model.Belegname, value); } } }
		[MaxLength(260)]
		public string Belegpath { get { return DataStore.Model?.Belegpath; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.Belegpath, value)) { DataStore.SetData(this, () => DataStore.Model.Belegpath, value); } } }
		/// <summary>
		/// The three bool? flags use the same pattern; null, false and true are three distinct
		/// values for the Equals check, so changing null to false is stored.
		/// </summary>
		[MaxLength(1)]
		public bool? Anfbeleg { get { return DataStore.Model?.Anfbeleg; } set { if(DataStore.Model != null && !Equals(DataStore.Model.Anfbeleg, value)) { DataStore.SetData(this, () => DataStore.Model.Anfbeleg, value); } } }		[MaxLength(1)]
		public bool? Aendbetr { get { return DataStore.Model?.Aendbetr; } set { if(DataStore.Model != null && !Equals(DataStore.Model.Aendbetr, value)) { DataStore.SetData(this, () => DataStore.Model.Aendbetr, value); } } }		[MaxLength(1)]
		public bool? Aenddatum { get { return DataStore.Model?.Aenddatum; } set { if(DataStore.Model != null && !Equals(DataStore.Model.Aenddatum, value)) { DataStore.SetData(this, () => DataStore.Model.Aenddatum, value); } } }		[MaxLength(15)]
		public string Zahlart { get { return DataStore.Model?.Zahlart; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.Zahlart, value)) { DataStore.SetData(this, () => DataStore.Model.Zahlart, value); } } }		[MaxLength(50)]
		public string Status { get { return DataStore.Model?.Status; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.Status, value)) { DataStore.SetData(this, () => DataStore.Model.Status, value); } } }		[MaxLength(4)]
		public int? JobNr { get { return DataStore.Model?.JobNr; } set { if(DataStore.Model != null && !Equals(DataStore.Model.JobNr, value)) { DataStore.SetData(this, () => DataStore.Model.JobNr, value); } } }
		/// <summary>
		/// DateTime(1,1,1), the default DateTime value, reads as null, so an unset date appears
		/// empty. Any other stored value passes through unchanged, and a missing model also gives
		/// null.
		/// </summary>
		public DateTime? UpdateDatum { get { return DataStore.Model?.UpdateDatum == new DateTime(1,1,1) ?  new DateTime?() : DataStore.Model?.UpdateDatum; } set { if(DataStore.Model != null && !Equals(DataStore.Model.UpdateDatum, value)) { DataStore.SetData(this, () => DataStore.Model.UpdateDatum, value); } } }
		public string UpdateZeit { get { return DataStore.Model?.UpdateZeit; } set { if(DataStore.Model != null && !Equals(DataStore.Model.UpdateZeit, value)) { DataStore.SetData(this, () => DataStore.Model.UpdateZeit, value); } } }
		/// <summary>
		/// TurnoverNumber feeds HasTurnover; OrderId follows on the same line with the standard
		/// pattern and carries no MaxLength.
		/// </summary>
		public long? TurnoverNumber { get { return DataStore.Model?.TurnoverNumber; } set { if(DataStore.Model != null && !Equals(DataStore.Model.TurnoverNumber, value)) { DataStore.SetData(this, () => DataStore.Model.TurnoverNumber, value); } } }		public string OrderId { get { return DataStore.Model?.OrderId; } set { if(DataStore.Model != null && !Equals(DataStore.Model.OrderId, value)) { DataStore.SetData(this, () => DataStore.Model.OrderId, value); } } }
		/// <summary>
		/// Same placeholder mapping as UpdateDatum: a stored DateTime(1,1,1) reads as null.
		/// </summary>
		public DateTime? ErstDatum { get { return DataStore.Model?.ErstDatum == new DateTime(1,1,1) ?  new DateTime?() : DataStore.Model?.ErstDatum; } set { if(DataStore.Model != null && !Equals(DataStore.Model.ErstDatum, value)) { DataStore.SetData(this, () => DataStore.Model.ErstDatum, value); } } }
		[MaxLength(1)]
		public string XXX { get { return DataStore.Model?.XXX; } set { if(DataStore.Model != null && !Equals(DataStore.Model?.XXX, value)) { DataStore.SetData(this, () => DataStore.Model.XXX, value); } } }
		/// <summary>
		/// Read-only and lazy. If a customer is already held, its Name is returned without calling
		/// the service. Otherwise a non-empty ZAlias is looked up by primary key and the result is
		/// kept. When ZAlias is empty or null, or the lookup gives null, the result is null and the
		/// next read tries again.
		/// </summary>
		public string ZName {
			get {
				if (customer != null)
				{
					return customer.Name;
				}

				if (!string.IsNullOrEmpty(ZAlias))
				{
					customer = customerService.GetByPK(ZAlias);
				}
				return customer?.Name;
			}
		}
		/// <summary>
		/// Lifted comparison: a null TurnoverNumber gives false, as do 0 and negative numbers; 5
		/// gives true.
		/// </summary>
		public bool HasTurnover { get { return TurnoverNumber > 0; } }
        /// <summary>
        /// Passes the raw Status to the helper to get the tooltip text; Status is null while no
        /// model is loaded.
        /// </summary>
        public string StatusToolTip { get { return RequestToPayStatusHelper.RequestToPayStatusReasonToText(Status); } }
		/// <summary>
		/// Constant type tag, the same for every item of this view model.
		/// </summary>
		public string Typ { get { return "RTP"; } }

		/// <summary>
		/// Subscribes OnPropertyChanged only after the base class has taken the model.
		/// </summary>
		public override void InitFromModel(IRequestToPay model)
		{
			base.InitFromModel(model);
			PropertyChanged += OnPropertyChanged;
        }

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
		}
		/// <summary>
		/// Exposes the record held by DataStore itself, so callers see the changes made through the
		/// setters above.
		/// </summary>
		public IRequestToPay Model { get { return DataStore.Model; } }

	}
}
