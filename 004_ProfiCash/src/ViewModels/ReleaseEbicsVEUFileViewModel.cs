/*
 * Drives backend dialog 229: each command and each change on the bank list or the two checkboxes
 * is sent as a button press whose number equals the Id of the matching member. InitFromModel must
 * run first; it opens the dialog, registers the custom callback, subscribes to the member change
 * events, and then fakes a bank selection so that button 5 and the bank name lookup run once at
 * start. Each command's CanExecute reads the Enabled flag of the member with the same Id, so
 * backend state decides which commands are available.
 */
using System.ComponentModel;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;


namespace ProfiCash.ViewModels
{
	[IoCRegistrationAttribute(typeof(IReleaseEbicsVEUFileViewModel), IoCInstantiationType.InstancePerUse)]
	public class ReleaseEbicsVEUFileViewModel : BackendViewModel, IReleaseEbicsVEUFileViewModel
	{
		/// <summary>
		/// Each command is built on first read and cached in its field, so later reads return the
		/// same instance; this one presses button 1, the Id of WIN_229_OK, and is enabled only
		/// while that member is.
		/// </summary>
		public ICommand BestandAbholenCommand => bestandAbholenCommand ?? (bestandAbholenCommand = new DelegateCommand(() => { PressBackendButton(1); }, () => WIN_229_OK.Enabled));
		private ICommand bestandAbholenCommand;
		public ICommand StatusProtokollAbholenCommand => statusProtokollAbholenCommand ?? (statusProtokollAbholenCommand = new DelegateCommand(() => { PressBackendButton(15); }, () => WIN_229_PUSHBUTTON_PTK.Enabled));
		private ICommand statusProtokollAbholenCommand;
		public ICommand UnterschreibenCommand => unterschreibenCommand ?? (unterschreibenCommand = new DelegateCommand(() => { PressBackendButton(9); }, () => WIN_229_PUSHBUTTON_SIGN.Enabled));
		private ICommand unterschreibenCommand;
		public ICommand StornierenCommand => stornierenCommand ?? (stornierenCommand = new DelegateCommand(() => { PressBackendButton(10); }, () => WIN_229_PUSHBUTTON_STORNO.Enabled));
		private ICommand stornierenCommand;
		public ICommand BegleitZettelCommand => begleitZettelCommand ?? (begleitZettelCommand = new DelegateCommand(() => { PressBackendButton(11); }, () => WIN_229_PUSHBUTTON_SHOW_BGZ.Enabled));
		private ICommand begleitZettelCommand;
		public ICommand AuftraegeAnzeigenCommand => auftraegeAnzeigenCommand ?? (auftraegeAnzeigenCommand = new DelegateCommand(() => { PressBackendButton(12); }, () => WIN_229_PUSHBUTTON_SHOW_AUFTR.Enabled));
		private ICommand auftraegeAnzeigenCommand;

		/// <summary>
		/// Filled only by BankChanged, from the parsed WIN_229_TEXT_BLZ value.
		/// </summary>
		public string BankName { get { return bankName; } set { Set(ref bankName, value); } }
		private string bankName;


