/*
 * Drives the editor for one payment order (credit transfer or direct debit): it loads an order
 * into DataStore.Model, fills the pick lists, keeps the amount, discount and tax fields
 * consistent, validates and saves through IPaymentOrderService. The On…Changing overrides react to
 * field edits. The amount handlers share the flags isInOnGruppeChanging and
 * suspendAmountCalculation, which bulk updates set so that one change does not cascade through the
 * other amount fields. New orders are prefilled from the customer's order group, last order or
 * history in PerformPreselection, which performPreselection can switch off. Orders can also start
 * from a transaction volume entry or a request-to-pay item, both built as a model and passed
 * through InitFromModelCore, or be saved for many customers at once in MultiSave. Saving runs
 * CrossCheck, stores payee and order, updates session totals and records whether an HBCI or EBICS
 * job should be offered when the editor closes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.DragAndDrop;
using ProfiCash.Common.Extensions;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.Common;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;
using ProfiCash.Services;
using ProfiCash.ViewModels.Base;
using ProfiCash.ViewModels.PaymentOrder.ReportingData;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;
using ProfiCash.ViewModels.TransactionVolume;
using DatabaseNative;
using IoC = Caliburn.Micro.IoC;

namespace ProfiCash.ViewModels.PaymentOrder
{
   [IoCRegistration(typeof (IPaymentOrderEditorViewModel), IoCInstantiationType.Transient)]
   public class PaymentOrderEditorViewModel
      : BaseOrderManagementViewModel, IPaymentOrderEditorViewModel
   {
      #region fields

      #region command fields

      private DelegateCommand vorCommand;

      private DelegateCommand zurueckCommand;

      private DelegateCommand collectiveInvoiceCommand;

      private DelegateCommand massOrdersCommand;

      private ICommand deleteCommand;

      private ICommand showReportingCommand;

      private ICommand positionNewCommand; 

      #endregion

      /// <summary>
      /// When false, PerformPreselection returns at once. Bulk paths (mass orders, transaction
      /// volume, request-to-pay) clear it while they fill fields and restore it afterwards, and
      /// InitFromModelCore recomputes it for every loaded model.
      /// </summary>
      private bool performPreselection = true;

      /// <summary>
      /// Set only inside PerformPreselection while it resets and copies amounts. The Brutto,
      /// Betrag, Skontopro and Skontoabs handlers return early while it is true, so those
      /// assignments do not recompute one another.
      /// </summary>
      private bool suspendAmountCalculation = false;

      private decimal valueWithoutTax;

      private bool isDeleted;

      /// <summary>
      /// True until the first debit pass through OnIsDebitChanging. While it is true in edit mode,
      /// LS_Art keeps its loaded value. InitAfterSave sets it back to true for the next new order.
      /// </summary>
      private bool is_beginn_initial = true;

      /// <summary>
      /// True for the whole of OnGruppeChanging. The Skonto and MwSt handlers and
      /// CalculateValueWithoutTax skip their work while it is set, and ValueWithoutTax is then
      /// computed once at the end.
      /// </summary>
      private bool isInOnGruppeChanging = false;

		/// <summary>
		/// Id of the request-to-pay item this order came from. Save writes it into Zweck14 and,
		/// after a successful insert, reports the item's status and resets it to null so later
		/// saves in the same editor do not report again.
		/// </summary>
		private long? rtpOrderId = null;

      /// <summary>
      /// Set by InitFromRequestToPay. It keeps preselection off in InitFromModelCore, makes
      /// customers load by alias as in edit mode, and is cleared after a completed save.
      /// </summary>
      private bool isInitFromRTP = false;

      /// <summary>
      /// True only during the InitFromModelCore call made by InitFromTransactionVolume, so that
      /// customers are loaded for the order's alias instead of through an empty search.
      /// </summary>
      private bool isInitFromTransactionVolume = false;

      /// <summary>
      /// Running totals of the orders saved in this editor: sums and counts per direction. Save and
      /// MultiSave update them, and TTBrutto shows them.
      /// </summary>
      protected decimal sessionDebSaldo = 0;

      protected decimal sessionKreSaldo = 0;

      protected int sessionKreAnz;

      protected int sessionDebAnz;

      protected bool isKategoryVisible = false;

      protected bool isAbwKndVisisble = false;

      protected bool isFibuVisible = false;

      protected bool isOrderGrpVisible = false;

      protected bool isMedaVisible = false;

      protected bool isMassOrdersVisible = false; // Beim Ändern

      protected bool isBelegNrVisible = false;

      protected bool isCollectiveInvoiceVisible = true;

      protected bool isAccountCategoryVisible = false;

      /// <summary>
      /// Passed to Save by ExecuteSaveCommand. Request-to-pay and transaction-volume orders set it,
      /// so their editor closes after saving.
      /// </summary>
      protected bool closeAfterSave = false;

		protected bool isSkontoVisible = true;
      
      protected string accountCategory;

      protected ICategory category;

      protected string selectedCategoryName;

      protected ObservableRangeCollection<string> categoryNames = new ObservableRangeCollection<string>();

      protected bool isSubcategoriesReadOnly;

      protected ObservableRangeCollection<string> subcategoyNames = new ObservableRangeCollection<string>();

      /// <summary>
      /// Label widths only grow: the setters ignore smaller values, so each label keeps the widest
      /// size measured so far.
      /// </summary>
      protected double labelMinWidth;

      protected double actualMaxWidth;

      protected ObservableRangeCollection<string> applicantAccountCategories;

      protected ObservableRangeCollection<ICategory> categories;

      protected ObservableRangeCollection<IOrderGroup> orderGroups;

      protected string por_TermBegLabel;

      protected IBalance balance;
      #endregion

      #region helper methods

      protected override void OnAKtoNrChanging(long? value)
      {
         // A changed applicant account number can move the due date, so it is recomputed.
         CalcDueDate(' ');
      }
      protected override void OnKategorieChanging(String value)
      {
         // Only the field is stored. The subcategory list is rebuilt through the
         // SelectedCategoryName setter, which this bypasses.
         selectedCategoryName = value; 
      }

      protected override void OnSelectedPositionChanging(IPosition value)
      {
         // Copies the date of the chosen mandate. A Sequenz of 0 maps to LS_Art 2 and any other
         // value maps to 0. Clearing the selection resets the date to MinValue and LS_Art to 0.
         if (value != null)
         {
            Dat_Mandat = value.Datum;
            LS_Art = value.Sequenz == 0 ? 2 : 0;
         }
         else
         {
            Dat_Mandat = DateTime.MinValue;
            LS_Art = 0;
         }
      }

      protected override void OnAAliasChanging(String value)
      {
         // Skips the lookup when the current account already has this alias, so setting AAlias
         // from OnAAccountChanging does not load the account again.
         if (AAccount == null || AAccount.Alias != value)
            AAccount = applicantAccountService.GetByAlias(value);
      }

      protected override void OnAblzChanging(int value)
      {
         ABank = bankService.GetByPK(value);
      }
      protected override void OnTxtSchlChanging(String value)
      {
         // Picks the order type whose key starts with these two characters. With no match,
         // OrderType becomes null, which OnOrderTypeChanging treats as debit with an empty key.
         OrderType = OrderTypeList.SingleOrDefault(x => x.KeyField?.Substring(0, 2) == value);
      }
      protected override void OnOrderTypeChanging(IText value)
      {
         // The first two key characters become TxtSchl. Keys below 60 make a debit order and 60 or
         // above make a credit: "16" gives 16, a debit, and "66" gives a credit. The key must
         // start with two digits for Convert.ToInt32 to succeed.
         if (value != null)
         {
            TxtSchl = value.KeyField.Substring(0, 2);
            IsDebit = Convert.ToInt32(TxtSchl) < 60;
         }
         else
         {
            TxtSchl = string.Empty;
            IsDebit = true;
         }

         // Keys 16 and 17 show the latest-dispatch field, recompute the due date and take over the
         // payer's first mandate.
         if ((TxtSchl == "16") || (TxtSchl == "17"))
         {
            IsSpaetesterVersandVisible = true;
            CalcDueDate('x');
            OnMandateChanging();
         }
         else
         {
            IsSpaetesterVersandVisible = false;
         }

         // Reapplies the current turnus key, or null, after every change of order type.
         OnTurnusChanging(turnus?.KeyField, true);
		}
		protected override void OnIsDebitChanging(bool value)
		{
         // A new order restarts from today whenever the direction flips. An edited order keeps its
         // stored date.
         if (!InEditMode)
         {
            Beginn = DateTime.Today;
         }

         // Credit orders carry no mandate, so mandate date and reference are cleared and the
         // labels switch to the payee wording.
         if (!value)
         {
            Dat_Mandat = default(DateTime);
            Ref_Mandat = String.Empty;
            ANLabeltext = Captions.Por_ZahlEmpfAccessKey;
            AALabeltext = Captions.Por_abwZpflAuf;
            AZLabeltext = Captions.Por_abwZempKnd;
            CalcDueDate('-');
         }
         else
         {
            ANLabeltext = Captions.Por_ZahlPflAccessKey;
            AALabeltext = Captions.Por_abwZempAuf;
            AZLabeltext = Captions.Por_abwZpflKnd;
				if (!is_beginn_initial || !inEditMode) // is_beginn_initial, inEditMode
				{
               // Without a selected mandate LS_Art is reset. The exception is the first debit pass
               // of an edited order, so the loaded value survives initialization.
               if (SelectedPosition == null)
                  LS_Art = 0;
				}
            is_beginn_initial = false;
            // New debit orders get a computed start date. Edited ones only have their due date
            // recalculated.
            if (!InEditMode)
            {
               CalculateDebitBegin();
            }
            else
            {
               CalcDueDate(' ');
            }
         }
		}

      protected override void OnBruttoChanging(decimal newValue)
      {
			if (suspendAmountCalculation) return;

			// The discount is rounded to whole cents. Brutto 123.45 at 3 % gives 370.35, rounded
			// to 370 (decimal Math.Round rounds halves to even). That makes Skontoabs 3.70 and
			// Betrag 119.75.
			decimal _Skontoabs = Math.Round(newValue * Skontopro, 0) / 100.0m;
			decimal _Betrag = newValue - _Skontoabs;

         // Writes the derived values into the model via SetData instead of through the property
         // setters used elsewhere in this class.
         this.SetData(() => DataStore.Model.Skontoabs, _Skontoabs);
         this.SetData(() => DataStore.Model.Betrag, _Betrag);

         // The payment amount is capped at 9,999,999,999. A larger result shows a message and
         // resets Brutto and Skontoabs to zero instead of keeping the value.
         if (_Betrag > 9999999999)
         {
            Caliburn.Micro.IoC.Get<IMainWindowViewModel>()
               .ShowMessageBox(
                  "Der Auftragsbetrag ist zu groß. Es sind max. 9.999.999.999,00 € erlaubt!",
                  "Auftrag erfassen",
                  MessageBoxButton.OK,
                  MessageBoxImage.Asterisk, MessageBoxResult.OK);
            Brutto = 0;
            Skontoabs = 0;
            return;
         }

			// Tax and net value follow the new payment amount.
			CalculateValueWithoutTax();
      }

      protected override void OnSkontoproChanging(decimal newValue)
      {
         // Skipped while an order group is being applied, so the group's values are kept exactly
         // as they come.
         if (!isInOnGruppeChanging)
         {
				if (suspendAmountCalculation) return;

				// Without a positive gross amount there is nothing to discount, so the discount
				// and the payment amount become zero.
				if (Brutto <= 0)
				{
               this.SetData(() => DataStore.Model.Skontoabs, (decimal)0.0);
               this.SetData(() => DataStore.Model.Betrag, (decimal)0.0);
            }
            else
            {
               // Same rounding as in OnBruttoChanging: Brutto 250.00 at 2 % gives 500 / 100 = 5.00
               // discount and 245.00 to pay.
               decimal _Skontoabs = Math.Round(Brutto * newValue, 0) / 100.0m;
               decimal _Betrag = Brutto - _Skontoabs;

               this.SetData(() => DataStore.Model.Skontoabs, _Skontoabs);
               this.SetData(() => DataStore.Model.Betrag, _Betrag);

               if (_Betrag > 9999999999)
               {
                  Caliburn.Micro.IoC.Get<IMainWindowViewModel>()
                     .ShowMessageBox(
                        "Der Auftragsbetrag ist zu groß. Es sind max. 9.999.999.999,00 € erlaubt!",
                        "Auftrag erfassen",
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk, MessageBoxResult.OK);
                  Brutto = 0;
                  Skontoabs = 0;
                  return;
               }
            }

            CalculateValueWithoutTax();
         }
      }

      protected override void OnSkontoabsChanging(decimal newValue)
      {
         if (!isInOnGruppeChanging)
         {
				if (suspendAmountCalculation) return;

				if (Brutto <= 0)
            {
               this.SetData(() => DataStore.Model.Skontopro, (decimal)0.0);
               this.SetData(() => DataStore.Model.Betrag, (decimal)0.0);
            }
            else
            {
               // The percentage is derived back from the absolute discount: Brutto 250.00 with
               // 5.00 off gives 100 × 5 / 250 = 2.00 %.
               decimal _Skontopro = Math.Round((100.0m * newValue) / Brutto, 2);
               decimal _Betrag = Brutto - newValue;

               this.SetData(() => DataStore.Model.Skontopro, _Skontopro);
               this.SetData(() => DataStore.Model.Betrag, _Betrag);

               if (_Betrag > 9999999999)
               {
                  Caliburn.Micro.IoC.Get<IMainWindowViewModel>()
                     .ShowMessageBox(
                        "Der Auftragsbetrag ist zu groß. Es sind max. 9.999.999.999,00 € erlaubt!",
                        "Auftrag erfassen",
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk, MessageBoxResult.OK);
                  Brutto = 0;
                  Skontoabs = 0;
                  return;
               }
            }

            
            CalculateValueWithoutTax();
         }
      }

      protected override void OnMwstproChanging(decimal newValue)
      {
         if (!isInOnGruppeChanging)
         {
            // MwSt % ergibt sich aus
            // Brutto-Ausgangswert (=WERT OHNE MwStw1 angegeben)
            // sowie Brutto-Endwert (Der sich aus dem Bruttoausgangswert abzüglich MwSt-Absolutwert ergibt.)
            // MwSt % = (100 * MwSt-Absolutwert) / Brutto-Endwert (=Wert ohne MwSt)
            if (Betrag <= 0)
            {
               this.SetData(() => DataStore.Model.Mwstabs, (decimal) 0.0);
               ValueWithoutTax = 0.0m;
            }
            else
            {
					if (newValue != 0)
					{
						// Extracts the tax contained in the payment amount, which equals Betrag ×
						// p / (100 + p). Example: Betrag 119 at p 19 gives 100/19 ≈ 5.263, then
						// 119 × 5.263 + 119 ≈ 745.3, then 119 / 745.3 × 119 ≈ 19.00. A zero
						// percentage takes the other branch and skips this formula.
						decimal _Mwstabs = Math.Round(Betrag / (Betrag * (100 / newValue) + Betrag) * Betrag, 2);
                  this.SetData(() => DataStore.Model.Mwstabs, _Mwstabs);
					}
					else
						this.SetData(() => DataStore.Model.Mwstabs, (decimal)0.0);

               // The net value is the payment amount minus the tax just stored.
               ValueWithoutTax = Betrag - Mwstabs;
            }
         }
      }

      protected override void OnMwstabsChanging(decimal newValue)
      {
         if (!isInOnGruppeChanging)
         {
            // MwSt % ergibt sich aus
            // Brutto-Ausgangswert (=WERT OHNE MwStw1 angegeben)
            // sowie Brutto-Endwert (Der sich aus dem Bruttoausgangswert abzüglich MwSt-Absolutwert ergibt.)
            // MwSt % = (100 * MwSt-Absolutwert) / Brutto-Endwert (=Wert ohne MwSt)
            if (Betrag <= 0)
            {
               this.SetData(() => DataStore.Model.Mwstpro, (decimal) 0.0);
               ValueWithoutTax = 0.0m;
            }
            else
            {
               // A tax equal to the whole amount would make the divisor zero. It is therefore
               // taken as 0 %, with the full amount as net value.
               if (Betrag != newValue)
               {
                  // The percentage is taken relative to the net amount: Betrag 119 with tax 19
                  // gives 100 × 19 / 100 = 19.00 %.
                  decimal mwst_pro = Math.Round((100.0m * (newValue / (Betrag - newValue))), 2);
                  this.SetData(() => DataStore.Model.Mwstpro, mwst_pro);
                  ValueWithoutTax = Betrag - newValue;
               }
               else
               {
                  this.SetData(() => DataStore.Model.Mwstpro, (decimal) 0.0);
                  ValueWithoutTax = Betrag;
               }
            }
         }
      }

      protected override void OnBetragChanging(decimal newValue)
      {
			// Unlike the Skonto and MwSt handlers, this handler has no isInOnGruppeChanging check,
			// so assigning Betrag from an order group still recomputes Brutto and Skontoabs.
			if (suspendAmountCalculation) return;

         // Works back from the payment amount to the gross amount. Betrag 245.00 at 2 % gives
         // 24500 / 0.98 = 25000, rounded and divided by 100 to 250.00, which leaves Skontoabs
         // 5.00.
         decimal newBrutto = Math.Round((100.0m * newValue)/(1 - (Skontopro / 100.0m)), 0) / 100.0m;
         decimal newSkontoabs = newBrutto - newValue;

         this.SetData(() => DataStore.Model.Brutto, newBrutto);
         this.SetData(() => DataStore.Model.Skontoabs, newSkontoabs);

         CalculateValueWithoutTax();
      }

      protected override void OnGruppeChanging(int? value)
      {
         // Set before any field is reset and cleared at the end. In between, the Skonto and MwSt
         // handlers and CalculateValueWithoutTax stay idle.
         isInOnGruppeChanging = true;

         // dropdown wird nicht auf Default-Wert gesetzt.
         this.RaisePropertyChanged(() => this.SelectedOrderGroup);

         IOrderGroupService orderGroupService = Caliburn.Micro.IoC.Get<IOrderGroupService>();
         IPurposeService purposeService = Caliburn.Micro.IoC.Get<IPurposeService>();

			// wird alles initialisiert bevor nun die Werte aus 'Auftragsgroup' gesetzt werden.		
			Brutto = 0;
			Skontopro = 0;
			Skontoabs = 0;
			Betrag = 0;
			Zweck1 = null;
			Zweck2 = null;
			Zweck3 = null;
			Zweck4 = null;
			WKZ = "EUR";

			// Every field is first reset to a default: the fixed single turnus key, today as
			// start, EUR, and empty texts and amounts. This stops values from a previously chosen
			// group from surviving when the new group leaves them empty.
			Turnus = TurnusItems.FirstOrDefault(x => x.KeyField == "e  (e");
			Beginn = DateTime.Today;
         // Debit orders get a computed start date instead of today.
         if (IsDebit)
         {
            CalculateDebitBegin();
         }
         Ende = DateTime.MinValue;
			Fibu = null;
			Kategorie = null;
			UKategorie = null;
			PurpCode = null;
			BelegNr = null;
			Mwstpro = 0;
			Mwstabs = 0;
			Ref_Auftr = null;
			abweichKnd = null;

         // Only the group's non-zero amounts and non-empty texts replace the defaults.
         if (Gruppe.HasValue)
         {
            IOrderGroup orderGroup = orderGroupService.GetByPK(Gruppe.Value);

            if (orderGroup.Brutto != 0)
            {
               Brutto = orderGroup.Brutto;
            }

				if (orderGroup.Skontopro != 0)
				{
					Skontopro = orderGroup.Skontopro;
				}

				if (orderGroup.Skontoabs != 0)
				{
					Skontoabs = orderGroup.Skontoabs;
				}

				// OnBetragChanging has no group check, so a group Betrag recomputes Brutto and
				// Skontoabs from the Skontopro assigned just before it.
				if (orderGroup.Betrag != 0)
            {
               Betrag = orderGroup.Betrag;
            }

				if (!string.IsNullOrEmpty(orderGroup.Zweck1))
				{
					Zweck1 = orderGroup.Zweck1;
				}

				if (!string.IsNullOrEmpty(orderGroup.Zweck2))
				{
					Zweck2 = orderGroup.Zweck2;
				}

				if (!string.IsNullOrEmpty(orderGroup.Zweck3))
				{
					Zweck3 = orderGroup.Zweck3;
				}

				if (!string.IsNullOrEmpty(orderGroup.Zweck4))
				{
					Zweck4 = orderGroup.Zweck4;
				}

				if (!string.IsNullOrEmpty(orderGroup.WKZ))
				{
               WKZ = orderGroup.WKZ;
				}

				if (orderGroup.Ende != DateTime.MinValue)
               Ende = orderGroup.Ende;

            if (!string.IsNullOrEmpty(orderGroup.Fibu))
               Fibu = orderGroup.Fibu;

            if (!string.IsNullOrEmpty(orderGroup.Kategorie))
               Kategorie = orderGroup.Kategorie;

            if (!string.IsNullOrEmpty(orderGroup.UKategorie))
               UKategorie = orderGroup.UKategorie;

            if (!string.IsNullOrEmpty(orderGroup.VerwSchl))
               PurpCode = orderGroup.VerwSchl;

				// TXT_SCHL Feld VORBELEGUNG
				if (!string.IsNullOrEmpty(orderGroup.TxtSchl))
					TxtSchl = orderGroup.TxtSchl;

				if (!string.IsNullOrEmpty(orderGroup.BelegNr))
               BelegNr = orderGroup.BelegNr;

				if (orderGroup.Mwstpro != 0)
            {
               Mwstpro = orderGroup.Mwstpro;
            }

            if (orderGroup.Mwstabs != 0)
            {
               Mwstabs = orderGroup.Mwstabs;
            }

				if (!string.IsNullOrEmpty(orderGroup.Referenz))
					Ref_Auftr = orderGroup.Referenz;

				if (!string.IsNullOrEmpty(orderGroup.AAlias))
					AAlias = orderGroup.AAlias;

				if (!string.IsNullOrEmpty(orderGroup.abweichKnd))
					abweichKnd = orderGroup.abweichKnd;

            // A turnus key that starts with a digit carries an interval in its first two
            // characters. For any other key turnusA stays 0, and no date is advanced.
            int turnusA = 0;

				if (!string.IsNullOrEmpty(orderGroup.Turnus))
            {
               Turnus = TurnusItems.FirstOrDefault(x => x.KeyField == orderGroup.Turnus);

               if (Char.IsDigit(orderGroup.Turnus[0]))
						turnusA = int.Parse(orderGroup.Turnus.Substring(0, 2));
				}

            if (orderGroup.Beginn != DateTime.MinValue)
				{
					Beginn = orderGroup.Beginn;

               // Only when the group asks for it (Chk_Beginn) and its start lies in the past is
               // the start advanced. It moves one interval at a time through CalcFaellig until it
               // is today or later.
               if ((turnusA > 0) && orderGroup.Chk_Beginn && (orderGroup.Beginn < DateTime.Today))
					{ // Beginn Datum liegt in Vergangenheit
						do
						{
                     DateTime newBeginn = Beginn.AddDays(0);
							IVZCalculationHelper.CalcFaellig(Beginn, turnusA, ref newBeginn);
							Beginn = newBeginn.AddDays(0);
						} while (Beginn < DateTime.Today);
					}
				}

            Ende = orderGroup.Ende;
         }

         // Computed once here, because the tax handlers were idle while the group was applied.
         ValueWithoutTax = Betrag - Mwstabs;

         isInOnGruppeChanging = false;
      }

      protected override void OnSelectedCustomerAndAccountViewModelChanged(ICustomerAndAccountViewModel newValue)
      {
         // A selected order group means group dates may be in place. They are remembered so that
         // an overwrite by the payee's preselection can be detected.
         bool wasSameCustomerAndAccount = false;
         DateTime orderBegin = DateTime.Now;
         DateTime orderEnd = DateTime.Now;

         if (SelectedOrderGroup != null)
         {
            wasSameCustomerAndAccount = true;
            orderBegin = Beginn;
            orderEnd = Ende;
         }

         base.OnSelectedCustomerAndAccountViewModelChanged(newValue);
         PerformPreselection();

         if (wasSameCustomerAndAccount)
         {
            // This only warns; the preselected dates stay.
            if (Beginn != orderBegin || Ende != orderEnd)
            {
               Caliburn.Micro.IoC.Get<IMainWindowViewModel>()
                  .ShowMessageBox(
                     "Durch das am Zahlungsempfänger gespeicherte Fälligkeitsdatum wurde das Datum der Auftragsgruppe überschrieben. Bitte prüfen Sie, ob das so gewollt ist.",
                     "Auftrag erfassen",
                     MessageBoxButton.OK,
                     MessageBoxImage.Asterisk, MessageBoxResult.OK);
            }
         }
      }

		protected override void OnAAccountChanging(IApplicantAccount newValue)
		{
         // Callers in this class assign aAccount before calling, so AAccount is read here rather
         // than newValue. Alias, number and BLZ are copied, and the latest balance up to
         // DateTime.MaxValue is loaded.
         if (AAccount != null)
         {
            AAlias = AAccount.Alias;
            AKtoNr = AAccount.KtoNr;
            ABLZ = AAccount.BLZ;
            IBalanceService balanceService = Caliburn.Micro.IoC.Get<IBalanceService>();
            Balance = balanceService.GetLastBalanceBuByDateAndAlias(AAccount.Alias, DateTime.MaxValue);

            ITextService textService = Caliburn.Micro.IoC.Get<ITextService>();
            IOrderGroupService orderService = Caliburn.Micro.IoC.Get<IOrderGroupService>();

            // Order types are the first seven texts returned for 10100/3000, without key 18. Key
            // 69, and order groups of that type, are offered only when the account has IP_ZUL set.
            if (AAccount.IP_ZUL)
            {
               OrderTypeList.ReplaceRange(
                  textService.GetByNr(10100, 3000).Take(7).Where(x => x.KeyField != "18"));

               OrderGroups.ReplaceRange(orderService.GetAllWithEmpty().Where(x => x.TxtSchl != "18"));
            }
            else
            {
               OrderTypeList.ReplaceRange(
                  textService.GetByNr(10100, 3000)
                     .Take(7).Where(x => x.KeyField != "18" && x.KeyField != "69"));

               OrderGroups.ReplaceRange(orderService.GetAllWithEmpty().Where(x => x.TxtSchl != "18" && x.TxtSchl != "69"));
            }
         }
         else
         {
            // Without an account the applicant fields are cleared to empty and 0.
            AAlias = string.Empty;
            AKtoNr = 0;
            ABLZ = 0;
         }
         // Credit line and applicant tooltip depend on the account, so they are refreshed in both
         // branches.
         RaisePropertyChanged(() => AKreditlinie);
         RaisePropertyChanged(() => TTAuftraggeber);
      }

      #region AccountCategory Stuff

      protected void OnAccountCategoryChanging(String newValue)
      {
         // An empty category lists all applicant accounts; any other category lists only the
         // accounts with that Kategorie. The first listed account is then selected, which runs the
         // account change logic.
         ApplicantAccounts.Clear();
			if (String.IsNullOrEmpty(newValue))
				ApplicantAccounts.AddRange(GetApplicantAccounts());
			else
				ApplicantAccounts.AddRange(GetApplicantAccounts().Where(account => account.Kategorie == newValue));

			// Dauer: 1M57: Weil Liste APPLICANT_ACCOUNT (847) eingelesen wird müssen.
			if (ApplicantAccounts.Count > 0)
				AAccount = ApplicantAccounts[0];
		}

      protected void OnMandateChanging()
      {
         // Takes the payer's first mandate and copies its reference and date. With no positions
         // nothing changes.
         if (Positions != null && Positions.Any())
         {
            SelectedPosition = Positions.FirstOrDefault();
            Ref_Mandat = SelectedPosition.Referenz;
            Dat_Mandat = SelectedPosition.Datum;
         }
      }
      #endregion

      #endregion

      #region commands

      #region close

      public ICommand VorCommand
      {
         get
         {
            // Each command is created on first access and cached in its field.
            return vorCommand ?? (vorCommand = new DelegateCommand(Vor,() => true));
         }
      }

      public ICommand ZurueckCommand
      {
         get
         {
            return zurueckCommand ?? (zurueckCommand = new DelegateCommand(Zurueck, () => true));
         }
      }

      #endregion

      public ICommand CollectiveInvoiceCommand
      {
         get { return collectiveInvoiceCommand??
               (collectiveInvoiceCommand =
                  new DelegateCommand(() => OpenCollectiveInvoice(),
                     CanOpenCollectiveInvoice)); }
      }
      
      public ICommand MassOrdersCommand
      {
         get { return massOrdersCommand ?? 
               (massOrdersCommand = new DelegateCommand(() => OpenMassOrders(), CanOpenMassOrders)); }
      }

      public ICommand DeleteCommand
      {
         get
         {
            // Deleting is possible only for an order that is already stored, that is, in edit
            // mode.
            return deleteCommand ??
                   (deleteCommand = new DelegateCommand(DeletePaymentOrder, () => InEditMode));
         }
      }

      public ICommand ShowReportingCommand
      {
         get
         {
            return showReportingCommand ??
                   (showReportingCommand = new DelegateCommand(ShowDataReporting));
         }
      }

      private void ShowDataReporting()
      {
         DataReportingInputViewModel.ShowDataReporting(DataStore.Model, AAccount, IsDebit);
      }

      public ICommand PositionNewCommand
      {
         get
         {
            return positionNewCommand ??
                   (positionNewCommand = 
                    new DelegateCommand(PositionNew, () => SelectedCustomerAccountAndBankViewModel != null));
         }
      }

      private void PositionNew()
      {
         // When customer ids are hidden, the name doubles as the alias, both in the selected view
         // model and in the model's EAlias.
         string name = SelectedCustomerAndAccountViewModel?.Name;
         string kid = SelectedCustomerAndAccountViewModel?.Alias;

         // (von hier)
         if (IsKndIdVisible == false)
		 {
            kid = name;
            SelectedCustomerAndAccountViewModel.Alias = name;
         }
         DataStore.Model.EAlias = kid;
         // (bis hierher)

         int? blzValue = SelectedCustomerAccountAndBankViewModel?.Blz;
         string blz = blzValue.HasValue ? blzValue.Value.ToString() : null;
			string kto;
         if (SelectedCustomerAccountAndBankViewModel != null)
            kto = SelectedCustomerAccountAndBankViewModel.KtoNr.ToString();
         else
            kto = null;
         string iban = SelectedCustomerAccountAndBankViewModel?.Iban;

         String emandate = "";
         DateTime datemand = new DateTime();
         Int32? lsart = null;

         // A mandate needs customer id, name and IBAN. If any is missing, the user is told and
         // nothing is created.
         if (string.IsNullOrEmpty(kid) || string.IsNullOrEmpty(name) ||
             string.IsNullOrEmpty(iban))
         {
            Caliburn.Micro.IoC.Get<IMainWindowViewModel>()
               .ShowMessageBox(
                  "Zur Neuanlage eines Mandates bitte zunächst einen Zahlungspflichten mit Bankverbindung angeben.",
                  Captions.Mnd_Title,
                  MessageBoxButton.OK,
                  MessageBoxImage.Asterisk, MessageBoxResult.OK);
            return;
         }

			// BLZ and account number come from the selected bank account. Missing values stop here
			// with a hint.
			if (string.IsNullOrEmpty(blz) || string.IsNullOrEmpty(kto))
			{
				Caliburn.Micro.IoC.Get<IMainWindowViewModel>()
								.ShowMessageBox(
									"Die Kontonummer und BLZ konnte aus der IBAN nicht ermittelt werden. Bitte versuchen Sie die Bearbeitung des Zahlungspflichten mit dieser Bankverbindung zunächst manuell mit 'Zahlungsempfänger und -pflichte'.",
									Captions.Mnd_Title,
									MessageBoxButton.OK,
									MessageBoxImage.Asterisk, MessageBoxResult.OK);
				return;
			}

			EName = name;
			EAlias = kid;

			bool IsValid = true;
			int saveResult;

			// The first call checks whether payer and account already exist. If they do not, the
			// user may confirm creating them, which is done by a second call with false.
			if (!SaveKundeKonto(IsValid)) // IsValid hinzugefuegt,IsValid==false ->Nur Anzeigen, aber nicht Speichern
			{
					String message = "Die Daten des Zahlungspflichtigen mit dieser Bankverbindung sind noch nicht vorhanden und werden nun zunächst automatisch angelegt.";
					MessageBoxResult _result = Caliburn.Micro.IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, Captions.Mnd_Title, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
					if (_result != MessageBoxResult.OK)
						return;
					else
					{
						if (!SaveKundeKonto(false))
						{
							message = "Der Zahlungspflichtige mit dieser Bankverbindung konnte nicht angelegt werden.";
							Caliburn.Micro.IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, Captions.Mnd_Title, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
							return;
						}
					}
            }

			// The dialog returns reference, date and LS_Art through the ref parameters.
			saveResult = MandatesViewModel.ShowCustomerAccountPositionDialog(kid, blz, kto, iban, ref emandate,
          ref datemand, ref lsart, null); //1 if ok, 0/2 if cancel
      // Only a confirmed dialog transfers the new mandate into the order.
      if (saveResult == 1)
      {
         Ref_Mandat = emandate;
         Dat_Mandat = datemand;
         LS_Art = lsart;
      }
   }

      #endregion

      private bool CanOpenMassOrders()
      {
         bool retVal = false;

         // Mass orders need a gross amount or a payment amount above zero.
         retVal = (this.Betrag > 0.0m || this.Brutto > 0.0m);

         return retVal;
      }
      
      private async void OpenMassOrders()
      {
         // Preselection is switched off while the payee is cleared, so the clearing pulls in no
         // defaults.
         performPreselection = false;

			SelectedCustomerAndAccountViewModel = null;
         performPreselection = true;
         EAlias = string.Empty;
         EIBAN = string.Empty;

         ICustomerService customerService = IoC.Get<ICustomerService>();
         ICustomerAccountService customerAccountService = IoC.Get<ICustomerAccountService>();

         // Awaits the customer selection dialog and tells it whether debit customers are wanted.
         IMassOrderCustomerSelectionViewModel massOrderCustomerSelectionViewModel = await
                                                                                         Caliburn.Micro.IoC
                                                                                            .Get<
                                                                                               IMainWindowViewModel
                                                                                            >()
                                                                                            .ShowDialog
                                                                                            <IMassOrderCustomerSelectionViewModel>
                                                                                            (v =>
                                                                                               {
                                                                                                  v.IsForDebit =
                                                                                                     IsDebit;
                                                                                               });

         // Create orders
         if (massOrderCustomerSelectionViewModel.SelectedCustomerList != null &&
             massOrderCustomerSelectionViewModel.SelectedCustomerList.Any())
         {
            // Each selected customer gets an order with the current data, saved one after another.
            // The editor stays open afterwards.
            MultiSave(massOrderCustomerSelectionViewModel.SelectedCustomerList, false);
         }
      }

      private bool CanOpenCollectiveInvoice()
		{
			return true;
		}


      private void OpenCollectiveInvoice()
      {
         // The callback answers open_dlg_103 by showing the collective invoice dialog with the
         // data it was given. Every command gets the reply "0:".
         Win221DummyBackendViewModel backendVM = new Win221DummyBackendViewModel();
         BackendHelper backendHelper = backendVM.Helper;

         backendHelper.RegisterCustomCallback((string command, string param) =>
            {
               if (command == "open_dlg_103")
               {
                  INavigationService dialogService = Caliburn.Micro.IoC.Get<INavigationService>();
                  ICollectiveInvoiceViewModel invoicevm = Caliburn.Micro.IoC.Get<ICollectiveInvoiceViewModel>();
                  invoicevm.InitFromModel(param);
                  dialogService.ShowDialog(Captions.RibbonButton_CollectiveInvoiceCaption, invoicevm);
               }

               return "0:";
            });

         // Context and call arguments are fixed values, passed to the backend as they stand.
         IDbContext context = backendHelper.GetDbContext(20000, 221, "1258");

         // The service runs the backend call, in which the helper presses the collective-invoice
         // button of dialog 221. The service returns the names of the model properties it changed.
         var changedProperties = PaymentOrderService.OpenCollectiveInvoice(DataStore.Model, context, 20000, backendHelper, (hlp) =>
         {
            BackendHelper helper = hlp as BackendHelper;

            helper?.CallBackend(221, (native, ptr) =>
            {
               int buttonResult = native.dlg_button(ptr, backendVM.WIN_221_PUSHBUTTON_SAMMELRECHNUNG.Id);
            });

            return new string[0];
         });

         // The helper is disposed before the view is refreshed from the returned names.
         backendHelper.Dispose();

         foreach (var property in changedProperties)
            RaisePropertyChanged(property);

         // Any changed property marks the order as unsaved.
         if (changedProperties.Length > 0)
            DataStore.IsDirty = true;
      }

      private void Vor()
      {
         // Browsing works only for stored orders. The next order by primary key opens, or gets
         // focus, in an editor tab, which is initialized with a clone of the fetched record.
         if (inEditMode)
         {
				IEnumerable<IPaymentOrder> pr_set = PaymentOrderService.GetNextByPk(LfdNr);

				IPaymentOrder[] prset = pr_set?.ToArray();

            // If the service returns this same order first, there is no next order and nothing
            // happens.
            if ((prset != null) && (prset[0].LfdNr != LfdNr))
            {
               IPaymentOrder paymentOrder = prset[0].Clone() as IPaymentOrder;
               Caliburn.Micro.IoC.Get<IMainWindowViewModel>()?
                     .SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>(
                     (vm) =>
                     {
                        vm.InitFromModel(paymentOrder);
                     }, null, "edit");
            }
			}
      }

      private void Zurueck()
		{
			if (inEditMode)
			{
				// Mirror of Vor for the previous order by primary key.
				IPaymentOrder[] prset = PaymentOrderService.GetPrevByPk(LfdNr).ToArray();

            if (prset!=null && (prset[0].LfdNr != LfdNr))
				{
               IPaymentOrder paymentOrder = prset[0].Clone() as IPaymentOrder;
               Caliburn.Micro.IoC.Get<IMainWindowViewModel>()?
						.SelectAndAddViewModelIfNotExists<IPaymentOrderEditorViewModel>(
							(vm) =>
							{
								vm.InitFromModel(paymentOrder);
							}, null, "edit");
				}
			}
		}

      private void DeletePaymentOrder()
      {
         // The default answer is No. Only Yes deletes the order, closes the editor without the
         // save prompt (through isDeleted) and tells list views to reload.
         MessageBoxResult messageBoxResult =
            Caliburn.Micro.IoC.Get<IMainWindowViewModel>()
               .ShowMessageBox(Captions.Por_DeleteMessage, Captions.ApplicationName,
                  MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
         if (messageBoxResult == MessageBoxResult.Yes)
         {
            PaymentOrderService.Delete(DataStore.Model);
            isDeleted = true;
            Close();
            IGlobalChangeNotifyRegistry registry = Caliburn.Micro.IoC.Get<IGlobalChangeNotifyRegistry>();
            registry.RaisePropertyChanged("list", null, "IPaymentOrder", "");
         }
      }

      public override void ExecuteSaveCommand()
      {
         // Whether the editor closes after saving depends on CloseAfterSave.
         Save(CloseAfterSave);
      }

      protected override void ExecutePrintCommand()
      {
         // Printing needs a stored order. Like the collective invoice, it runs through the
         // backend, with a callback for dialog 115 that fills a mass selection and confirms it at
         // once.
         if (InEditMode)
         {
            Win221DummyBackendViewModel backendVM = new Win221DummyBackendViewModel();
            BackendHelper backendHelper = backendVM.Helper;

            backendHelper.RegisterCustomCallback((string command, string param) =>
            {
               if (command == "open_dlg_115")
               {
                  IMassSelectionViewModel massSelectionVM = IoC.Get<IMassSelectionViewModel>();
                  massSelectionVM.InitFromDocD115DatPtr(param);
                  massSelectionVM.TriggerOkCommand();
               }
               return "0:";
            });

            IDbContext context = backendHelper.GetDbContext(PaymentOrderService.Ident, 221, PaymentOrderService.getTag(false));

            // The backend callback presses the print button of dialog 221 for the order with this
            // LfdNr.
            PaymentOrderService.PrintPaymentOrder(DataStore.Model, context, PaymentOrderService.Ident, LfdNr, backendHelper, (param) =>
            {
               BackendHelper helper = param as BackendHelper;

               helper?.CallBackend(221, (native, ptr) =>
               {
                  int buttonResult = native.dlg_button(ptr, backendVM.WIN_221_PUSHBUTTON_DRUCK.Id);
               });
            });

            backendHelper.Dispose();
			}
      }


      /// <summary>
      /// SavedHbci and SavedEbics are set by DoWorkflowCheck when a saved order is due for an
      /// account of that type. OnClosed then offers to create the matching job.
      /// </summary>
      public bool SavedHbci { get; protected set; }

      public bool SavedEbics { get; protected set; }

      /// <summary>
      /// True for orders from a request-to-pay item. TTBrutto then shows a fixed text instead of
      /// the session totals.
      /// </summary>
      public bool IsOrderFromRTP { get; protected set; }

      public DelegateCommand ChangeCheckboxCommand { get; private set; }

      public DelegateCommand ChangeCollapseCommand { get; private set; }

      public DelegateCommand<string> SetFocusCommand { get; private set; }

      public PaymentOrderEditorViewModel(IPaymentOrderService paymentOrderService, 
         IApplicantAccountService applicantAccountService, IBankService bankService)
         : base(paymentOrderService, applicantAccountService, bankService, Guid.Empty, String.Empty, DevExpress.Xpf.LayoutControl.Dock.Client, Orientation.Horizontal)
      {
         // Field visibility comes from the current user's settings at construction time.
         ISettingsService settingsService = IoC.Get<ISettingsService>();
         ISettings settings = settingsService.GetSettingsCurrentUser();

         IsKategoryVisible = settings.IsCategoriesEnabled();
         IsFibuVisible = settings.IsFibuEnabled(); 
         IsKndIdVisible = settings.IsCustomerIdEnabled();
         IsSkontoVisible = settings.IsSkontoEnabled();
         IsAbwKndVisible = settings.IsAlternativeCustomerEnabled();
         IsOrderGrpVisible = settings.IsOrderGrpEnabled();
         IsMedaVisible = settings.IsMedaEnabled();
         IsBelegNrVisible = settings.IsBelegNrEnabled();

         IsDetailsCollapsed = true;

			is_beginn_initial = true;

         // The editor cannot work without applicant accounts, so construction fails with a
         // localizable error.
         if (GetApplicantAccounts().Count() == 0)
            throw new LocalizableException("No applicant accounts found.", "Por_EmptyApplAccounts");

         // Listeners on customer, customer account and position changes keep the mandate list
         // current. OnClosed removes the same three.
         IoC.Get<ICustomerService>().AddNotifyListener(GlobalChangeListener, "");

         IoC.Get<ICustomerAccountService>().AddNotifyListener(GlobalChangeListener, "");

			IoC.Get<IPositionService>().AddNotifyListener(GlobalChangeListener, "");

			ChangeCheckboxCommand = new DelegateCommand(() => { ChangeCheckboxValue(); });

         ChangeCollapseCommand = new DelegateCommand(() => { ChangeCollapseValue(); });

         SetFocusCommand = new DelegateCommand<string>((elementId) => { SetFocus(elementId); });
      }

      public override void InitFromModel(IPaymentOrder model)
      {
			// For new orders the default order type comes from the user, or from the user's
			// company when the user value is "master". InitializeDataStore runs again after this
			// default is set.
			InitFromModelCore(model);
         if (!InEditMode)
         {
            // vorbelegung
            string vor_txt_schl = string.Empty;
            IUser user = IoC.Get<IUserService>().GetCurrentUser();
				if (user.UserValue == "master")
				{
					vor_txt_schl = IoC.Get<ICompanyService>().GetByPK(user.FrmNr).TxtSchl;
				}
				else
				{
					vor_txt_schl = user.TxtSchl;
				}

				OrderType = OrderTypeList.FirstOrDefault(x => x.KeyField == vor_txt_schl);
            InitializeDataStore();
         }
      }

      private void InitFromModelCore(IPaymentOrder model)
		{
			// Preselection runs only for new orders that are neither imputed nor from a
			// request-to-pay item.
			performPreselection = model.LfdNr == 0 && !model.IsImputedOder && !isInitFromRTP;

         base.InitFromModel(model);

         IPurposeService purposeservice = IoC.Get<IPurposeService>();
         IOrderGroupService ordergroupservice = IoC.Get<IOrderGroupService>();
         ICategoryService categoryservice = IoC.Get<ICategoryService>();
         ITextService textservice = IoC.Get<ITextService>();
         ICustomerAccountService customerAccountService = IoC.Get<ICustomerAccountService>();
         ICustomerService customerService = IoC.Get<ICustomerService>();

         List<IBank> banks = new List<IBank>();
         List<ICustomer> customers = new List<ICustomer>();
         List<ICustomerAccount> accounts = new List<ICustomerAccount>();

         // LfdNr 0 marks a new order: mass orders and the account category are offered and the
         // captions say new. Any other number means edit mode, and the stored start is kept in
         // storedBeginn.
         if (model.LfdNr == 0)
         {
            InEditMode = false;
            IsMassOrdersVisible = true;
            IsAccountCategoryVisible = true;
            DisplayName = IsImputedOrderViewModel ? Captions.ImputedPaymentOrderEditorNewCaption : Captions.PaymentOrderEditorNewCaption;
            Por_TermBegLabel = Captions.Por_TermBeg;

         }
         else
         {
            InEditMode = true;
            IsMassOrdersVisible = false;
            IsAccountCategoryVisible = false;
            storedBeginn = Beginn;

            DisplayName = IsImputedOrderViewModel ? Captions.ImputedPaymentOrderEditorEditCaption : Captions.PaymentOrderEditorEditCaption;
            Por_TermBegLabel = Captions.Por_TermBegEdit;
            var zweck14 = model.Zweck14 ?? "";
            // An order whose Zweck14 starts with "RTPREQ:" came from a request-to-pay item. The id
            // after the colon is parsed, giving 0 if it is not numeric. If the item still exists,
            // extra features are hidden and saving closes the editor.
            if (zweck14.StartsWith("RTPREQ:"))
            {
               var splt = zweck14.Split(new[]{':'});
               long requestToPayId;
               long.TryParse(splt[1], out requestToPayId);
               IRequestToPayRequestService requestToPayService = IoC.Get<IRequestToPayRequestService>();
               var requestToPayRequest = requestToPayService.GetByPK(requestToPayId);
               if (requestToPayRequest != null)
               {
                  IsAccountCategoryVisible = false;
                  IsMassOrdersVisible = false;
                  IsMedaVisible = false;
                  IsCollectiveInvoiceVisible = false;
                  IsFibuVisible = false;
                  CloseAfterSave = true;
                  IsOrderFromRTP = true;
               }
            }
			}

         // Stored, transaction-volume and request-to-pay orders load the customers whose alias
         // starts with the order's EAlias, with their accounts and the payee's bank. A fresh order
         // starts with an empty customer search instead.
         if (InEditMode || isInitFromTransactionVolume || isInitFromRTP)
         {
            IBank bank = bankService.GetByPK(model.EBLZ);
            if (bank != null)
               banks.Add(bank);

            customers = customerService.GetCustomersStartingWith(model.EAlias, CustomerSearchType.Alias).ToList();
            accounts = customerAccountService.GetAccountsByAliases(
               customers.Select(x => x.Alias))
            .SelectMany(x => x.Value).ToList();
         }
         else
         {
            SearchCustomer(string.Empty, CustomerSearchType.Alias);
         }

         // All pick lists are refilled from their services, and OnCategoriesChanged rebuilds the
         // distinct category names.
         ApplicantAccounts.ReplaceRange(GetApplicantAccounts());
         Categories.ReplaceRange(categoryservice.GetAll());
         OnCategoriesChanged();
         Purposes.ReplaceRange(purposeservice.GetPurposes().Select(x => x.Zweck));
         OrderGroups.ReplaceRange(ordergroupservice.GetAllWithEmpty());
         References.ReplaceRange(purposeservice.GetERefs().Select(x => x.Zweck));
         OrderTypeList.ReplaceRange(textservice.GetByNr(10100, 3000).Take(7).Where(x => x.KeyField != "18")); // LS nicht zulässig, da keine Gruppen(SLfd) für Auftr.Gr.
			
         // A missing key becomes "66". Since 66 is not below 60, such an order starts as a credit.
         if (DataStore.Model.TxtSchl == null)// wie WIN124
            DataStore.Model.TxtSchl = "66";
			// The fields are set directly, and OnIsDebitChanging is then called explicitly so that
			// labels and mandate fields match the direction.
			orderType = OrderTypeList.FirstOrDefault(x => x.KeyField.Substring(0, 2) == DataStore.Model.TxtSchl);
         isDebit = Convert.ToInt32(TxtSchl) < 60;

			RaisePropertyChanged(() => IsDebit);
         OnIsDebitChanging(isDebit);

			ApplicantAccountCategories.ReplaceRange(applicantAccountService.GetAllCategories());

         // CMB_VSchl im kleinen Dialog nach rechts verschieben
         IPurposeCodeService purposeCodeService = IoC.Get<IPurposeCodeService>();
         // Allowed purpose codes get an extra null entry at the top, so the combo box offers an
         // empty choice.
         IEnumerable<IText> purposecodes = purposeCodeService.ReadAllowedPurposeCodes();
         PurposeCodes.ReplaceRange(purposecodes);
         IText nullobject = textservice.GetNullObject(Captions.Por_VSchl_NT);
         PurposeCodes.Insert(0, nullobject);

         TurnusItems.ReplaceRange(textservice.GetByNr(TurnusTextId, 5));
         // An order without a turnus takes the first turnus item.
         if (String.IsNullOrEmpty(DataStore.Model.Turnus) && TurnusItems.Any())
         {
				turnus = TurnusItems.ElementAt(0);
					OnTurnusChanging(turnus.KeyField, true);
			}

         // make sure EAlias and E_(BLZ,KtoNr or IBAN) are present
         if (!String.IsNullOrEmpty(DataStore.Model.EAlias) &&
             customers.All(x => String.Compare(x.Alias, DataStore.Model.EAlias, true) != 0))
            customers.Add(customerService.GetNew(DataStore.Model.EAlias));

         // As with the alias above, a BLZ missing from the loaded list gets a placeholder bank, so
         // the stored payee can still be matched. A value of -1 means no BLZ.
         if (DataStore.Model.ABLZ != -1 && banks.All(x => x.BLZ != DataStore.Model.ABLZ))
            banks.Add(bankService.GetNew(DataStore.Model.ABLZ));

         if (DataStore.Model.EBLZ != -1 && banks.All(x => x.BLZ != DataStore.Model.EBLZ))
            banks.Add(bankService.GetNew(DataStore.Model.EBLZ));

         InitCustomerAndAccountViewModels(customers, accounts, banks);

         // The payee entry must match alias (ignoring case), IBAN, account number and BLZ.
         // Otherwise no entry is selected.
         SelectedCustomerAndAccountViewModel = CustomerAndAccountViewModels.FirstOrDefault(x =>
                x.Alias.ToLower() == DataStore.Model.EAlias.ToLower() && x.Iban == DataStore.Model.EIBAN 
                && x.KtoNr == DataStore.Model.EKtoNr && x.Blz == DataStore.Model.EBLZ
                );

         // A value of -1 in AKtoNr or ABLZ means no applicant account is stored.
         if (!string.IsNullOrEmpty(DataStore.Model.AAlias) &&
            DataStore.Model.AKtoNr != -1 && DataStore.Model.ABLZ != -1)
         {
            // A placeholder applicant account is created only when no listed account shares the
            // alias, the number or the BLZ. Otherwise the account matching all three is used.
            // aAccount is set before the handler runs, because the handler reads it.
            IApplicantAccount applicantAccount;
            // AAlias, AKtoNr or BLZ are not from existing ApplicantAccounts

            if (ApplicantAccounts.All(x => x.Alias != DataStore.Model.AAlias && 
                x.KtoNr != DataStore.Model.AKtoNr && x.BLZ != DataStore.Model.ABLZ))
            {
               // create Applicant Account
               applicantAccount = applicantAccountService.GetNew(DataStore.Model.AAlias, DataStore.Model.AKtoNr,
                  DataStore.Model.ABLZ);
               ApplicantAccounts.Add(applicantAccount);
               aAccount = applicantAccount;
               OnAAccountChanging(applicantAccount);
            }
            else
            {
               applicantAccount = ApplicantAccounts.FirstOrDefault(x => x.Alias == DataStore.Model.AAlias && 
                x.KtoNr == DataStore.Model.AKtoNr && x.BLZ == DataStore.Model.ABLZ);
               aAccount = applicantAccount;
               OnAAccountChanging(applicantAccount);
            }

            ABank = banks.FirstOrDefault(x => x.BLZ == DataStore.Model.ABLZ);
         }
         else if(ApplicantAccounts.Count > 0)
         {
            // Without stored applicant data the first account is chosen.
            aAccount =  ApplicantAccounts[0];
            OnAAccountChanging(ApplicantAccounts[0]);
         }

         // A group number that no longer exists is reset to 0.
         if (DataStore.Model.Gruppe > 0 && OrderGroups.All(x => x.Nr != DataStore.Model.Gruppe))
            DataStore.Model.Gruppe = 0;

         // Stored turnus, order type, reference and purpose texts that are missing from the lists
         // are appended and selected, so the combo boxes can display the stored values.
         if (!String.IsNullOrEmpty(DataStore.Model.Turnus) && TurnusItems.All(x => x.KeyField != DataStore.Model.Turnus))
         {
            TurnusItems.Add(textservice.GetNew(DataStore.Model.Turnus));
            turnus = TurnusItems.Last();
            OnTurnusChanging(DataStore.Model.Turnus, true);
         }
			else
			{
				turnus = TurnusItems.FirstOrDefault(x => x.KeyField == DataStore.Model.Turnus);
				
            OnTurnusChanging(turnus?.KeyField, true);
			}

         if (!String.IsNullOrEmpty(DataStore.Model.TxtSchl) && OrderTypeList.All(x => x.KeyField != DataStore.Model.TxtSchl))
         {
            OrderTypeList.Add(textservice.GetNew(DataStore.Model.TxtSchl));
            orderType = OrderTypeList.Last();
         }

         if (!String.IsNullOrEmpty(DataStore.Model.Ref_Auftr) && references.All(x => x != DataStore.Model.Ref_Auftr))
         {
            references.Add(DataStore.Model.Ref_Auftr);
            Ref_Auftr = references.Last();
         }

         if (!String.IsNullOrEmpty(DataStore.Model.Zweck1) && purposes.All(x => x != DataStore.Model.Zweck1))
         {
            purposes.Add(DataStore.Model.Zweck1);
            Zweck1 = purposes.Last();
         }

         if (!String.IsNullOrEmpty(DataStore.Model.Zweck2) && purposes.All(x => x != DataStore.Model.Zweck2))
         {
            purposes.Add(DataStore.Model.Zweck2);
            Zweck2 = purposes.Last();
         }

         if (!String.IsNullOrEmpty(DataStore.Model.Zweck3) && purposes.All(x => x != DataStore.Model.Zweck3))
         {
            purposes.Add(DataStore.Model.Zweck3);
            Zweck3 = purposes.Last();
         }

         if (!String.IsNullOrEmpty(DataStore.Model.Zweck4) && purposes.All(x => x != DataStore.Model.Zweck4))
         {
            purposes.Add(DataStore.Model.Zweck4);
            Zweck4 = purposes.Last();
         }

         IPositionService positionService = IoC.Get<IPositionService>();

         // The payee's mandates are loaded. The stored reference and date pick the selected
         // mandate; without a stored reference the first mandate is taken.
         List<IPosition> positions = positionService.GetPositionsByAliasAndAccount(
            DataStore.Model.EAlias, DataStore.Model.EBLZ, DataStore.Model.EKtoNr, DataStore.Model.EIBAN).ToList();

         Positions.Clear();
         Positions.AddRange(positions);

			if (!String.IsNullOrEmpty(DataStore.Model.Ref_Mandat))
			{
				selectedPosition = Positions.SingleOrDefault(x => x.Referenz == DataStore.Model.Ref_Mandat && x.Datum == DataStore.Model.Dat_Mandat);
			}
			else if (Positions != null && Positions.Any())
			{
				selectedPosition = Positions.FirstOrDefault();
			}

         selectedCategoryName = DataStore.Model.Kategorie;

         // The due date is recomputed once all fields are in place, and a missing currency becomes
         // EUR before the store is initialized.
         CalcDueDate(' ');

         // Note: Only set the currency to EUR if there is no currency in the order.
         if (string.IsNullOrEmpty(WKZ))
            WKZ = "EUR";

         InitializeDataStore();
      }

      private void reloadPositions()
		{
			// Only debit orders use mandates. When an alias is set, the mandates are reloaded, and
			// a single mandate is taken over automatically.
			if (!isDebit)
				return;

			int blz = EBLZ.GetValueOrDefault();
			long ktoNr = EKtoNr.GetValueOrDefault();
			string alias = EAlias;
			if (!String.IsNullOrEmpty(alias))
			{
            String iban = EIBAN;
				IPositionService positionService = IoC.Get<IPositionService>();

            List<IPosition> positions = positionService.GetPositionsByAliasAndAccount(alias, blz, ktoNr, iban).ToList();

				Positions.Clear();
				Positions.AddRange(positions);
				if (positions.Count == 1)
				{
					Ref_Mandat = positions[0].Referenz;
					Dat_Mandat = positions[0].Datum;
				}
			}
		}

      /// <summary>
      /// Toggles bank_vw. That flag also triggers the job check in DoWorkflowCheck and excludes the
      /// order from reporting in IsMeldepflichtig.
      /// </summary>
      private void ChangeCheckboxValue()
      {
			bank_vw = !bank_vw;
		}

      private void ChangeCollapseValue()
		{
			IsDetailsCollapsed = !IsDetailsCollapsed;
		}

      private void SetFocus(string elementId)
      {
         // Setting false and then true forces a change notification even when the flag was already
         // true, so the view moves focus again.
         switch (elementId)
         {
            case "brutto":
               IsBruttoFocused = false;
               IsBruttoFocused = true;
               break;

            case "zahlbetrag":
               IsZahlbetragFocused = false;
               IsZahlbetragFocused = true;
               break;
         }
      }

      #region global registry listener 

      private void GlobalChangeListener(Object sender, ChangeArgs e)
		{
			// reload positions on change in Mandate
			String[] mandateUpdates = { "sadditem", "schgitem", "sdelitem" };
         // Mandate add, change and delete notifications that carry the hint "14000" refresh the
         // mandates, and so do position list reloads.
         if (mandateUpdates.Contains(e.PropertyName) && e.Hint == "14000")
            reloadPositions();

         // reload Positions from PositionsViewModel
         if (e.Hint == "IPosition" && e.PropertyName == "list")
            reloadPositions();
      }
      #endregion

      public override void OnClosed()
      {
         base.OnClosed();

         IoC.Get<ICustomerService>().RemoveNotifyListener(GlobalChangeListener, "");
         IoC.Get<ICustomerAccountService>().RemoveNotifyListener(GlobalChangeListener, "");
         IoC.Get<IPositionService>().RemoveNotifyListener(GlobalChangeListener, "");

         // Job creation is offered only after an order was saved for an HBCI or EBICS account and
         // the company uses the assistant. The dialog is queued on the dispatcher so that it runs
         // after closing.
         if (SavedHbci || SavedEbics)
         {
            if (IoC.Get<IUserService>().GetCurrentUser().Company.MitAssist)
            {
               Application.Current.Dispatcher.BeginInvoke(new Action(() =>
               {
                  IAsk5DialogViewModel askDialog = IoC.Get<IAsk5DialogViewModel>();
                  // With both flags set, button 1 means HBCI and button 2 means EBICS. With one
                  // flag only button 1 exists, and it means that one.
                  string firstOption = SavedHbci ? Captions.Assist_CreateHbciJobLabel : Captions.Assist_CreateEbicsJobLabel;
                  string secondOption = SavedHbci && SavedEbics ? Captions.Assist_CreateEbicsJobLabel : null;
                  askDialog.Init(firstOption, secondOption, null, null, Captions.NoCaption, Captions.Assist_CreateJobCaption, 0, null, 0);
                  IoC.Get<IMainWindowViewModel>().ShowDialog(Captions.ApplicationName, askDialog, null);

                  int buttonPressed = askDialog.ButtonPressed;
                  if (buttonPressed == 1)
                  {
                     if (SavedHbci)
                     {
                        IoC.Get<IMainWindowViewModel>().ShowJobCreationPaymentHBCIView();
                        return;
                     }
                     IoC.Get<IMainWindowViewModel>().ShowJobCreationPaymentEBICSView();
                     return;
                  }

                  if (buttonPressed == 2)
                  {
                     IoC.Get<IMainWindowViewModel>().ShowJobCreationPaymentEBICSView();
                  }
               }), DispatcherPriority.Normal);
            }
         }
      }

      #region item implement IViewModelItemBase

      public bool CanDrop(IDragDropItem dragDropItem)
      {
         return DropPredicates.CanDropOnPaymentEditor(dragDropItem);
      }

      public void Drop(IDragDropItem dragDropItem)
      {
         // A dropped applicant account is taken only when OhneZV is false and its currency is EUR.
         // The category filter is cleared first so that the account is in the list.
         IApplicantAccountViewModel applicantAccountViewModel = dragDropItem.SourceItemDataContext as IApplicantAccountViewModel;
         if (applicantAccountViewModel != null && applicantAccountViewModel.ApplicantAccount != null &&
             !applicantAccountViewModel.ApplicantAccount.OhneZV && applicantAccountViewModel.ApplicantAccount.WKZ == "EUR")
         {
            AccountCategory = string.Empty;
            AAlias = applicantAccountViewModel.ApplicantAccount.Alias;
         }

         // A dropped payee reloads the customers with that alias prefix and selects the exact
         // alias.
         Interfaces.ViewModels.IRemitteeAndPayer customerAccountItemViewModel = dragDropItem.SourceItemDataContext as Interfaces.ViewModels.IRemitteeAndPayer;
         if (customerAccountItemViewModel != null)
         {
            List<ICustomer> customers = IoC.Get<ICustomerService>()
               .GetCustomersStartingWith(customerAccountItemViewModel.Customer.Alias, CustomerSearchType.Alias).ToList();
            List<ICustomerAccount> accounts = IoC.Get<ICustomerAccountService>()
               .GetAccountsByAliases(customers.Select(x => x.Alias))
               .SelectMany(x => x.Value).ToList();
            List<IBank> banks = bankService.GetBanks(accounts.Select(x => x.BLZ).Distinct()).ToList();

            InitCustomerAndAccountViewModels(customers, accounts, banks);

            SelectedCustomerAndAccountViewModel = CustomerAndAccountViewModels.FirstOrDefault(x =>
               x.Alias == customerAccountItemViewModel.Customer.Alias);
         }

         ITransactionVolumeItemViewModel transactionVolumeItemViewModel = dragDropItem.SourceItemDataContext as ITransactionVolumeItemViewModel;
         if (transactionVolumeItemViewModel != null)
         {
            // Creating from a transaction volume entry may reject the account. That method has
            // already shown a message, so the exception is swallowed here.
            try
            {
               InitFromTransactionVolume(transactionVolumeItemViewModel.DataStore.Model);
            }
            catch (DlgCreateException)
            {
            }
         }

         SetFocusToKndIdOrNameField();
      }

      private bool SaveKategory()
      {
         bool retVal = false;

         ICategoryService categoryService = IoC.Get<ICategoryService>();

         // Stores the current category/subcategory pair as a new category; the result comes from
         // the service.
         retVal = categoryService.SaveNewCat(Kategorie, UKategorie);

         return retVal;
      }


      private bool CrossCheck()
      {
         // Returns true when the order has errors, so callers abort on true.
         IErrorsAndWarningsViewModel errorsAndWarnings = IoC.Get<IErrorsAndWarningsViewModel>();
         // The payee name falls back to the selected entry. The alias equals the name unless
         // customer ids are shown.
         var name = EName ?? SelectedCustomerAndAccountViewModel?.Name;
         this.eName = name;
         var kid = name;
			if (IsKndIdVisible == true)
				kid = EAlias ?? SelectedCustomerAndAccountViewModel?.Alias;
			DataStore.Model.EAlias = kid;

			if (String.IsNullOrEmpty(AAlias))
         {
            errorsAndWarnings.AddError("AAlias", Captions.Por_AAliasError);
         } 

         if (AKtoNr == 0L)
         {
            errorsAndWarnings.AddError("AKtoNr", Captions.Por_AKtoNrError);
         } 

         if (string.IsNullOrEmpty(name) || String.IsNullOrEmpty(kid))
         {
            errorsAndWarnings.AddError("EName", Captions.Por_ENameError);
         } 

         if (String.IsNullOrEmpty(EIBAN) && (EKtoNr == null || EKtoNr == 0L))
         {
            errorsAndWarnings.AddError("EIBAN", Captions.Por_EKtoNrError);
         } 

         // Validate adds IBAN country and BIC length errors to the same list.
         Validate(errorsAndWarnings);

         if (Betrag <= 0)
         {
            errorsAndWarnings.AddError("Betrag", Captions.Por_BetragError);
         } 

         if (Beginn == DateTime.MinValue)
         {
            errorsAndWarnings.AddError("Beginn", Captions.Por_faelligError);
         } 

         // An end date, if set, must lie after the start.
         if (Ende != DateTime.MinValue && Beginn >= Ende)
         {
            errorsAndWarnings.AddError("Beginn", Captions.Por_BeginnError);
         }

         // Debit orders need a mandate reference when the payer has mandates. Imputed orders are
         // exempt.
         if (IsDebit && string.IsNullOrEmpty(Ref_Mandat) && Positions.Count > 0 && !DataStore.Model.IsImputedOder)
         {
            errorsAndWarnings.AddError("Ref_Mandat", Captions.Por_RefMandatError);
         } 
        
         if (!errorsAndWarnings.IsEmpty())
         {
            errorsAndWarnings.ShowModal();
         }

         // Errors already tracked on the view model count as well.
         return HasErrors || errorsAndWarnings.HasErrors();
      }

		private void MultiSave(IEnumerable<IMassOrderCustomerAccount> selectedCustomers, bool closeAfterSave = true)
		{
			// Nothing is saved without changes. Change notifications are suspended for the whole
			// loop and resumed on every exit.
			if (HasChanges)
			{
            IDbContext context = null;
            bool saveResult = true;

            ICustomerAccountService customerAccountService = IoC.Get<ICustomerAccountService>();

				performPreselection = false;

            // Travel through orders
            IGlobalChangeNotifyRegistry cnr = IoC.Get<IGlobalChangeNotifyRegistry>();
				cnr.Suspend();

            // The original due date is restored for each customer, because preselection or debit
            // logic may change it.
            DateTime faelligkeit = this.Beginn;

            foreach (var customer in selectedCustomers)
            {
               // Payee fields are cleared and rebuilt from the selected customer and account, so
               // each order goes to exactly that customer.
               EName = null;
               DataStore.Model.EAlias = null;
               var customers = new List<ICustomer>() {customer.Customer};

               IBank bank = bankService.GetByPK(customer.CustomerAccount.BLZ);
               var accounts = new List<ICustomerAccount>();
               accounts.Add(customer.CustomerAccount);
               var banks = (bank != null ? new List<IBank>() {bank} : new List<IBank>());

               InitCustomerAndAccountViewModels(customers, accounts, banks);

               SelectedCustomerAndAccountViewModel =
                  CustomerAndAccountViewModels.Where(x => x.Alias == customer.Customer.Alias)
                     .FirstOrDefault();

               DataStore.Model.EBLZ =customer.CustomerAccount.BLZ;
               DataStore.Model.EKtoNr = customer.CustomerAccount.KtoNr;
               DataStore.Model.EIBAN = customer.CustomerAccount.IBAN;
               Beginn = faelligkeit;

					// Debit orders take the customer's chosen mandate; credit orders clear the
					// mandate data.
					if (IsDebit)
					{
						DataStore.Model.Ref_Mandat = customer.Position.Referenz;
						DataStore.Model.Dat_Mandat = customer.Position.Datum;
					}
					else
					{
						DataStore.Model.Ref_Mandat = null;
						DataStore.Model.Dat_Mandat = DateTime.MinValue;
					}
					// The first invalid order stops the whole run. Orders saved before it stay
					// stored.
					if (CrossCheck())
					{
						performPreselection = true;
						cnr.Resume();
						return;
					}

					// Backend validation and insert share one context across all iterations. An
					// order that fails validation is skipped without a message, while a failed
					// insert stops the run.
					saveResult = PaymentOrderService.DoBackendValidation(ref context, DataStore.Model, PaymentOrderService.Ident); // InBackendCall
					if (saveResult == true) // InBackendCall
					{
						saveResult = PaymentOrderService.DoWriteNew(ref context, DataStore.Model, PaymentOrderService.Ident); // InBackendCall
						if (!saveResult)
						{
							performPreselection = true;
							cnr.Resume();
							return;
						}
						// Session totals and the job check are updated for each stored order.
						if (isDebit)
						{
							sessionDebSaldo += Betrag;
							sessionDebAnz++;
						}
						else
						{
							sessionKreSaldo += Betrag;
							sessionKreAnz++;
						}
						DoWorkflowCheck();
					}

            }
            performPreselection = true;
            cnr.Resume();
            // After the loop the totals tooltip is refreshed and the editor is reset or closed.
            // The due date is then restored once more for the next entry.
            RaisePropertyChanged(() => this.TTBrutto);
            InitAfterSave(closeAfterSave, PaymentOrderService);

				Beginn = faelligkeit;
			}
		}




		private void DoWorkflowCheck()
      {
         // Due means on or before today: the latest dispatch date counts for debit orders, the
         // start date for credit orders.
         bool dueToday = false;

         if (isDebit)
         {
            if (DateTime.Compare(Dat_Versand.Date, DateTime.Today) <= 0)
               dueToday = true;
         }
         else
         {
            if (DateTime.Compare(Beginn.Date, DateTime.Today) <= 0)
               dueToday = true;
         }

         // Imputed orders never trigger job creation.
         if (!IsImputedOrderViewModel)
         {
            if (dueToday || bank_vw)
				{
               IAccessControlService accessControlService = IoC.Get<IAccessControlService>();

               CDatabaseNative dbNative = new CDatabaseNative();
               // The native call classifies the applicant account: 1 leads to EBICS, 2 to HBCI, 3
               // to both. Each flag also needs the matching permission. In this class the flags
               // are only set, never cleared, so they accumulate over all saves in the editor.
               int hbciEbicsType = dbNative.is_HBCI_EBICS_Konto(AAlias.AsCString());
					if (hbciEbicsType == 1 || hbciEbicsType == 3)
					{
						if (accessControlService.HasPermission(FunctionIDs.CreateEbicsJobSendOrderGalleryItem.ToString()))
						{
							if (!SavedEbics)
								SavedEbics = true;
						}
					}
					if (hbciEbicsType == 2 || hbciEbicsType == 3)
					{
						if (accessControlService.HasPermission(FunctionIDs.CreateHbciJobSendOrderGalleryItem.ToString()))
						{
							if (!SavedHbci)
								SavedHbci = true;
						}
					}
				}
			}
		}

		public event EventHandler<IDockingViewModel> ContentUpdated;

		public override void UpdateContent(IDockingViewModel newContent)
		{
			
			// Only payment order editors are passed on to ContentUpdated subscribers.
			if (newContent is ViewModelItemBase<IPaymentOrder>)
			{
				this.OnContentUpdated(newContent);
			}
		}
		#endregion

      private void InitAfterSave(bool closeAfterSave, IPaymentOrderService service)
      {
			// The category pair is stored and the order marked clean before deciding whether to
			// close.
			SaveKategory();
			DataStore.IsDirty = false;
         
         // Closing ends here. Otherwise a fresh order is prepared, but only outside edit mode; an
         // edited order stays as it is.
         if (closeAfterSave)
         {
            Close();
         }
         else
         {
            // empty
            if (!inEditMode)
            {
               // A new model from the service is the base for the next entry.
               IPaymentOrder model = service.Create();
               service.Init(model);

               // The applicant account carries over to the next order, with -1 meaning none.
               model.AAlias = AAlias;
               model.ABLZ = ABLZ.GetValueOrDefault(-1);
               model.AKtoNr = AKtoNr.GetValueOrDefault(-1);
               Gruppe = null;
               
               // Customer id and name inputs are cleared through GenericTextInput.
               GenericTextInput(null, (kkvm, val) => { kkvm.Alias = val; return FieldId.Id;});
               GenericTextInput(null, (kkvm, val) => { kkvm.Name = val; return FieldId.Name; });

				  is_beginn_initial = true;

				  // The order type is kept and reapplied after Refresh, together with the
				  // direction, so the next order starts with the same type and labels.
				  var ordertype = OrderType;

            ICustomerAccountService customerAccountService = IoC.Get<ICustomerAccountService>();
            ICustomerService customerService = IoC.Get<ICustomerService>();

            List<IBank> banks = new List<IBank>();
            List<ICustomer> customers = new List<ICustomer>();
            List<ICustomerAccount> accounts = new List<ICustomerAccount>();

            

            NewCustomerAndAccount = null;
            IsNewCustomer = false;

            InitCustomerAndAccountViewModels(customers, accounts, banks);
            SearchCustomer(string.Empty, CustomerSearchType.Alias);

            SelectedCustomerAndAccountViewModel = null;
            CustomerAccounts.Clear();

            // refresh view
            Refresh(model);
            RaiseAllPropertiesChanged();

            OnOrderTypeChanging(ordertype);
            OnIsDebitChanging(isDebit);

				// Note: Only set the currency to EUR if there is no currency in the order.
				if (string.IsNullOrEmpty(WKZ))
					WKZ = "EUR";

            DataStore.IsDirty = false;
				SetFocusToKndIdOrNameField();
			}
		}
      }

		/// <summary>
		/// Only one of the two focus flags ends true: the id field when ids are shown, otherwise
		/// the name field. Each flag is first set to false so the view always sees a change.
		/// </summary>
		private void SetFocusToKndIdOrNameField()
		{
			// Set focus to Customer (self resetting attribute)
			FocusKndID = false;
			FocusKndID = IsKndIdVisible;
			FocusKndName = false;
			FocusKndName = !IsKndIdVisible;
		}

		public override bool Save(bool closeAfterSave = true)
      {
			SetFocusToKndIdOrNameField();
			if (HasChanges)
         {
            // Credit orders never store mandate data.
            if (!isDebit)
            {
               Ref_Mandat = null;
               Dat_Mandat = DateTime.MinValue;
            }

				#region CrossCheck
				if (CrossCheck()) // Versand deutscher Daten ins Ausland hinter Prfg. CrossCheck setzen.
				{
					return false;
				}
				#endregion

				// A debit order for a payer without mandates offers to create one. Accepting opens
				// the mandate dialog and aborts this save, so the user saves again afterwards.
				if (IsDebit && (Positions.Count == 0) && !DataStore.Model.IsImputedOder && 
               (Caliburn.Micro.IoC.Get<IMainWindowViewModel>().ShowMessageBox("Es sind keine SEPA-Lastschriftmandate zum Zahlungspflichtigen vorhanden. " +
               "Soll nun ein Lastschriftmandat erfasst werden.",
                Captions.ApplicationName, 
                MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.Yes)
               == MessageBoxResult.Yes))
            {
               PositionNew();
               return false;
            }

            // Versand deutscher Daten ins Ausland - zusätzliche Dialogbox
            if (!string.IsNullOrEmpty(EIBAN) &&	EIBAN.Length >= 2)
				{
					// The country code is checked first, and German IBANs then get the full check.
					// Status -6 shows the checksum message, and answering No aborts the save.
					int retVal = SepaTools.Instance.CheckIbanLand(EIBAN.Substring(0, 2), 1);

					// wenn Land ok, aber iban DE
					if ((retVal >= 0) && (EIBAN.StartsWith("DE")))
					{
						retVal = SepaTools.Instance.CheckIban(EIBAN);
					}

               if ((retVal == -6) && (IoC.Get<IMainWindowViewModel>().
					      ShowMessageBox(
					         Captions.Por_IbanChecksumError,
					         Captions.ApplicationName,
					         MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.Yes) == MessageBoxResult.No))				
						return false;
				}
				// Ende

				String alias = SelectedCustomerAndAccountViewModel.Alias;
				// The payee alias falls back to the name when it is empty.
				if (string.IsNullOrEmpty(alias))
               alias = SelectedCustomerAndAccountViewModel.Name;
				DataStore.Model.EAlias = alias;

				// Payee and account are saved first; only if that succeeds is the order written.
				bool kustatus = SaveKundeKonto(false);
            int InsertUpdate = -1;
            if (kustatus)
				{
               // Request-to-pay orders are tagged in Zweck14 with RTPREQ and the item id, which
               // InitFromModelCore reads back when the order is reopened.
               if (isInitFromRTP && rtpOrderId.HasValue && rtpOrderId.Value > 0)
               {
                  DataStore.Model.Zweck14 = $"RTPREQ:{rtpOrderId.Value}";
               }
               IPaymentOrderService ipos = PaymentOrderService;
               // DoUpdate returning 0 leads to the success path. A return of 2 is treated below as
               // a failure that is not shown as an error, and any other value as an error.
               InsertUpdate = ipos.DoUpdate(DataStore.Model);

					IGlobalChangeNotifyRegistry cnr;

               // After a successful insert, the request item gets a status text built from Zweck14
               // and the new LfdNr.
               if (rtpOrderId.HasValue && rtpOrderId.Value > 0 && InsertUpdate == 0)
               {
                  IRequestToPayRequestService rtpService = IoC.Get<IRequestToPayRequestService>();
						string payOrdCrt = $"PAYORDCRT:{DataStore.Model.Zweck14}:{DataStore.Model.LfdNr}";
                  var updateStatus = rtpService.UpdateStatus(payOrdCrt);
                  rtpOrderId = null; // setze Id auf NULL, um zu verhindern, dass Status zu 'PAYORDCRT' gesetzt wird wenn noch andere Buchungen gespeichert werden.
				   }

				   cnr = IoC.Get<IGlobalChangeNotifyRegistry>();
					// Other views are told about the changed order by its LfdNr.
					cnr.RaisePropertyChanged("item",null,"IPaymentOrder",this.LfdNr.ToString());
					if (InsertUpdate == 0)
					{
						if (isDebit)
						{
							sessionDebSaldo += Betrag;
							sessionDebAnz++;
						}
						else
						{
							sessionKreSaldo += Betrag;
							sessionKreAnz++;
						}

						this.RaisePropertyChanged(() => this.TTBrutto);

                  RaiseSavedEvent();

						DoWorkflowCheck();
						ProfiCash.Helpers.StatusHelper.Show(String.Format(Captions.Por_OrderSavedStatusMessage, LfdNr));

						#region Meldeverfahren
						// Meldeverfahren (Archiv)
						if (IsMeldepflichtig())
						{
							// Reportable orders ask for reporting data. OK opens the reporting
							// input only when the applicant account has a reporting number, that
							// is FrmNummer above 0.
							string message = "Der Betrag ist > 50.000,00 EUR\nBitte Meldedaten erfassen";
							MessageBoxResult _result = Caliburn.Micro.IoC.Get<IMainWindowViewModel>()
                                .ShowMessageBox(null, null, "Meldedaten erfassen", MessageBoxButtonHelper.CancelButtonText, message, null, MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.OK);
							if (_result == MessageBoxResult.OK)
							{
								if (AAccount.FrmNummer > 0)
								{
									ShowDataReporting();
								}
								else
								{
									 message = "Bitte zunächst eine Bundesbank-Meldenummer am Auftraggeberkonto hinterlegen.";
									Caliburn.Micro.IoC.Get<IMainWindowViewModel>().ShowMessageBox(message, null, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
								}

							}
						}
						#endregion

                  // Resets the editor or closes it after the save.
                  InitAfterSave(closeAfterSave, ipos);
               }
					else
					{
						if (InsertUpdate == 2) // Gescheitert weil Speicher,Status nicht änderbar,Rückabwicklung
							kustatus = true;
						else
							kustatus = false;
					}
				}

				// Status 2 shows no database error message; any other failure does.
				if (InsertUpdate != 2)
				{
					if (!kustatus)
					{
						Caliburn.Micro.IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
					}
				}
				
				if (kustatus) // wenn Speichern (im Backend) ok - aber Status des Auftrages nicht änderbar (Rückabwicklung).
				{
					// After a save that counts as done, the request-to-pay origin is dropped, so a
					// later save in this editor is handled as a normal order.
					isInitFromRTP = false;
					IsOrderFromRTP = false;
				}
				return kustatus;
			}
			// Without changes the save counts as done.
			return true;
      }

		private bool IsMeldepflichtig()
		{
			ISettingsService settingsService = IoC.Get<ISettingsService>();
			ISettings settings = settingsService.GetSettingsCurrentUser();

			// Reporting applies when reporting is enabled, the IBAN is not German, the payment
			// amount exceeds 50,000 and bank_vw is off. A null IBAN yields null, which is not
			// equal to false, so it never counts as foreign. Example: an IBAN starting AT with
			// Betrag 60,000 gives true.
			bool isAuslaendischeIban = EIBAN?.StartsWith("DE", StringComparison.OrdinalIgnoreCase) == false;
			bool isMeldewert = Betrag > 50000;
			bool isNichtVorbelegung = bank_vw == false;

			return settings.IsMedaEnabled() & isAuslaendischeIban & isMeldewert & isNichtVorbelegung;
		}

		private void PerformPreselection()
      {
         if (!performPreselection)
            return;

         ICompanyService companyService = IoC.Get<ICompanyService>();

			ICompany company = companyService.GetByPK(IoC.Get<IUserService>().GetCurrentUser().FrmNr);

			// Without group visibility, a customer or a customer group, all order fields are reset
			// and then filled from the last order or the history. When the customer has a group,
			// that group is applied further down instead.
			if (!IsOrderGrpVisible || SelectedCustomerAndAccountViewModel == null || 
                SelectedCustomerAndAccountViewModel.Customer == null ||
                SelectedCustomerAndAccountViewModel.Customer.Gruppe == 0)
         {
            // The amount handlers stay idle until this block ends, so neither the resets nor the
            // copied values are recomputed.
            suspendAmountCalculation = true;
            SelectedOrderGroup = OrderGroups.FirstOrDefault(x => x.Nr == 0);
            WKZ = "EUR";
            Brutto = 0;
            Betrag = 0;
            Skontopro = 0;
            Skontoabs = 0;
            Zweck1 = null;
            Zweck2 = null;
            Zweck3 = null;
            Zweck4 = null;
            Turnus = TurnusItems.First();
            Kategorie = null;
            UKategorie = null;
            Fibu = null;
            Mwstpro = 0;
            Mwstabs = 0;
            Ref_Auftr = null;
            SelectedPosition = Positions.Any() ? Positions.FirstOrDefault(x=>x.Referenz == Ref_Mandat) : null;
            abweichAG = null;
            abweichKnd = null;
            bank_vw = false;

            Beginn = DateTime.Today;
            if (IsDebit)
            {
               CalculateDebitBegin();
            }
            Ende = NullDate;

            // Vorbelg 0 and 3 copy amounts and the absolute discount, and 3 and 4 copy the order
            // type. With Vorbelg 2 this lookup is skipped entirely.
            if (company.Vorbelg == 0 || company.Vorbelg == 1 || company.Vorbelg == 3 || company.Vorbelg == 4)
				{
					// find .last.

					IPaymentOrder paymentorder = null;
               // The last order is searched only for a payee account that has IBAN, BLZ, account
               // number and name.
               if (!string.IsNullOrEmpty(
                  SelectedCustomerAccountAndBankViewModel?.Iban) &&
                  SelectedCustomerAccountAndBankViewModel?.Blz != null &&
                  SelectedCustomerAccountAndBankViewModel?.KtoNr != null)
               {
                  if(!String.IsNullOrEmpty(SelectedCustomerAccountAndBankViewModel?.Name))
                     paymentorder = PaymentOrderService.GetLastPaymentOrder(SelectedCustomerAccountAndBankViewModel.Iban,
                     SelectedCustomerAccountAndBankViewModel.Blz.Value, SelectedCustomerAccountAndBankViewModel.KtoNr.Value, SelectedCustomerAccountAndBankViewModel.Alias);
               }

               if (paymentorder != null)
				{
					SelectedOrderGroup = OrderGroups.FirstOrDefault(x => x.Nr == paymentorder.Gruppe);

					// DEM is turned into EUR.
					if (paymentorder.WKZ == "DEM")
					{
						WKZ = "EUR";
					}
					else
					{
						WKZ = paymentorder.WKZ;
					}

					if ((company.Vorbelg == 0) || (company.Vorbelg == 3))
                  {
						Brutto = paymentorder.Brutto;
						Betrag = paymentorder.Betrag;
					}

					Skontopro = paymentorder.Skontopro;
					
					if ((company.Vorbelg == 0) || (company.Vorbelg == 3))
					{
						Skontoabs = paymentorder.Skontoabs;
					}
					else
					{
						Skontoabs = 0;
					}

					Zweck1 = paymentorder.Zweck1;
					Zweck2 = paymentorder.Zweck2;
					Zweck3 = paymentorder.Zweck3;
					Zweck4 = paymentorder.Zweck4;
					Turnus = TurnusItems.FirstOrDefault(x => x.KeyField == paymentorder.Turnus);
					if ((company.Vorbelg == 3) || (company.Vorbelg == 4))
					{
						OrderType = OrderTypeList.FirstOrDefault(x => x.KeyField == paymentorder.TxtSchl);
					}
					Kategorie = paymentorder.Kategorie;
					UKategorie = paymentorder.UKategorie;
					Fibu = paymentorder.Fibu;
					Mwstpro = paymentorder.Mwstpro;
					Ref_Auftr = paymentorder.Ref_Auftr;
					PurpCode = paymentorder.PurpCode;
					Ref_Mandat = paymentorder.Ref_Mandat;
					Dat_Mandat = paymentorder.Dat_Mandat;

               // A mandate is carried over only when the payer has exactly one. Otherwise the
               // mandate fields are cleared.
               if (Positions.Count() == 1)
					{
						SelectedPosition = Positions.FirstOrDefault(x => x.Referenz == Ref_Mandat);
               }
               else
               {
                  SelectedPosition = null;
                  Ref_Mandat = null;
                  Dat_Mandat = DateTime.MinValue;
               }
               // Alternative applicant and customer names are copied only when the company has
               // MitUltimat set.
               if (company.MitUltimat)
					{
                  abweichAG = paymentorder.abweichAG;
						abweichKnd = paymentorder.abweichKnd;
					}
				}
				else if (SelectedCustomerAccountAndBankViewModel != null &&
                     !String.IsNullOrEmpty(SelectedCustomerAccountAndBankViewModel.Name))
				{
					// dateBegin overflow check. dateOk=T
					IHistory historyorder = null;
               // Without a last order, the last history entry for this payee name and applicant
               // alias is used in the same way.
               if (!string.IsNullOrEmpty(SelectedCustomerAccountAndBankViewModel.Name))
               {
                  var history = IoC.Get<IHistoryService>();
                  historyorder = history.GetLastHistoryItem(SelectedCustomerAccountAndBankViewModel.Name, this.AAlias);
               }

					if (historyorder != null)
					{
						SelectedOrderGroup = OrderGroups.FirstOrDefault(x => x.Nr == historyorder.Gruppe);

						if (historyorder.WKZ == "DEM")
						{
							WKZ = "EUR";
						}
						else
						{
							WKZ = historyorder.WKZ;
						}

						if ((company.Vorbelg == 0) || (company.Vorbelg == 3))
						{
							Brutto = historyorder.Brutto;
							Betrag = historyorder.Betrag;
						}

						Skontopro = historyorder.Skontopro;
						
						if ((company.Vorbelg == 0) || (company.Vorbelg == 3))
						{
							Skontoabs = historyorder.Skontoabs;
						}
						else
						{
							Skontoabs = 0;
						}

						Zweck1 = historyorder.Zweck1;
						Zweck2 = historyorder.Zweck2;
						Zweck3 = historyorder.Zweck3;
						Zweck4 = historyorder.Zweck4;
						Turnus = TurnusItems.FirstOrDefault(x => x.KeyField == historyorder.Turnus);
						if ((company.Vorbelg == 3) || (company.Vorbelg == 4))
						{
							string histtxtschl = historyorder.TxtSchl;
							// History type 18 is not in the order type list, so it is mapped to
							// 16.
							if (histtxtschl == "18")
								histtxtschl = "16";
							OrderType = OrderTypeList.FirstOrDefault(x => x.KeyField == histtxtschl);
						}
						Kategorie = historyorder.Kategorie;
						UKategorie = historyorder.UKategorie;
						Fibu = historyorder.Fibu;
						Mwstpro = historyorder.Mwstpro;
						Ref_Auftr = historyorder.Ref_Auftr;

						// LS_Art 1 from the history becomes 2; other values are kept.
						int lsArt = historyorder.LS_Art;
						switch (lsArt)
						{
							case 1:
								lsArt = 2;
								break;
						}
						
						LS_Art = lsArt;

						if (Positions.Count() == 1)
						{
							SelectedPosition = Positions.FirstOrDefault();
							if (selectedPosition != null)
							{
								Ref_Mandat = selectedPosition.Referenz;
								Dat_Mandat = selectedPosition.Datum;
							}
						}
						else
						{
							SelectedPosition = null;
							Ref_Mandat = null;
							Dat_Mandat = DateTime.MinValue;
						}

						PurpCode = historyorder.VerwSchl;
						if (company.MitUltimat)
						{
							abweichAG = historyorder.abweichAG;
							abweichKnd = historyorder.abweichKnd;
						}
					}
				}
         }
         suspendAmountCalculation = false;
         }

			// VORBELEGUNG: WIN124 Prüfung ist genauso implementiert worden. 
			if ((company.Vorbelg != 2) || (IoC.Get<IConfigurationService>().GetValue<int>("VORBELEGUNG", "INI") != 0))
			{
				// Customer defaults apply unless the company has Vorbelg 2 and the INI value
				// VORBELEGUNG is 0. They override what was set above.
				if ((SelectedCustomerAndAccountViewModel != null) && (SelectedCustomerAndAccountViewModel.Customer != null))
            {
               // Customer-level values override earlier ones: group, purpose texts, reference,
               // discount and, when shown, category and Fibu.
               if (IsOrderGrpVisible && SelectedCustomerAndAccountViewModel.Customer.Gruppe != 0)
                  SelectedOrderGroup = OrderGroups.FirstOrDefault(x => x.Nr == SelectedCustomerAndAccountViewModel.Customer.Gruppe);

               if (!String.IsNullOrEmpty(SelectedCustomerAndAccountViewModel.Customer.Zweck))
						Zweck1 = SelectedCustomerAndAccountViewModel.Customer.Zweck;
               if (!String.IsNullOrEmpty(SelectedCustomerAndAccountViewModel.Customer.Zweck2))
						Zweck2 = SelectedCustomerAndAccountViewModel.Customer.Zweck2;
               if (!String.IsNullOrEmpty(SelectedCustomerAndAccountViewModel.Customer.Zweck3))
						Zweck3 = SelectedCustomerAndAccountViewModel.Customer.Zweck3;
               if (!String.IsNullOrEmpty(SelectedCustomerAndAccountViewModel.Customer.Zweck4))
						Zweck4 = SelectedCustomerAndAccountViewModel.Customer.Zweck4;
					if (!String.IsNullOrEmpty(SelectedCustomerAndAccountViewModel.Customer.Referenz))
						Ref_Auftr = SelectedCustomerAndAccountViewModel.Customer.Referenz;
					if (SelectedCustomerAndAccountViewModel.Customer.Skonto > 0)
						Skontopro = SelectedCustomerAndAccountViewModel.Customer.Skonto;
					// With discounts hidden, both discount fields are set to zero.
					if (IsSkontoVisible == false)
					{
						Skontopro = 0;
						Skontoabs = 0;
					}
					if (IsKategoryVisible)
					{
                  if (!String.IsNullOrEmpty(SelectedCustomerAndAccountViewModel.Customer.Kategorie))
							Kategorie = SelectedCustomerAndAccountViewModel.Customer.Kategorie;
                  if (!String.IsNullOrEmpty(SelectedCustomerAndAccountViewModel.Customer.UKategorie))
							UKategorie = SelectedCustomerAndAccountViewModel.Customer.UKategorie;
					}
               if (IsFibuVisible)
               {
                  if (!String.IsNullOrEmpty(SelectedCustomerAndAccountViewModel.Customer.Fibu))
                     Fibu = SelectedCustomerAndAccountViewModel.Customer.Fibu;
               }

               // A payment term in days sets the start of credit orders when discounts are shown:
               // ZahlgsZiel 14 gives today plus 14 days.
               if (SelectedCustomerAndAccountViewModel.Customer.ZahlgsZiel > 0 && IsSkontoVisible && !IsDebit)
						Beginn = DateTime.Today.AddDays(SelectedCustomerAndAccountViewModel.Customer.ZahlgsZiel);
				}
			}
		}

    /// <summary>
    /// Recomputes tax and net value after an amount change. A positive percentage wins and sets the
    /// absolute tax; otherwise a positive absolute tax yields the percentage; with neither, both
    /// become zero. Example: Betrag 238 at 19 % gives 38.00 tax and 200.00 net. Betrag 107 with
    /// 7.00 tax gives 7.00 %.
    /// </summary>
    private void CalculateValueWithoutTax()
      {
         // doppelte MwSt Berechnungng wurde odnungsgemäß als Fehler entdeckt.
         if (!isInOnGruppeChanging)
         {
            // in OldPro actually MwSt Implementation and CalculateValueWithoutTax
            if ((Betrag > 0) && (Mwstpro > 0))
            {
               decimal _Mwstabs = Math.Round(Betrag / (Betrag * (100 / Mwstpro) +
                             Betrag) * Betrag, 2);
               this.SetData(() => DataStore.Model.Mwstabs, _Mwstabs);
            }
            else if (Mwstpro > 0)
            {
               this.SetData(() => DataStore.Model.Mwstabs, 0.0m);
				}
				else if ((Betrag > 0) && (Mwstabs > 0))
            {
						decimal mwst_pro = Math.Round((100 * (Mwstabs /
							(Betrag - Mwstabs))), 2);
						this.SetData(() => DataStore.Model.Mwstpro, mwst_pro);
				}
				else
            {
               this.SetData(() => DataStore.Model.Mwstabs, 0.0m);
               this.SetData(() => DataStore.Model.Mwstpro, 0.0m);
				}
            ValueWithoutTax = Betrag - Mwstabs;
         }
      }
      /// <summary>
      /// Adds a property's error once, or removes it. ErrorsChanged is raised only when the set of
      /// errors actually changes, and repeated additions are ignored.
      /// </summary>
      private void SetValidationError(String propertyName, bool append, string errorText = "")
		{
			if (String.IsNullOrEmpty(propertyName))
				return;

			if (append)
			{
				if (!notifyValidationErrors.ContainsKey(propertyName))
				{
					notifyValidationErrors.AppendError(propertyName, errorText);
					RaiseErrorsChanged(propertyName);
				}
			}
			else if (notifyValidationErrors.ContainsKey(propertyName))
			{
				notifyValidationErrors.Remove(propertyName);
				RaiseErrorsChanged(propertyName);
			}
		}

		/// <summary>
		/// Checks IBAN and BIC and marks the properties with errors for binding. When a list is
		/// passed, the errors are added to it as well.
		/// </summary>
		public void Validate(IErrorsAndWarningsViewModel vm = null)
		{
			if (!String.IsNullOrEmpty(EIBAN) && EIBAN.Length >= 2)
			{
				var propName = nameof(EIBAN);
				var code =  EIBAN.Substring(0, 2);
				

            int status = SepaTools.Instance.CheckIbanLand(code, 1);

            // IBANs from AL, MD, ME and MK count as invalid (status -3) until the activation date
            // from GetNewSepaCountriesDate.
            if (code.ToLower() == "al" || code.ToLower() == "md" || code.ToLower() == "me" || code.ToLower() == "mk")
            {
               DateTime faellig = GetNewSepaCountriesDate();
               if(DateTime.Now < faellig)
                  status = -3;
            }

				if ((status >= 0) && (EIBAN.StartsWith("DE")))
				{
					status = SepaTools.Instance.CheckIban(EIBAN);
				}
				// Statuses -3, -4 and -5 mark a format error. Other results, including -6, do not.
				var isValid = status == -3 || status == -4 || status == -5;
				SetValidationError(propName, isValid, Captions.Por_IbanFormatError);
				if (vm != null && isValid)
				{
					vm.AddError(propName, Captions.Por_IbanFormatError);
				}

			}

         if (!String.IsNullOrEmpty(EBIC))
         {
            int status = 0;

            // A BIC must have 8 or 11 characters.
            if (EBIC.Length != 8 && EBIC.Length != 11)
               status = -1;

            var propName = nameof(EBIC);
            SetValidationError(propName, status != 0, Captions.Por_BicFormatError);
            if (vm != null && status != 0)
            {
               vm.AddError(propName, Captions.Por_BicFormatError);
            }
         }
		}

      protected override void ValidateAsync()
      {
         CalcDueDate(' ');
         Validate();
      }

		/// <summary> 
		/// Datenmeldung Archiv-Referenz
		/// </summary>
		public bool HasDataReporting
      {
         get
         {
            // The service is queried on every read; nothing is cached.
            IDataReportingService DRService = IoC.Get<IDataReportingService>();
				return DRService.GetByPaymentOrder(DataStore.Model, AAccount).Count() > 0;
			}
      }

      public void InitFromTransactionVolume(ITransactionVolume vm)
      {
         // An applicant alias and an account are required. Otherwise the user is told and
         // DlgCreateException aborts the creation.
         if (string.IsNullOrEmpty(vm.Alias) || string.IsNullOrEmpty(vm.AKTO))
         {
            IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Ums_CreatePaymentOrder_InvalidAccount,
               Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            throw new DlgCreateException(-1);
         }

         IPaymentOrder paymentOrder = PaymentOrderService.Create();
         IApplicantAccount applicantAccount = applicantAccountService.GetByAlias(vm.Alias);

         // The current LfdNr is reused when a data store exists.
         paymentOrder.LfdNr = DataStore != null ? LfdNr : 0;
         paymentOrder.AAlias = vm.Alias;
         paymentOrder.ABLZ = applicantAccount.BLZ;
         paymentOrder.AKtoNr = applicantAccount.KtoNr;
         paymentOrder.EAlias = vm.Name;
         paymentOrder.Kategorie = vm.Kategorie;
         paymentOrder.UKategorie = vm.UKategorie;
         paymentOrder.Brutto = vm.Betrag;
         paymentOrder.Betrag = vm.Betrag;
         paymentOrder.WKZ = vm.WKZ;
         paymentOrder.Zweck1 = vm.Zweck1;
         paymentOrder.Zweck2 = vm.Zweck2;
         paymentOrder.Zweck3 = vm.Zweck3;
         paymentOrder.Zweck4 = vm.Zweck4;
         paymentOrder.Ref_Auftr = vm.Ref_E2E;
         paymentOrder.PurpCode = vm.PurpCode;
         paymentOrder.Turnus = "e  (e";

         ISettingsService settingsService = IoC.Get<ISettingsService>();
         ISettings settings = settingsService.GetSettingsCurrentUser();
         if (settings.IsAlternativeCustomerEnabled())
         {
            paymentOrder.abweichKnd = vm.U_Name;
            paymentOrder.abweichAG = vm.U_Name_2;
         }

         // The flag is set only for the core init, so customers are loaded for the order's alias.
         isInitFromTransactionVolume = true;
         InitFromModelCore(paymentOrder);
         isInitFromTransactionVolume = false;

         bool oldPerformPreselection = performPreselection;
         performPreselection = false;

         // The category is set before the subcategory, because changing the category clears
         // UKategorie.
         SelectedCategoryName = vm.Kategorie;
         UKategorie = vm.UKategorie;
         AAccount = ApplicantAccounts.FirstOrDefault(x => x.Alias == vm.Alias);

         bool isValidAccount = true;
         string iban = string.Empty;
         string bic = string.Empty;
         string kto = "0";
         string blz = "0";

         // For a German 22-character IBAN, the BLZ is characters 5 to 12 and the account number is
         // the rest without leading zeros. DE89370400440532013000 gives BLZ 37040044 and account
         // 532013000. ABLZ serves as BIC when it has 8 or 11 characters with DE at positions 5-6;
         // otherwise the BIC is looked up natively.
         if (vm.AKTO.StartsWith("DE") && vm.AKTO.Length == 22)
         {
            iban = vm.AKTO;
            kto = iban.Substring(12).TrimStart('0');
            blz = iban.Substring(4, 8);
            if ((vm.ABLZ.Length != 8 && vm.ABLZ.Length != 11) || vm.ABLZ.Substring(4, 2) != "DE")
            {
               byte[] buffer = new byte[64];
               CDatabaseNative dbNative = new CDatabaseNative();
               dbNative.get_bankname_bic(string.Empty.AsCString(), int.Parse(blz), kto.AsCString(), null, buffer);
               bic = buffer.AsString();
            }
            else
            {
               bic = vm.ABLZ;
            }
         }
         else if (vm.AKTO.IsDigit() && vm.AKTO.TrimStart('0').Length <= 10)
         {
            // For a plain account number of up to ten digits with an 8-digit BLZ, the BIC and then
            // the IBAN are computed natively, one after the other in the same buffer.
            if (vm.ABLZ.IsDigit() && vm.ABLZ.Length == 8)
            {
               kto = vm.AKTO.TrimStart('0');
               blz = vm.ABLZ;
               byte[] buffer = new byte[64];
               CDatabaseNative dbNative = new CDatabaseNative();
               dbNative.get_bankname_bic(string.Empty.AsCString(), int.Parse(blz), kto.AsCString(), null, buffer);
               bic = buffer.AsString();
               dbNative.berechne_iban_DE(buffer, double.Parse(blz), double.Parse(kto));
               iban = buffer.AsString();
            }
            else
            {
               isValidAccount = false;
            }
         }
         else if (vm.AKTO.Length > 10 && !vm.AKTO.Substring(0, 2).IsDigit())
         {
            // A foreign IBAN (longer than ten, not starting with digits) needs ABLZ to be empty or
            // BIC-shaped with non-digits at positions 5-6. BLZ and account number stay 0.
            if (!string.IsNullOrEmpty(vm.ABLZ) &&
                ((vm.ABLZ.Length != 8 && vm.ABLZ.Length != 11) || vm.ABLZ.Substring(4, 2).IsDigit()))
            {
               isValidAccount = false;
            }
            else
            {
               iban = vm.AKTO;
               bic = vm.ABLZ;
            }
         }
         else
         {
            isValidAccount = false;
         }

         // An invalid account restores the preselection flag before throwing.
         if (!isValidAccount)
         {
            IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Ums_CreatePaymentOrder_InvalidAccount,
               Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            performPreselection = oldPerformPreselection;
            throw new DlgCreateException(-1);
         }

         // An existing payee must match name, IBAN, account number and BLZ. If its BIC differs the
         // user chooses, and button 1 stores the new BIC on the account.
         ICustomerAndAccountViewModel existingAccount = CustomerAndAccountViewModels.FirstOrDefault(x =>
            x.Name == vm.Name && x.Iban == iban && x.KtoNr == long.Parse(kto) && x.Blz == int.Parse(blz));

         if (existingAccount != null)
         {
            if (existingAccount.Bic != bic)
            {
               string title = string.Format(Captions.Por_FromTransactionDifferentBicMessage_Title, existingAccount.Name);
               string message = string.Format(Captions.Por_FromTransactionDifferentBicMessage, bic, existingAccount.Bic, existingAccount.Name);
               IAsk5DialogViewModel askDialog = IoC.Get<IAsk5DialogViewModel>();
               askDialog.Init(bic, existingAccount.Bic, null, null, null, message, 0, null, 0);
               IoC.Get<IMainWindowViewModel>().ShowDialog(title, askDialog, null);
               if (askDialog.ButtonPressed == 1)
               {
                  ICustomerAccountService customerAccountService = IoC.Get<ICustomerAccountService>();
                  ICustomerAccount customerAccount = customerAccountService.GetByPK(existingAccount.Alias,
                     existingAccount.Blz.Value, existingAccount.KtoNr.Value, existingAccount.Iban);
                  customerAccount.Swift = bic;
                  customerAccountService.Update(customerAccount);
                  existingAccount.CustomerAccount = customerAccount;
               }
            }

            SelectedCustomerAndAccountViewModel = existingAccount;
            SelectedCustomerAccountAndBankViewModel = existingAccount;
         }
         else
         {
            // Otherwise a single unsaved payee entry is put first, replacing any earlier one, and
            // IBAN and BIC are filled in.
            if (NewCustomerAndAccount != null)
            {
               CustomerAndAccountViewModels.Remove(NewCustomerAndAccount);
               CustomerAccounts.Remove(NewCustomerAndAccount);
            }

            NewCustomerAndAccount = new CustomerAndAccountViewModel { Alias = vm.Name, Name = vm.Name };
            CustomerAndAccountViewModels.Insert(0, NewCustomerAndAccount);
            SelectedCustomerAndAccountViewModel = NewCustomerAndAccount;
            CustomerAccounts.Clear();
            CustomerAccounts.Insert(0, NewCustomerAndAccount);
            SelectedCustomerAccountAndBankViewModel = null;
            GenericTextInput(iban, (kkvm, val) => { kkvm.Iban = val; return FieldId.Iban; });
            EBIC = bic;
         }

         // The start date becomes today, features not used for this origin are hidden, and saving
         // will close the editor.
         Beginn = DateTime.Today;
         CalculateValueWithoutTax();

         IsAccountCategoryVisible = false;
         IsMassOrdersVisible = false;
         IsMedaVisible = false;
         IsCollectiveInvoiceVisible = false;
         IsFibuVisible = false;
         CloseAfterSave = true;

         performPreselection = oldPerformPreselection;
         RaiseAllPropertiesChanged();
      }

      public void InitFromRequestToPay(IRequestToPayRequestItemViewModel requestToPay)
      {
         // Stored first so that Save can tag the order and update the request status.
         rtpOrderId = requestToPay.LfdNr;

         if (string.IsNullOrEmpty(requestToPay.ZIBAN))
         {
            IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Ums_CreatePaymentOrder_InvalidAccount,
               Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            throw new DlgCreateException(-1);
         }

         IPaymentOrder paymentOrder = PaymentOrderService.Create();
         IApplicantAccount applicantAccount = applicantAccountService.GetByAlias(requestToPay.AAlias);

         paymentOrder.AAlias = requestToPay.AAlias;
         paymentOrder.ABLZ = requestToPay.ABLZ.HasValue ? requestToPay.ABLZ.Value : 0;
         paymentOrder.AKtoNr = requestToPay.AKtoNr.HasValue ? requestToPay.AKtoNr.Value : 0L;
         paymentOrder.EAlias = requestToPay.ZAlias;
         paymentOrder.EBLZ = requestToPay.ZBLZ.HasValue ? requestToPay.ZBLZ.Value : 0;
         paymentOrder.EKtoNr = requestToPay.ZKtoNr.HasValue ? requestToPay.ZKtoNr.Value : 0L;
         paymentOrder.EIBAN = requestToPay.ZIBAN;

         decimal amount;
         // The response amount wins when it is positive; otherwise the request amount is used, or
         // 0.
         if (requestToPay.RspBetrag.HasValue && requestToPay.RspBetrag.Value > 0)
            amount = requestToPay.RspBetrag.Value;
         else
            amount = requestToPay.Betrag.HasValue ? requestToPay.Betrag.Value : 0;

         paymentOrder.Brutto = amount;
         paymentOrder.Betrag = amount;
         paymentOrder.WKZ = requestToPay.WKZ;
         paymentOrder.Zweck1 = requestToPay.Zweck1;
         paymentOrder.Zweck2 = requestToPay.Zweck2;
         paymentOrder.Zweck3 = requestToPay.Zweck3;
         paymentOrder.Zweck4 = requestToPay.Zweck4;
         paymentOrder.Ref_Auftr = requestToPay.E2E_Ref;
         paymentOrder.Turnus = "e  (e";

         ISettingsService settingsService = IoC.Get<ISettingsService>();
         ISettings settings = settingsService.GetSettingsCurrentUser();

         // Both flags stay set after init. Save uses isInitFromRTP for the Zweck14 tag and clears
         // both after a completed save.
         isInitFromRTP = true;
         IsOrderFromRTP = true;
         InitFromModelCore(paymentOrder);

         bool oldPerformPreselection = performPreselection;
         performPreselection = false;

         AAccount = ApplicantAccounts.FirstOrDefault(x => x.Alias == requestToPay.AAlias);

         bool isValidAccount = true;
         string iban = string.Empty;
         string bic = string.Empty;
         string kto = "0";
         string blz = "0";
         // ZBLZ and ZKtoNr are nullable, and ToString on an empty one gives an empty string.
         // Parsing then follows InitFromTransactionVolume, with ZIBAN, ZBLZ and ZKtoNr in place of
         // AKTO and ABLZ.
         string applicantBlz = requestToPay.ZBLZ.ToString();
         string applicantKtoNr = requestToPay.ZKtoNr.ToString();

         if (requestToPay.ZIBAN.StartsWith("DE") && requestToPay.ZIBAN.Length == 22)
         {
            iban = requestToPay.ZIBAN;
            kto = iban.Substring(12).TrimStart('0');
            blz = iban.Substring(4, 8);
            if ((applicantBlz.Length != 8 && applicantBlz.Length != 11) || applicantBlz.Substring(4, 2) != "DE")
            {
               byte[] buffer = new byte[64];
               CDatabaseNative dbNative = new CDatabaseNative();
               dbNative.get_bankname_bic(string.Empty.AsCString(), int.Parse(blz), kto.AsCString(), null, buffer);
               bic = buffer.AsString();
            }
            else
            {
               bic = applicantBlz;
            }
         }
         else if (applicantKtoNr.TrimStart('0').Length <= 10)
         {
            if (applicantBlz.Length == 8)
            {
               kto = applicantKtoNr.TrimStart('0');
               blz = applicantBlz;
               byte[] buffer = new byte[64];
               CDatabaseNative dbNative = new CDatabaseNative();
               dbNative.get_bankname_bic(string.Empty.AsCString(), int.Parse(blz), kto.AsCString(), null, buffer);
               bic = buffer.AsString();
               dbNative.berechne_iban_DE(buffer, double.Parse(blz), double.Parse(kto));
               iban = buffer.AsString();
            }
            else
            {
               isValidAccount = false;
            }
         }
         else if (applicantKtoNr.Length > 10 && !applicantKtoNr.Substring(0, 2).IsDigit())
         {
            if (!string.IsNullOrEmpty(applicantBlz) &&
                ((applicantBlz.Length != 8 && applicantBlz.Length != 11) || applicantBlz.Substring(4, 2).IsDigit()))
            {
               isValidAccount = false;
            }
            else
            {
               iban = applicantKtoNr;
               bic = applicantBlz;
            }
         }
         else
         {
            isValidAccount = false;
         }

         if (!isValidAccount)
         {
            IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Ums_CreatePaymentOrder_InvalidAccount,
               Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            performPreselection = oldPerformPreselection;
            throw new DlgCreateException(-1);
         }

         // Unlike the transaction path, the payee is matched without its name.
         ICustomerAndAccountViewModel existingAccount = CustomerAndAccountViewModels.FirstOrDefault(x =>
            x.Iban == iban && x.KtoNr == long.Parse(kto) && x.Blz == int.Parse(blz));

         if (existingAccount != null)
         {
            if (existingAccount.Bic != bic)
            {
               string title = string.Format(Captions.Por_FromTransactionDifferentBicMessage_Title, existingAccount.Name);
               string message = string.Format(Captions.Por_FromTransactionDifferentBicMessage, bic, existingAccount.Bic, existingAccount.Name);
               IAsk5DialogViewModel askDialog = IoC.Get<IAsk5DialogViewModel>();
               askDialog.Init(bic, existingAccount.Bic, null, null, null, message, 0, null, 0);
               IoC.Get<IMainWindowViewModel>().ShowDialog(title, askDialog, null);
               if (askDialog.ButtonPressed == 1)
               {
                  ICustomerAccountService customerAccountService = IoC.Get<ICustomerAccountService>();
                  ICustomerAccount customerAccount = customerAccountService.GetByPK(existingAccount.Alias,
                     existingAccount.Blz.Value, existingAccount.KtoNr.Value, existingAccount.Iban);
                  customerAccount.Swift = bic;
                  customerAccountService.Update(customerAccount);
                  existingAccount.CustomerAccount = customerAccount;
               }
            }

            SelectedCustomerAndAccountViewModel = existingAccount;
            SelectedCustomerAccountAndBankViewModel = existingAccount;
         }
         else
         {
            if (NewCustomerAndAccount != null)
            {
               CustomerAndAccountViewModels.Remove(NewCustomerAndAccount);
               CustomerAccounts.Remove(NewCustomerAndAccount);
            }

            NewCustomerAndAccount = new CustomerAndAccountViewModel { Alias = requestToPay.ZAlias, Name = requestToPay.ZAlias };
            CustomerAndAccountViewModels.Insert(0, NewCustomerAndAccount);
            SelectedCustomerAndAccountViewModel = NewCustomerAndAccount;
            CustomerAccounts.Clear();
            CustomerAccounts.Insert(0, NewCustomerAndAccount);
            SelectedCustomerAccountAndBankViewModel = null;
            GenericTextInput(iban, (kkvm, val) => { kkvm.Iban = val; return FieldId.Iban; });
            EBIC = bic;
         }

         // The start date is the response payment date when set, otherwise today.
         if (requestToPay.RspZahlDat.HasValue && requestToPay.RspZahlDat.Value != DateTime.MinValue)
            Beginn = requestToPay.RspZahlDat.Value;
         else
            Beginn = DateTime.Today;

         CalculateValueWithoutTax();

         IsAccountCategoryVisible = false;
         IsMassOrdersVisible = false;
         IsMedaVisible = false;
         IsCollectiveInvoiceVisible = false;
         IsFibuVisible = false;
         CloseAfterSave = true;

         performPreselection = oldPerformPreselection;
         RaiseAllPropertiesChanged();
      }

      protected virtual void OnContentUpdated(IDockingViewModel newContent)
      {
         ContentUpdated?.Invoke(this, newContent);
      }

      public override bool ConfirmClose()
      {
         // A deleted order closes without asking.
         if (isDeleted)
            return true;

         IMainWindowViewModel mainWindow = IoC.Get<IMainWindowViewModel>();
         MessageBoxResult result = MessageBoxResult.None;
         // With changes the user is asked. Yes saves, and closing follows only if the save
         // succeeds; No closes; Cancel keeps the editor open. Without changes or a main window,
         // the result stays None and closing is allowed.
         if (mainWindow != null && HasChanges)
         {
            result = mainWindow.ShowSaveMessage(true);
            if (result == MessageBoxResult.Yes)
               return Save(false);
         }

         return result != MessageBoxResult.Cancel;
      }

      public override void CloseIfDeleted(long LfdNr)
      {
         // Closes only the editor that shows the given order.
         if (this.LfdNr == LfdNr)
         {
            isDeleted = true;
            Close();
         }
      }

      private DateTime GetNewSepaCountriesDate()
      {
         DateTime activationDate = new DateTime(2025, 10, 5, 0, 0, 0);

         IUserService userService = IoC.Get<IUserService>();
         IUser user = userService.GetCurrentUser();
         ICompany company = user.Company;

         ConfigurationService configurationService = new ConfigurationService();
         string dataPath = configurationService.GetValue<string>("daten", "INI");
         // dates.ini in the configured data folder may override the built-in date through
         // [activationDates] newCountries in yyyyMMdd format. An empty or unparsable value keeps
         // the default.
         string datesFile = dataPath + "\\dates.ini";
         FileInfo fileInfo = new FileInfo(datesFile);
         IniFileHelper iniFile = new IniFileHelper(fileInfo.FullName);
         string newCountries = iniFile.IniReadValue("activationDates", "newCountries");
         if (newCountries != "")
         {
            try
            {
               activationDate = DateTime.ParseExact(newCountries, "yyyyMMdd", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }
         }

         return activationDate;
      }

      public bool IsKategoryVisible
      {
         get { return isKategoryVisible; }
         set { Set(ref isKategoryVisible, value); }
      }

      public bool IsAbwKndVisible
      {
         get { return isAbwKndVisisble; }
         set { Set(ref isAbwKndVisisble, value); }
      }

      public bool IsFibuVisible
      {
         get { return isFibuVisible; }
         set { Set(ref isFibuVisible, value); }
      }

      public bool IsOrderGrpVisible
      {
         get { return isOrderGrpVisible; }
         set { Set(ref isOrderGrpVisible, value); }
      }

      public bool IsMedaVisible
      {
         // Reporting fields show only for stored orders.
         get { return isMedaVisible && InEditMode; }
         set { Set(ref isMedaVisible, value); }
      }

      public bool IsMassOrdersVisible
      {
         get { return isMassOrdersVisible; }
         set { Set(ref isMassOrdersVisible, value); }
      }

      public bool IsBelegNrVisible
      {
         get { return isBelegNrVisible; }
         set { Set(ref isBelegNrVisible, value); }
      }

      public bool IsCollectiveInvoiceVisible
      {
         get { return isCollectiveInvoiceVisible; }
         set { Set(ref isCollectiveInvoiceVisible, value); }
      }

      public bool IsAccountCategoryVisible
      {
         get { return isAccountCategoryVisible; }
         set { Set(ref isAccountCategoryVisible, value); }
      }

      public bool CloseAfterSave
      {
         get { return closeAfterSave; }
         set { Set(ref closeAfterSave, value); }
      }

      public bool IsSkontoVisible
      {
         get { return isSkontoVisible; }
         set { Set(ref isSkontoVisible, value); }
      }

      public decimal ValueWithoutTax
      {
         get { return valueWithoutTax; }
         set
         {
            // Raises the change notification on every set, even when the value is equal.
            valueWithoutTax = value;
            RaisePropertyChanged(() => ValueWithoutTax);
         }
      }

      public string AccountCategory
      {
         get { return accountCategory; }
         set
			{
				String _new = value;
				// A changed account category filters the applicant accounts again before
				// notifying.
				if (!Object.Equals(accountCategory, _new))
				{
					accountCategory = _new;
					OnAccountCategoryChanging(_new);
					RaisePropertyChanged(() => AccountCategory);
				}
			}
      }

      public ICategory Category
      {
         get { return category; }
         set
         {
            category = value;
            RaisePropertyChanged(() => Category);
         }
      }

      public string SelectedCategoryName
      {
         get { return selectedCategoryName; }
         set
         {
            // Only a real change rebuilds the subcategories.
            if (Set(ref selectedCategoryName, value))
               OnSelectedCategoryNameChanged();
         }
      }

      public ObservableRangeCollection<string> CategoryNames
      {
         get { return categoryNames; }
         set { Set(ref categoryNames, value); }
      }

      protected void OnSelectedCategoryNameChanged()
      {
         // Subcategories are those of the chosen category. With no category the list is empty and
         // read-only. The model category is set and its subcategory cleared.
         SubcategoryNames.Clear();
         if (!string.IsNullOrEmpty(SelectedCategoryName))
            SubcategoryNames.AddRange(
               Categories.Where(x => x.Kategorie == SelectedCategoryName).Select(x => x.UKategorie).ToArray());
         IsSubcategoriesReadOnly = string.IsNullOrEmpty(SelectedCategoryName);
         Kategorie = SelectedCategoryName;
         UKategorie = string.Empty;
      }

      public bool IsSubcategoriesReadOnly
      {
         get { return isSubcategoriesReadOnly; }
         set { Set(ref isSubcategoriesReadOnly, value); }
      }

      public ObservableRangeCollection<string> SubcategoryNames
      {
         get { return subcategoyNames; }
         set { Set(ref subcategoyNames, value); }
      }

      public void OnCategoriesChanged()
      {
         CategoryNames.Clear();
         if (Categories != null)
            CategoryNames.AddRange(Categories.Select(x => x.Kategorie).Distinct().ToArray());
      }

      public double LabelMinWidth
      {
         get { return labelMinWidth; }
         set
         {
            // Only larger values are accepted, so the width never shrinks.
            if (labelMinWidth < value)
            {
               labelMinWidth = value;
               RaisePropertyChanged(() => LabelMinWidth);
            }
         }
      }

      public double ActualMaxWidth
      {
         get { return actualMaxWidth; }
         set
         {
            // A larger maximum also raises the label minimum to the same value.
            if (actualMaxWidth < value)
            {
               actualMaxWidth = value;
               LabelMinWidth = actualMaxWidth;
               RaisePropertyChanged(() => ActualMaxWidth); 
            }
         }
      }

      public ObservableRangeCollection<string> ApplicantAccountCategories
      {
         // The lists are created on first access.
         get { return applicantAccountCategories ?? (applicantAccountCategories = new ObservableRangeCollection<string>()); }
      }

      /// <summary>
      /// Provides updatable data bindable categories for the UI
      /// </summary>
      public ObservableRangeCollection<ICategory> Categories
      {
         get { return categories ?? (categories = new ObservableRangeCollection<ICategory>()); }
      }

      /// <summary>
      /// Provides updatable data bindable order groups for the UI
      /// </summary>
      public ObservableRangeCollection<IOrderGroup> OrderGroups
      {
         get { return orderGroups ?? (orderGroups = new ObservableRangeCollection<IOrderGroup>()); }
      }

      public string Por_TermBegLabel
      {
         get { return por_TermBegLabel; }
         set
         {
            por_TermBegLabel = value;
            RaisePropertyChanged(() => Por_TermBegLabel);
         }
         
      }

      public string TTBrutto
      {
         get
         {
            // Request-to-pay orders show a fixed text. Otherwise the caption is filled with credit
            // count and sum, then debit count and sum, and literal \n sequences become line
            // breaks.
            if (IsOrderFromRTP)
               return Captions.RTP_TTBrutto;
            else
               return string.Format(Captions.Por_TTBrutto, sessionKreAnz, sessionKreSaldo, sessionDebAnz, sessionDebSaldo).Replace("\\n", "\n");
         }
      }

		public decimal? AKreditlinie
		{
         get
         {
            // The credit line is negated when CM_Kred_SH is "-", so 5000 with "-" gives -5000.
            // Without an account the result is null.
            decimal? templateValue = AAccount?.CM_Kredit;
            decimal sign =
               AAccount?.CM_Kred_SH == "-"
                  ? (decimal)-1.0
                  : (decimal)1.0;

            if (!templateValue.HasValue)
               return null;
            else
               return templateValue.GetValueOrDefault() * sign;
         }
      }

      public string LBalance
      {
         get
         {
            // The label uses the date of the current balance, left empty when there is no balance.
            return string.Format(Captions.Por_LBalance, balance?.Datum);
         }
      }

      public decimal? TBalance
      {
         get
         {
            return Balance?.EndSldAsDecimal;
         }
      }

      public bool IsBalanceVisible
      {
         get
         {
            return balance != null;
         }
      }

      public IBalance Balance
      {
         get
         {
            return balance;
         }
         set
         {
            // A changed balance refreshes its label, its value and its visibility.
            if (Set(ref balance, value))
            {
               RaisePropertyChanged(() => LBalance);
               RaisePropertyChanged(() => TBalance);
               RaisePropertyChanged(() => IsBalanceVisible);
            }
         }
      }

      public bool IsImputedOrderViewModel
      {
         get
         {
            // The value lives directly in the model's IsImputedOder flag.
            return DataStore.Model.IsImputedOder;
         }
         set
         {
            if (!Object.Equals(DataStore.Model.IsImputedOder, value))
            {
               DataStore.Model.IsImputedOder = value;
               RaisePropertyChanged(() => IsImputedOrderViewModel);
            }
         }
      }
      public IOrderGroup SelectedOrderGroup
      {
         get
         {
            // Derived from Gruppe: the group with that number, or null if there is none.
            var result = OrderGroups.SingleOrDefault(x => x.Nr == this.Gruppe);
            return result;
         }
         set
         {
            // Writes Gruppe only when the number differs; null clears it.
            if (!Object.Equals(Gruppe, value?.Nr))
            {
               Gruppe = value?.Nr;
            }
         }
      }
   }
}
