// ReSharper disable RedundantUsingDirective

using System;
using System.Runtime.InteropServices;
using System.Windows;
using DatabaseNative;
using System.Runtime.CompilerServices;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Datatypes;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using System.Linq.Expressions;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// View model for dialog 128. It sends every backend call with DIALOG_ID: one at init, one per
    /// field edit, and one each for OK and Cancel. The Member properties below are exposed for
    /// binding.
    /// </summary>
    [IoCRegistration(typeof(IAsk128DialogViewModel), IoCInstantiationType.InstancePerDependency)]
    public class Ask128DialogViewModel : BackendViewModel, IAsk128DialogViewModel
	{
		/// <summary>
		/// This ID is passed to every CallBackend call in this class, so all of them address the
		/// same backend dialog.
		/// </summary>
		private const int DIALOG_ID = 128;
		private DateTime localDate;
		
		/// <summary>
		/// Set from DLG_128_EDIT_2 in InitFromModel only when the date button is visible. On OK it
		/// is written back into that field as dd.MM.yy.
		/// </summary>
		public DateTime LocalDate
		{
			get => localDate;
			set 
			{ 
				localDate = value; 
				RaisePropertyChanged(() => LocalDate);
			}
		}

		public int CheckBoxIsChecked { get; private set; }

		// Controls
		public CaptionMember DLG_128_TEXT_1 { get; } = new CaptionMember() { Id = 3, DefaultVisibility = false };
		public CaptionMember DLG_128_TEXT_2 { get; } = new CaptionMember() { Id = 6, DefaultVisibility = false };
		public CaptionMember DLG_128_TEXT_3 { get; } = new CaptionMember() { Id = 9, DefaultVisibility = false };
		public CaptionMember DLG_128_TEXT_4 { get; } = new CaptionMember() { Id = 13, DefaultVisibility = false };

		/// <summary>
		/// Each Id is the number OnKeyPressed sends to the backend when that field's value or
		/// selection changes; for example, an edit to this field sends 4.
		/// </summary>
		public StringMember DLG_128_EDIT_1 { get; } = new StringMember() { Id = 4, DefaultVisibility = false };
		public StringMember DLG_128_EDIT_2 { get; } = new StringMember() { Id = 7, DefaultVisibility = false };
		/// <summary>
		/// This is the only SecureStringMember here, and Dispose clears its value.
		/// </summary>
		public SecureStringMember DLG_128_EDIT_3 { get; } = new SecureStringMember() { Id = 10, DefaultVisibility = false };
		public StringMember DLG_128_EDIT_4 { get; } = new StringMember() { Id = 14, DefaultVisibility = false };
		public StringMember DLG_128_EDIT_3_CLEAR { get; } = new StringMember() { Id = 11, DefaultVisibility = false };
		public EditSListMember DLG_128_LISTEDIT_1 { get; } = new EditSListMember() { Id = 5, DefaultVisibility = false};

		public CheckbuttonMember DLG_128_CHECKBOX { get; } = new CheckbuttonMember() { Id = 12, DefaultVisibility = false }; 

		public CaptionMember DLG_128_PUSHBUTTON_DATUM { get; } = new CaptionMember() { Id = 8, DefaultVisibility = false };

		public Ask128DialogViewModel() : base("")
        {
		}

        /// <summary>
        /// Clears the secure string's contents in place before forcing a garbage collection.
        /// </summary>
        public override void Dispose()
        {
            DLG_128_EDIT_3.Value?.Clear();
            GC.Collect();
        }

        /// <summary>
        /// If t parses as a long, it is used as the address of a DOC_EINGABE structure in native
        /// memory, and that structure's title becomes the window title. Any t, parsed or not, is
        /// then passed to the backend.
        /// </summary>
        public override void InitFromModel(string t = "")
		{
			base.InitFromModel(t);
			long dlgAdr = 0;

			if (!string.IsNullOrEmpty(t))
			{
				if (long.TryParse(t, out dlgAdr))
				{
					// Precondition: a numeric t must be a valid address of a DOC_EINGABE. Empty or
					// non-numeric t skips this step and leaves DisplayName unchanged.
					DOC_EINGABE dialog = (DOC_EINGABE)Marshal.PtrToStructure(new IntPtr(dlgAdr), typeof(DOC_EINGABE));
					DisplayName = dialog.titel;
				}
			}

			// The callback does nothing; only t is handed on with the dialog ID.
			CallBackend(DIALOG_ID, (db, win) =>
			{
			},
			t);
			// Visibility is read after the backend call, so the date is parsed only when the date
			// button is visible at that point. ParseExact throws if EDIT_2 does not match
			// dd.MM.yy. For example, "05.03.24" gives 5 March 2024, since the invariant calendar
			// maps two-digit years up to 49 into the 2000s.
			if (DLG_128_PUSHBUTTON_DATUM.Visible)
			{
				LocalDate = DateTime.ParseExact(DLG_128_EDIT_2.Value, "dd.MM.yy", System.Globalization.CultureInfo.InvariantCulture);
			}
			else
			{
				// DateTime.MinValue stands for "no date" when the date button is hidden.
				LocalDate = DateTime.MinValue;
			}


			// Handlers are attached only after the backend call and date setup, so values set
			// during initialisation send no dlg_char. The checkbox is not subscribed, and each
			// further call to InitFromModel adds another copy of every handler.
			DLG_128_LISTEDIT_1.PropertyChanged += DLG_128_LISTEDIT_1_PropertyChanged;
			DLG_128_EDIT_1.PropertyChanged += DLG_128_LISTEDIT_1_PropertyChanged;
			DLG_128_EDIT_2.PropertyChanged += DLG_128_LISTEDIT_1_PropertyChanged;
			DLG_128_EDIT_3.PropertyChanged += DLG_128_LISTEDIT_1_PropertyChanged;
			DLG_128_EDIT_3_CLEAR.PropertyChanged += DLG_128_LISTEDIT_1_PropertyChanged;
			DLG_128_EDIT_4.PropertyChanged += DLG_128_LISTEDIT_1_PropertyChanged;
		}
		/// <summary>
		/// One handler is shared by all six fields. Only changes to Value or SelectedItem pass the
		/// filter, and the sender's Id goes to the backend.
		/// </summary>
		private void DLG_128_LISTEDIT_1_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{

			if (sender is Member)
			{
				if (e.PropertyName =="SelectedItem" || e.PropertyName == "Value")
				OnKeyPressed(((Member)sender).Id);
			}
		}

		protected override void ExecuteOkCommand()
        {
			if (DLG_128_PUSHBUTTON_DATUM.Visible)
			{
				// The picked date is written back before button 1 is sent, so the backend reads
				// the updated field. For example, 5 March 2024 becomes "05.03.24".
				DLG_128_EDIT_2.Value = string.Format("{0:dd.MM.yy}", LocalDate);
			}
			CallBackend(DIALOG_ID, (db, win) => { db.dlg_button(win, 1); }, ""); // OK == 1
			Close();
		}

		protected override void ExecuteCancelCommand()
		{
			// Unlike OK, Cancel does not copy LocalDate back into EDIT_2.
			CallBackend(DIALOG_ID, (db, win) => { db.dlg_button(win, 2); }, ""); // Cancel == 2
			Close();
		}

		private void OnKeyPressed(int FieldId)
		{
			CallBackend(DIALOG_ID, (db, win) => { db.dlg_char(win, FieldId); }, "");
		}
	}
}
