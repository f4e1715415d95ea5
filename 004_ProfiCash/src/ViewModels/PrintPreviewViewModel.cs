using Caliburn.Micro;
using ProfiCash.Common;
using System;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.LayoutControl;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Printing.PreviewControl;
using System.Drawing.Printing;
using System.Linq.Expressions;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Datatypes;
using System.Runtime.InteropServices;
using ProfiCash.Common.Attributes;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.Print;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.Helpers;
using System.Threading.Tasks;
using ProfiCash.Interfaces.ViewModels.Base;
using DatabaseNative;

namespace ProfiCash.ViewModels
{
	/// <summary>
	/// ViewModel / XAML für die Print-Preview<br />
	/// Hinweise:<br />
	/// Bereitstellung der Daten:<br />
	/// 1) über ein vorbereitetes Druckobjekt <seealso cref="LoadPrintData(TemplatedLink)"/><br />
	/// 2) per Adresse eines <see cref="DOC"/>s <seealso cref="OnInit(nint, string)"/><br />
	/// 3) per Datei <seealso cref="OnInit(string, string)"/>
	/// </summary>
	[IoCRegistration(typeof(IPrintPreviewViewModel), IoCInstantiationType.Factory)]
	public class PrintPreviewViewModel
		: DockingViewModel, IPrintPreviewViewModel
	{
		/// <inheritdoc cref="IPrintPreviewViewModel.PrintLink"/>
		public TemplatedLink PrintLink
		{
			get => printLink;
			set
			{
				printLink = value;
				RaisePropertyChanged(() => PrintLink);
			}
		}
		private TemplatedLink printLink = null;


		/// <summary>
		/// <inheritdoc cref="IPrintPreviewViewModel.CurrentPage"/>
		/// </summary>
		public int CurrentPage
		{
			get => currentPage;
			set => Set(ref currentPage, value);
		}
		private int currentPage;


		/// <summary>
		/// <inheritdoc cref="IPrintPreviewViewModel.ZoomFactor"/>
		/// </summary>
		public decimal ZoomFactor
		{
			get => zoomFactor;
			set => Set(ref zoomFactor, value);
		}
		private decimal zoomFactor = decimal.One;


		/// <summary>
		/// <inheritdoc cref="IDialogViewModel.Title"/>
		/// </summary>
		public string Title => document?.DocumentName ?? DisplayName;


		/// <summary>
		/// Hat eine grid-basierende Printausgabe EXPLIZIT über <see cref="LoadPrintData(TemplatedLink)"/>?
		/// </summary>
		private bool gridMode = false;


		/// <summary>
		/// Das anzuzeigende Dokument
		/// </summary>
		private Print.Document document;


		/// <summary>
		/// Konstruktor
		/// </summary>
		public PrintPreviewViewModel() : base(Guid.NewGuid(), string.Empty, Dock.Client, System.Windows.Controls.Orientation.Horizontal)
		{
			PrintRow.CallCounterPrintStrings = 0;
			PrintRow.CallCounterMaxTabIndex = 0;
		}


		/// <summary>
		/// Initialisiert die PrintPreview mit der Adresse eines <see cref="DOC"/>s
		/// </summary>
		/// <param name="pDoc">Der serialisierte Print-Datenblock im CAPI</param>
		public void OnInit(nint pDoc, string winTitle)
		{
			var doc = Marshal.PtrToStructure<DOC>(pDoc);
			document = new Print.Document(pDoc, winTitle);
			// The appended dot changes the document name shown in the preview, which hides its
			// pages text.
			document.DocumentName += ".";	// Pages-Text in Print-Preview ausblenden
			var winTitle_ = winTitle;
			// A non-empty title from the document overrides the passed window title.
			if (!string.IsNullOrEmpty(document.DocumentTitle))
				winTitle_ = document.DocumentTitle;

			this.OnInit(winTitle_);
		}

		/// <summary>
		/// Initialisiert die PrintPreview mit einem Pfad
		/// </summary>
		/// <param name="file">Pfad zur Printview</param>
		public void OnInit(string file, string winTitle)
		{
			// The file path is not used; only the title is applied.
			this.OnInit(winTitle);
		}

		private void OnInit(string winTitle)
		{
			DisplayName = winTitle;
			// A placeholder link in portrait orientation is shown until LoadPrintData replaces it.
			PrintLink = new CollectionViewLink()
			{
				DocumentName = DisplayName,
				Landscape = false
			};

			TabLimitHelper.RegisterTab(this);
		}

		/// <summary>
		/// Initialisierung per <see cref="IDocument"/>
		/// </summary>
		/// <param name="document"></param>
		public void OnInit(IDocument document)
		{
			this.document = (Print.Document)document;
			OnInit(this.document.DocumentTitle);
		}

		/// <summary>
		/// Grid-basierendes Printpreview-data
		/// </summary>
		/// <param name="printLink">A <see cref="TemplatedLink"/></param>
		public void LoadPrintData(TemplatedLink printLink)
		{
			// Setting gridMode makes the parameterless LoadPrintData return at once, so it cannot
			// overwrite this link.
			gridMode = true;
			PrintLink = printLink;

			SetDefaultExportOptions();

			// The scale handler is attached before CreateDocument, so scale changes made while
			// building are saved too.
			PrintLink.PrintingSystem.ScaleFactorChanged += PrintingSystem_ScaleFactorChanged;
			PrintLink.CreateDocument(true);			// DevExpress -> Daten vorbereiten
			// A stored printer name is applied only after the document is built, and an empty
			// setting keeps the link's own printer.
			if (!string.IsNullOrEmpty(Properties.Settings.Default.PrinterSettingsControlList))
				PrintLink.PrintingSystem.PageSettings.PrinterName = Properties.Settings.Default.PrinterSettingsControlList;
		}

		/// <summary>
		/// Basierend auf <see cref="DOC"/>-Stream
		/// </summary>
		public void LoadPrintData()
		{
			// This overload needs the document set by an OnInit call; in grid mode the link is
			// already loaded.
			if (gridMode)
				return;

			// das Printdata aufbauen
			var printer = new Print.GenericPrinter();
			PrintLink = printer.PreparePrintData(document);

			PrintLink.PrintingSystem.ScaleFactorChanged += PrintingSystem_ScaleFactorChanged;
			// Small fonts get a higher zoom, for example font size 8 gives 1.4 and 10 gives 1.2;
			// larger fonts keep the current zoom.
			SetZoomFactor();

			SetDefaultExportOptions();

			PrintLink.CreateDocument(true);			// DevExpress -> Daten vorbereiten

			if (!string.IsNullOrEmpty(Properties.Settings.Default.PrinterSettingsControlList))
				PrintLink.PrintingSystem.PageSettings.PrinterName = Properties.Settings.Default.PrinterSettingsControlList;

			if (document.IsProtocolFile)
			{
				// The handler is attached before any build completes, so the view lands on the
				// last page once pages exist.
				ScrollToEnd();
			}
		}


		/// <summary>
		/// Zoomfaktor für Protokolldrucke setzen. <br/>
		/// Da die Drucke in der PrintPreview viel zu gross waren, werden diese reduziert.<br/>
		/// (Sofern eine Schriftgrösse im Vornhinein gesetzt wurde)
		/// </summary>
		private void SetZoomFactor()
		{
			if (document.FontSize <= 8)
				ZoomFactor = 1.4M;
			else if (document.FontSize <= 10)
				ZoomFactor = 1.20M;
		}


		/// <summary>
		/// Nach dem Aufbau der Seiten zur letzten Seite springen.
		/// </summary>
		private void ScrollToEnd()
		{
			PrintLink.PrintingSystem.AfterBuildPages += (s, e) =>
		    {
			    var printingSystem = s as PrintingSystem;
			    // PageCount is the page number of the last page, so the view jumps to the final
			    // page.
			    CurrentPage = printingSystem.PageCount;
		    };
		}


		/// <inheritdoc cref="ViewModels.Base.DocumentViewModel.ConfirmClose()"/>
		public override bool ConfirmClose()
		{
			// The first close attempt runs the log-trimming check and returns its verdict; a later
			// attempt, after canClose was set, goes through the normal confirmation.
			if (!canClose)
			{
				if (!trimRunning)
					DeleteProtocolFile();
				return canClose;
			}

			return base.ConfirmClose();
		}

		/// <inheritdoc cref="ViewModels.Base.DocumentViewModel.OnClosed()"/>
		public override void OnClosed()
		{
			// Page building is stopped before base cleanup, so the build does not keep running
			// after the view is closed.
			this.PrintLink?.StopPageBuilding();
			base.OnClosed();

			TabLimitHelper.UnregisterTab(this);
		}


		private bool canClose = false;

		private bool trimRunning = false;

		private async void DeleteProtocolFile()
		{
			// The default is to allow closing; only a large protocol file below blocks it.
			canClose = true;
			if (document == null)
			{
				return;
			}

			if (PrintLink == null)
				return;

			if (PrintLink.PrintingSystem == null)
				return;

			// The trim offer only appears for more than 10 pages or more than 1000 lines.
			if (PrintLink.PrintingSystem.PageCount > 10 || document.NumberOfLines > 1000)
			{
				if (document.IsProtocolFile)
				{
					// Closing stays blocked until the backend call finishes, and then the view
					// closes itself on the UI thread.
					canClose = false;
					trimRunning = true;
					await Task.Run(() =>
					{
						var helper = new BackendHelper(this);
						helper.RegisterCustomCallback((oldValue, newValue) =>
						{
							// Only this dialog request is shown to the user; every request answers
							// "0:".
							if (oldValue == "open_dlg_128")
							{
								Base.PropertyChangedBase.InvokeOnUiThread(() =>
								{
									var dialog = IoC.Get<IAsk128DialogViewModel>();
									dialog.InitFromModel(newValue);
									IoC.Get<IMainWindowViewModel>()?.ShowDialog("Protokoll löschen bis", dialog);
									// The dialog is disposed once ShowDialog returns, after the
									// user has answered.
									dialog.Dispose();
								});
							}
							// Every callback request, including the dialog request, gets "0:" as
							// its answer.
							return "0:";
						});
						var database = new CDatabaseNative();
						byte[] file = document.DlgBoxTitle.AsCString();
						helper.CallBackend(999, (db, win) =>
						{
							database.del_ptk_bis_pc12(win, file);
						});
						helper.Dispose();


						// This is set before Close, so the next ConfirmClose takes the normal path
						// instead of starting the trim again.
						canClose = true;
						Base.PropertyChangedBase.InvokeOnUiThread(() =>
						{
							this.Close();
						});
					});
				}
			}
		}


		/// <summary>
		/// Nach Initialisierung der <see cref="PrintPreviewViewModel"/>: Setze die Defaultwerte für den XLS- und XLSX-Export
		/// </summary>
		private void SetDefaultExportOptions()
		{
			// Grid lines and raw data mode are switched on for both the XLS and the XLSX export.
			PrintLink.PrintingSystem.ExportOptions.Xls.ShowGridLines = true;
			PrintLink.PrintingSystem.ExportOptions.Xls.RawDataMode = true;

			PrintLink.PrintingSystem.ExportOptions.Xlsx.ShowGridLines = true;
			PrintLink.PrintingSystem.ExportOptions.Xlsx.RawDataMode = true;
		}


		/// <summary>
		/// Drucken
		/// </summary>
		/// <param name="directPrintExec">Druck ohne Druckerauswahl-Dialog</param>
		public void Print(bool directPrintExec = false)
		{
			Log.Info($"PrintPreviewViewModel: Print() Start .....  PrintRow.Counter: {PrintRow.CallCounterPrintStrings}/{PrintRow.CallCounterMaxTabIndex}");
			// The row counters are reset so the end log shows only this print's counts.
			PrintRow.CallCounterPrintStrings = 0;
			PrintRow.CallCounterMaxTabIndex = 0;
			// These handlers are added again on every Print call, so repeated prints log the same
			// events several times.
			PrintLink.PrintingSystem.StartPrint += PrintingSystem_StartPrint;
			PrintLink.PrintingSystem.CreateDocumentException += PrintingSystem_CreateDocumentException;

			var queueName = string.Empty;
			try
			{
				if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPrinterUsed))
				{
					var printOptions = PrintOptionsViewModel.Create(PrintLink.PrintingSystem);
					// The last used printer is taken only if it is still among the installed
					// printers; otherwise the user has to pick one.
					if (printOptions.PrinterItems.Any(x => x.FullName == Properties.Settings.Default.LastPrinterUsed))
					{
						Log.Info("      Printing " + Title + " on " + Properties.Settings.Default.LastPrinterUsed);
						queueName = Properties.Settings.Default.LastPrinterUsed;
					}
					else
					{
						Log.Info("    Previously used printer " + Properties.Settings.Default.LastPrinterUsed 
							+ " is not available anymore");
					}
				}
				else
				{
					Log.Info("      Printing " + Title + " on the default printer");
				}

				// An empty queue name reaches this branch, and the dialog opens unless direct
				// printing was requested and its default queue has a name.
				if (string.IsNullOrEmpty(queueName))
				{
					bool? printResult = true;
					var dialog = new System.Windows.Controls.PrintDialog();
					if (!directPrintExec || string.IsNullOrEmpty(dialog.PrintQueue.FullName))
					{
						printResult = dialog.ShowDialog();
						// The dialog reopens as long as the user confirms a shared queue that is
						// paused.
						while ((printResult ?? false) && dialog.PrintQueue.IsShared && dialog.PrintQueue.IsPaused)
						{
							printResult = dialog.ShowDialog();
						}
					}

					// If the user cancels, queueName stays empty and PrintDirect is still called
					// with it.
					if (printResult ?? false)
					{
						queueName = dialog.PrintQueue.FullName;
					}
				}

				Log.Info("PrintDirect: " + queueName);
				PrintLink.PrintDirect(queueName);
			}
			catch (InvalidPrinterException ex)
			{
				Log.Error("Error trying to print " + Title + ": ", ex);
				IoC.Get<IMainWindowViewModel>().ShowMessageBox(
					string.Format(Common.Resources.Captions.PrinterErrorException, Title),
					Common.Resources.Captions.ApplicationName,
					MessageBoxButton.OK,
					MessageBoxImage.Warning,
					MessageBoxResult.OK);
			}
			catch (Exception ex)
			{
				Log.Error("Error trying to print " + Title + ": ", ex);
				IoC.Get<IMainWindowViewModel>().ShowMessageBox(
					string.Format(Common.Resources.Captions.PrinterErrorException, Title),
					Common.Resources.Captions.ApplicationName,
					MessageBoxButton.OK,
					MessageBoxImage.Warning,
					MessageBoxResult.OK);
			}

			Log.Info($"..... PrintPreviewViewModel: Print() End   PrintRow.Counter: {PrintRow.CallCounterPrintStrings}/{PrintRow.CallCounterMaxTabIndex}");
		}


		private void PrintingSystem_StartPrint(object sender, PrintDocumentEventArgs e)
		{
			Log.Info($"PrintingSystem_StartPrint:  PrintRow.Counter: {PrintRow.CallCounterPrintStrings}/{PrintRow.CallCounterMaxTabIndex}");
		}


		private void PrintingSystem_CreateDocumentException(object sender, ExceptionEventArgs args)
		{
			Log.Error($"PrintingSystem_CreateDocumentException: PrintRow.Counter: {PrintRow.CallCounterPrintStrings}/{PrintRow.CallCounterMaxTabIndex}");
		}


		private void PrintingSystem_ScaleFactorChanged(object sender, EventArgs args)
		{
			// The new scale factor is saved at once, so it is kept for later sessions.
			Properties.Settings.Default.PrintPageScaleSettings = (PrintLink.PrintingSystem as PrintingSystem).Document.ScaleFactor;
			Properties.Settings.Default.Save();
		}
	}
}
