using System;
using ProfiCash.Common;
using System.Windows.Input;
using Caliburn.Micro;
using System.Text.RegularExpressions;
using ProfiCash.Common.Attributes;
using ProfiCash.ViewModels.Base;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.Models;
using ProfiCash.Common.Extensions;
using ProfiCash.Interfaces.ViewModels.Base;


namespace ProfiCash.ViewModels
{

	/// <summary>
	/// Aufladen eines PrePaid Handys<br/>
	/// Abschnitt <b>PREPAID-HANDY 2</b>
	/// </summary>
	[IoCRegistration(typeof(IPrepaidHandy2ViewModel), IoCInstantiationType.Factory)]
	public class PrepaidHandy2ViewModel
		: BackendViewModel, IPrepaidHandy2ViewModel
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		public PrepaidHandy2ViewModel()
			: base(Captions.RibbonButton_PrepaidHandy)
		{
		}


		/// <summary>
		/// <inheritdoc cref="IPrepaidHandy2ViewModel.LadeBetragVarMin"/>
		/// </summary>
		public int LadeBetragVarMin
		{
			get { return ladeBetragVarMin; }
			set {Set(ref ladeBetragVarMin, value); }
		}
		private int ladeBetragVarMin;


		/// <summary>
		/// <inheritdoc cref="IPrepaidHandy2ViewModel.LadeBetragVarMax"/>
		/// </summary>
		public int LadeBetragVarMax
		{
			get { return ladeBetragVarMax; }
			set {Set(ref ladeBetragVarMax, value); }
		}
		private int ladeBetragVarMax;