		/// <summary>
		/// Ids are the backend control numbers, and PressBackendButton is called with the same
		/// numbers; they are not declared in order, since the table has Id 6 but is listed last.
		/// </summary>
		public CaptionMember WIN_229_CANCEL { get; } = new CaptionMember { Id = 2, Default = string.Empty };
		public CaptionMember WIN_229_OK { get; } = new CaptionMember { Id = 1, Default = string.Empty };
		public StringMember WIN_229_TEXT_68 { get; } = new StringMember { Id = 3 };
		public CaptionMember WIN_229_GROUPBOX_76 { get; } = new CaptionMember { Id = 4, Default = string.Empty };
		public SListMember WIN_229_LISTBUTTON_BPD_KUERZEL { get; } = new SListMember { Id = 5 };
		public CaptionMember WIN_229_GROUPBOX_TABLE { get; } = new CaptionMember { Id = 7, Default = string.Empty };
		public CaptionMember WIN_229_GROUPBOX_81 { get; } = new CaptionMember { Id = 8, Default = string.Empty };
		public CaptionMember WIN_229_PUSHBUTTON_SIGN { get; } = new CaptionMember { Id = 9, Default = string.Empty };
		public CaptionMember WIN_229_PUSHBUTTON_STORNO { get; } = new CaptionMember { Id = 10, Default = string.Empty };
		public CaptionMember WIN_229_PUSHBUTTON_SHOW_BGZ { get; } = new CaptionMember { Id = 11, Default = string.Empty };
		public CaptionMember WIN_229_PUSHBUTTON_SHOW_AUFTR { get; } = new CaptionMember { Id = 12, Default = string.Empty };
		public CheckbuttonMember WIN_229_CHECKBOX_ALLE_DETAILS { get; } = new CheckbuttonMember { Id = 13 };
		public CheckbuttonMember WIN_229_CHECKBOX_UEBERSICHT { get; } = new CheckbuttonMember { Id = 14 };
		public CaptionMember WIN_229_PUSHBUTTON_PTK { get; } = new CaptionMember { Id = 15, Default = string.Empty };
		public StringMember WIN_229_TEXT_85 { get; } = new StringMember { Id = 16 };
		public StringMember WIN_229_TEXT_77 { get; } = new StringMember { Id = 17 };
		public StringMember WIN_229_TEXT_BLZ { get; } = new StringMember { Id = 18 };
		public TableMember WIN_229_CUSTOM_TABLE { get; } = new TableMember { Id = 6 };
		/// <summary>
		/// Shared by CreateDialog and PressBackendButton, so every call addresses the same dialog.
		/// </summary>
		private readonly int DIALOG_NUMBER = 229;
		private IBankService bankService;

		public ReleaseEbicsVEUFileViewModel(IBankService bankService) : base(Captions.ReleaseEbicsFile_TITLE)
		{
			this.bankService = bankService;
		}

		public override void InitFromModel(string t = "")
		{
			base.InitFromModel();

			// The dialog is created before the handlers are attached, so the initial BankChanged
			// call below presses a button on a dialog that already exists.
			CreateDialog();
			RegisterCustomCallback(CustomCallback);

			WIN_229_LISTBUTTON_BPD_KUERZEL.PropertyChanged += BankChanged;
			WIN_229_CHECKBOX_ALLE_DETAILS.PropertyChanged += DetailAuswahlChanged;
			WIN_229_CHECKBOX_UEBERSICHT.PropertyChanged += UebersichtAuswahlChanged;

			// The event name matches the check in BankChanged, so button 5 is pressed and the bank
			// name is looked up once without any user change.
			BankChanged(this, new PropertyChangedEventArgs(nameof(WIN_229_LISTBUTTON_BPD_KUERZEL.SelectedItem)));
		}
		private void CreateDialog()
		{
			// The empty action opens the dialog without pressing any button.
			CallBackend(DIALOG_NUMBER, (db, win) => { }, string.Empty, false);
		}

		private string CustomCallback(string s, string data)
		{
			// Passes this view model with the backend's two strings on, and returns that call's
			// result to the backend unchanged.
			return DataTransferViewModel.OpenNavAndDatatransfer(this, s, data);
		}

		private void BankChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(WIN_229_LISTBUTTON_BPD_KUERZEL.SelectedItem))
			{
				PressBackendButton(5);
			}

			// The BLZ text can differ from the dropdown, so the name lookup runs on every property
			// change of the list, not only SelectedItem. A null, empty or non-numeric value is
			// skipped.
			int blz;
			// For example, "12345678" parses and is looked up; an empty value or one above
			// int.MaxValue fails to parse, and BankName keeps its previous value.
			if (int.TryParse(WIN_229_TEXT_BLZ.Value, out blz))
			{
				BankName = bankService.GetBankName(blz);
			}
		}

		private void DetailAuswahlChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a change of Checked presses button 13; other property changes on the checkbox
			// are ignored.
			if (e.PropertyName == nameof(WIN_229_CHECKBOX_ALLE_DETAILS.Checked))
			{
				PressBackendButton(13);
			}
		}
		private void UebersichtAuswahlChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(WIN_229_CHECKBOX_UEBERSICHT.Checked))
			{
				PressBackendButton(14);
			}
		}

		private void PressBackendButton(int buttonId)
		{
			// buttonId is captured by the closure and sent as a press on dialog 229.
			CallBackend(DIALOG_NUMBER, (db, win) =>
			{
				db.dlg_button(win, buttonId);
			}, string.Empty, false);
		}
	}
}