		/// <summary>
		/// <inheritdoc cref="IPrepaidHandy2ViewModel.ChargeAmount"/>
		/// </summary>
		public int ChargeAmount { get => chargeAmount; set => Set(ref chargeAmount, value); }
		private int chargeAmount;


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_Handynummer"/>
		/// </summary>
		public StringMember Handynummer { get; } = new StringMember { Id = 10 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_Blz"/>
		/// </summary>
		public IntMember Blz { get; } = new IntMember { Id = 22 };


		/// <summary>
		/// Hilfsfeld zur Ermittlung des Kontos<br/>
		/// Autarkes Feld im Datenlagers
		/// </summary>
		public StringMember Ktonr { get; } = new StringMember { Id = 23 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_KontoListe"/>
		/// </summary>
		public SListMember KontoListe { get; } = new SListMember { Id = 6 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_AnbieterListe"/>
		/// </summary>
		public SListMember AnbieterListe { get; } = new SListMember { Id = 8 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_RbLadeBetrag1"/>
		/// </summary>
		public CheckbuttonMember RbLadeBetrag1 { get; } = new CheckbuttonMember { Id = 12 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_RbLadeBetrag2"/>
		/// </summary>
		public CheckbuttonMember RbLadeBetrag2 { get; } = new CheckbuttonMember { Id = 13 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_RbLadeBetrag3"/>
		/// </summary>
		public CheckbuttonMember RbLadeBetrag3 { get; } = new CheckbuttonMember { Id = 14 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_RbLadeBetrag4"/>
		/// </summary>
		public CheckbuttonMember RbLadeBetrag4 { get; } = new CheckbuttonMember { Id = 15 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_RbLadeBetragVar"/>
		/// </summary>
		public CheckbuttonMember RbLadeBetragVar { get; } = new CheckbuttonMember { Id = 16 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_EditLadeBetragVar"/>
		/// </summary>
		public IntMember EditLadeBetragVar { get; } = new IntMember { Id = 17 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_TextLadeBetragVar"/>
		/// </summary>
		public StringMember TextLadeBetragVar { get; } = new StringMember { Id = 18 };

		/// <summary>
		/// <see cref="DatenlagerAPI.Member_Unused1"/>
		/// </summary>
		public StringMember Unused1 { get; } = new StringMember { Id = 5 };


		/// <summary>
		/// <see cref="DatenlagerAPI.Member_OkButton"/>
		/// </summary>
		public CaptionMember OkButton { get; } = new CaptionMember { Id = 1 };


		public override void InitFromModel(string t = "")
		{
			// Base initialisation runs first; the callback and the backend services are only wired
			// up after it.
			base.InitFromModel();
			RegisterCustomCallback(CustomCallback);

			// The services are resolved here rather than in the constructor, so a list selection
			// that fires before InitFromModel would hit null services.
			bankService = IoC.Get<IBankService>();
			applicantAccountService = IoC.Get<IApplicantAccountService>();

			// Handlers are attached before the backend call, so any SelectedItem change it causes
			// already recalculates bank, account, limits and amount.
			KontoListe.PropertyChanged += KontoListe_PropertyChanged;
			AnbieterListe.PropertyChanged += AnbieterListe_PropertyChanged;

			RbLadeBetrag1.PropertyChanged += ChargeAmount_PropertyChanged;
			RbLadeBetrag2.PropertyChanged += ChargeAmount_PropertyChanged;
			RbLadeBetrag3.PropertyChanged += ChargeAmount_PropertyChanged;
			RbLadeBetrag4.PropertyChanged += ChargeAmount_PropertyChanged;
			RbLadeBetragVar.PropertyChanged += ChargeAmount_PropertyChanged;
			EditLadeBetragVar.PropertyChanged += ChargeAmount_PropertyChanged;

			// Widget-Daten anfordern - Funktion ist *hier* absichtlich blind / leer!
			CallBackend(226, (db, win) => { });
		}


		/// <inheritdoc cref="DataTransferViewModel.OpenNavAndDatatransfer(ViewModels.Base.BackendViewModel, string, string)"/>
		private string CustomCallback(string oldValue, string newValue)
		{
			return DataTransferViewModel.OpenNavAndDatatransfer(this, oldValue, newValue);
		}


		/// <summary>
		/// Wird ein Konto ausgerufen -> Bank / Applicant holen
		/// </summary>
		private void KontoListe_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(SListMember.SelectedItem))
			{
				// The backend is told about the account choice first, so Blz holds the matching
				// value before the bank lookup reads it.
				CallBackend(226, (db, win) => db.dlg_button(win, 6));
				Bank = bankService.GetByPK(Blz.Value);
				Account = applicantAccountService.GetByAlias(KontoListe.SelectedItem);
			}
		}


		/// <summary>
		/// Wird ein Anbieter gewechselt -> Min/Max berechnen
		/// </summary>
		private void AnbieterListe_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(SListMember.SelectedItem))
			{
				// After this backend call TextLadeBetragVar holds the range text for the chosen
				// provider, which is parsed below.
				CallBackend(226, (db, win) => db.dlg_button(win, 8));
				if (!string.IsNullOrEmpty(TextLadeBetragVar.Value))
				{
					// The text is split on single spaces and the first and third parts are read as
					// min and max, e.g. "5 - 50" gives min 5 and max 50. With fewer than three
					// parts the old limits stay unchanged.
					string[] splitTexLadeBetragVar = TextLadeBetragVar.Value.Split(' ');
					if (splitTexLadeBetragVar != null && splitTexLadeBetragVar.Length > 2)
					{
						// A part that is not a plain integer becomes 0 instead of throwing.
						if (!int.TryParse(splitTexLadeBetragVar[0], out int min))
							min = 0;
						LadeBetragVarMin = min;
						if (!int.TryParse(splitTexLadeBetragVar[2], out int max))
							max = 0;
						LadeBetragVarMax = max;
						// The free amount is reset to the new minimum, which also raises a Value
						// change and recomputes ChargeAmount.
						EditLadeBetragVar.Value = LadeBetragVarMin;
					}
				}
			}
		}


		/// <summary>
		/// Wird der Betrag geändert -> Betrag neu berechnen
		/// </summary>
		private void ChargeAmount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only checked-state and value changes count; other property notifications from the
			// members are ignored.
			if (e.PropertyName == nameof(CheckbuttonMember.Checked) || e.PropertyName == nameof(IntMember.Value))
				ChargeAmount = getChargeAmount();
		}


		/// <summary>
		/// Anhand des ausgewählten Radio-Buttons den Lade-Betrag anhand von <see cref="TextLadeBetragVar"/>
		/// ermitteln. Voreingestellt sind die Min-Werte der gerätespezifischen Unterstützung.<br/>
		/// Hinweise: min/max leider nicht sicher extrahierbar
		/// </summary>
		/// <returns>Den zu ladende Betrag in Euro</returns>
		private int getChargeAmount()
		{
			// When no button is checked the amount stays 0.
			int chargeAmount = 0;
			// The fixed buttons are tried in order and the first checked one wins. Its label is
			// reduced to its digits, so "15 EUR" gives 15. A label with no digits makes int.Parse
			// throw.
			if (RbLadeBetrag1.Checked)
				chargeAmount = int.Parse(Regex.Replace(RbLadeBetrag1.Value, "[^0-9]", ""));
			else if (RbLadeBetrag2.Checked)
				chargeAmount = int.Parse(Regex.Replace(RbLadeBetrag2.Value, "[^0-9]", ""));
			else if (RbLadeBetrag3.Checked)
				chargeAmount = int.Parse(Regex.Replace(RbLadeBetrag3.Value, "[^0-9]", ""));
			else if (RbLadeBetrag4.Checked)
				chargeAmount = int.Parse(Regex.Replace(RbLadeBetrag4.Value, "[^0-9]", ""));
			else if (RbLadeBetragVar.Checked)
				chargeAmount = EditLadeBetragVar.Value;
			return chargeAmount;
		}


		/// <summary>
		/// Command DoCharge
		/// </summary>
		public ICommand DoChargeCommand => doChargeCommand ?? (doChargeCommand = new DelegateCommand(DoCharge, CanDoCharge));
		private ICommand doChargeCommand;


		/// <summary>
		/// Funktion DoCharge
		/// </summary>
		private void DoCharge()
		{
			CallBackend(226, (db, win) => db.dlg_button(win, 1));
		}


		/// <summary>
		/// Prüfung, ob per <see cref="Handynummer"/> die
		/// Aktion ausgeführt werden kann
		/// </summary>
		private bool CanDoCharge()
		{
			// More than seven characters are needed; a null number makes the comparison false.
			return Handynummer.Value?.Length > 7;
		}


		private IApplicantAccountService applicantAccountService;
		private IApplicantAccount account;
		/// <inheritdoc cref="IPrepaidHandy2ViewModel.Account"/>
		public IApplicantAccount Account { get => account; set => Set(ref account, value); }


		private IBankService bankService;
		private IBank bank;
		/// <inheritdoc cref="IPrepaidHandy2ViewModel.Bank"/>
		public IBank Bank { get => bank; set => Set(ref bank, value); }
	}
}
