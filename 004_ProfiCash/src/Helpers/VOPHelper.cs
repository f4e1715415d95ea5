using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Caliburn.Micro;

using ProfiCash.Interfaces.Helper;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces;
using ProfiCash.Interfaces.Models;
using System.Windows;
using ProfiCash.Common.Resources;
using ProfiCash.Models;
using ProfiCash.Common.Enums;
using DevExpress.Xpf.Grid;
using ProfiCash.Common;
using ProfiCash.Services;
using static ProfiCash.Interfaces.Helper.VopOrderTypeSelection;
using ProfiCash.Interfaces.Models.PaymentOrder;

namespace ProfiCash.Helpers
{
    /// <summary>
    /// Single instance: vopParams and vopEnabledDate are shared between all callers, and the last
    /// getVOPStatus call wins.
    /// </summary>
    [IoCRegistration(typeof(IVOPHelper), IoCInstantiationType.SingleInstance)]
    public class VOPHelper : IVOPHelper
    {
        private string IniFilePath { get; set; }
        private VOPParams vopParams { get; set; }
        private DateTime vopEnabledDate;

        private void SetIniFilePath()
        {
            IUserService userService = IoC.Get<IUserService>();
            var profCashUser = userService.GetCurrentUser();
            var profCashCompany = profCashUser.Company;
            ConfigurationService configurationService = new ConfigurationService();
            var userIniDirectory = configurationService.GetValue<string>("daten", "INI", ConfigFile.User);
            // The company number is padded to four digits, e.g. 7 becomes "0007_EIN.ini", inside
            // the user's INI directory.
            this.IniFilePath = userIniDirectory + @"\" + profCashCompany.Nr.ToString("D4") + "_EIN.ini";
        }

        /// <summary>
        /// Should be a temporary solution where vop-options are enabled/disabled based on a given date
        /// </summary>
        public DateTime GetVopEnableDateFromIni()
        {
            // Fallback activation date, used when dates.ini has no "vop" entry or its value does
            // not match the exact invariant format below.
            DateTime vopEnabledDate = new DateTime(2025, 10, 5, 0, 0, 0);

            ConfigurationService configurationService = new ConfigurationService();
            var iniDirectory = configurationService.GetValue<string>("daten", "INI", ConfigFile.User);

            string datesIniFilePath = iniDirectory + @"\dates.ini";
            FileInfo iniFile = new FileInfo(datesIniFilePath);

            IniFileHelper iniHelper = new IniFileHelper(iniFile.FullName);
            string iniDate = iniHelper.IniReadValue("activationDates", "vop");

            if (iniDate != "")
            {
                //2025-06-03T00:00:00
                try
                {
                    // A malformed value is ignored on purpose and the fallback date stays in use.
                    vopEnabledDate = DateTime.ParseExact(iniDate, "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                }
            }

            return vopEnabledDate;
        }
        public VOPStatus getVOPStatus(VOPParams vopParams)
        {
            this.vopParams = vopParams;
            VOPStatus result = new VOPStatus();

            vopEnabledDate = GetVopEnableDateFromIni();
            // Before the activation date everything stays at its default. The enabled flag is set
            // twice and visible is never set.
            if(DateTime.Now < vopEnabledDate)
            {
                result.vopEnabled = false;
                result.vopActive = false;
                result.vopEnabled = false;

                return result;
            }

            if (vopParams.directDebit)
            {
                result.vopEnabled = false;
                result.vopActive = false;
                result.vopEnabled = false;
                return result;
            }

            // A single order per job in HBCI modes is shown active and locked, before the account
            // is considered.
            if (vopParams.singleOrderPerJob && (vopParams.DialogMode == "11" || vopParams.DialogMode == "1160"))
            {
                result.vopVisible = true;
                result.vopEnabled = false;
                result.vopActive = true;
                return result;
            }

            // A dummy account takes its preselection from the company ini. A missing account shows
            // verification forced on and locked.
            if (vopParams.isDummySelected || vopParams.selectedAccount == null)
            {
                result.vopVisible = true;
                if (vopParams.isDummySelected)
                {
                    bool activeStatusFromIni = this.GetVoPSettingFromIniFile();
                    result.vopActive = activeStatusFromIni;
                    result.vopEnabled = true;
                }
                else
                {
                    result.vopActive = true;
                    result.vopEnabled = false;
                }
                return result;
            }

            if (vopParams.DialogMode == "12" || vopParams.DialogMode == "1301")
            {
                result.vopVisible = true;
                result.vopEnabled = true;
                result.vopActive = vopParams.selectedAccount != null ? vopParams.selectedAccount.VOP : true;
            }
            else if (vopParams.DialogMode == "11" || vopParams.DialogMode == "1160")
            {
                bool? vopAllowed = this.GetVopSettingsForAccount(vopParams.selectedAccount, vopParams.gvType);

                // No account, or no answer from the parameter service, hides the option. When
                // opt-out is not allowed the option is shown locked and active. Only when opt-out
                // is allowed does the account's own VOP flag decide.
                result.vopVisible = vopAllowed == null ? false : true;
                result.vopEnabled = vopAllowed == null ? false : (vopAllowed == true ? true : false);
                result.vopActive = (vopAllowed == null || !(bool)vopAllowed) || vopParams.selectedAccount == null ? true : vopParams.selectedAccount.VOP;
            }

            return result;
        }

        private bool? GetVopSettingsForAccount(IApplicantAccount acc, int gvType)
        {
            bool? vopAllowed = null;
            if (acc != null)
            {
                IVopParameterService vopParameterService = IoC.Get<IVopParameterService>();
                vopAllowed = vopParameterService.CanVopOptOut(acc.Alias, acc.KtoNr, acc.BLZ, gvType);
            }
            return vopAllowed;
        }

        private bool GetVoPSettingFromIniFile()
        {
            SetIniFilePath();
            FileInfo iniFile = new FileInfo(this.IniFilePath);
            IniFileHelper iniFileHelper = new IniFileHelper(iniFile.FullName);
            // The section is "D" followed by DLG, and only the exact string "1" counts as active.
            // A missing key or file yields false.
            string section = "D" + vopParams.DLG.ToString();

            string IniKey = "extern_vop_hbci";

            // Any value other than "1", including an empty value, reads as inactive.
            bool activeStatus = "1".Equals(iniFileHelper.IniReadValue(section, IniKey));
            return activeStatus;
        }

        public VOPStatus GetVopBasedOnOrders(VOPStatus initialVopStatus, List<IPaymentOrder> orders, string dialogMode, VopOrderTypeSelection orderSelection, DateTime ordersUpToDate, bool ignoreOrderReccurence = false)
        {
            if (dialogMode == "12" || dialogMode == "1301")
            {
                return this.GetVopBasedOnOrdersEBICS(initialVopStatus, orders, orderSelection, ignoreOrderReccurence, ordersUpToDate);
            }
            return this.GetVopBasedOnOrdersHBCI(initialVopStatus, orders, orderSelection, ignoreOrderReccurence, ordersUpToDate);
        }

        /// <summary>
        /// Evalutes the OrderSelection and check how many Orders are included, and sets VOP-Chekbox accordingly
        /// </summary>
        /// <param name="initialVopStatus">Current VOP-States. The function will evalute if set Vop is valid (visible, active and/or enabled)</param>
        /// <param name="orders">List of orders.</param>
        /// <param name="orderSelection">The Selector of which kind of order(s) are in the list</param>
        /// <param name="ignoreOrderReccurence">Evalutes every order in the list as a single job</param>
        /// <param name="ordersUpToDate">Only counts executions up to and including this date</param>
        /// <returns>VOP-States based on the number of orders for a selected type</returns>
        private VOPStatus GetVopBasedOnOrdersEBICS(VOPStatus initialVopStatus, List<IPaymentOrder> orders, VopOrderTypeSelection orderSelection, bool ignoreOrderReccurence, DateTime ordersUpToDate)
        {
            //Do nothing if VOP is not available anyway.
            if (!initialVopStatus.vopVisible)
            {
                return initialVopStatus;
            }
            VOPStatus result = new VOPStatus();
            // result aliases initialVopStatus, so every change below also changes the caller's
            // object. The new VOPStatus is discarded.
            result = initialVopStatus;

            //If there are no orders reset VOP and exit
            if (orders.Count() == 0)
            {
                result.vopActive = false;
                result.vopEnabled = false;
                result.vopVisible = false;
                return result;
            }

            //Get how many of which Order-Types are in the selection
            Dictionary<string, int> orderCounts = new Dictionary<string, int>();

            orderCounts = GetOrderCountDictionary(orders, "12", ignoreOrderReccurence, ordersUpToDate);

            //Check Order-Selection and Count-Numbers to enable/disable VoP Checkbox
            switch (orderSelection)
            {
                case VopOrderTypeSelection.UBERWEISUNGEN:
                case VopOrderTypeSelection.ALL:
                    // EBICS ignores due and standing orders here. Only plain, instant and
                    // rebooking transfers keep the checkbox, with no per-count locking.
                    if (     orderCounts["SEPA-Überweisung"]  == 0 
                          && orderCounts["Echtzeit-Überweisung"]  == 0 
                          && orderCounts["SEPA-Umbuchung"] == 0)
                    {
                        result.vopActive = false;
                        result.vopEnabled = false;
                        result.vopVisible = false;
                        break;
                    }
                    break;
                case VopOrderTypeSelection.LASTSCHRIFT:
                    result.vopActive = false;
                    result.vopEnabled = false;
                    result.vopVisible = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Evalutes the OrderSelection and check how many Orders are included, and sets VOP-Chekbox accordingly
        /// </summary>
        /// <param name="initialVopStatus">Current VOP-States. The function will evalute if set Vop is valid (visible, active and/or enabled)</param>
        /// <param name="orders">List of orders.</param>
        /// <param name="orderSelection">The Selector of which kind of order(s) are in the list</param>
        /// <param name="ignoreOrderReccurence">Evalutes every order in the list as a single job</param>
        /// <param name="ordersUpToDate">Only counts executions up to and including this date</param>
        /// <returns>VOP-States based on the number of orders for a selected type</returns>
        public VOPStatus GetVopBasedOnOrdersHBCI(VOPStatus initialVopStatus, List<IPaymentOrder> orders, VopOrderTypeSelection orderSelection, bool ignoreOrderReccurence, DateTime ordersUpToDate)
        {
            //Do nothing if VOP is not available anyway.
            if (!initialVopStatus.vopVisible)
            {
                return initialVopStatus;
            }

            // Same aliasing as the EBICS path: the caller's status object is modified in place.
            VOPStatus result = new VOPStatus();
            result = initialVopStatus;

            //If there are no orders reset VOP and exit
            if (orders.Count() == 0)
            {
                result.vopActive = false;
                result.vopEnabled = false;
                result.vopVisible = false;
                return result;
            }

            //Get how many of which Order-Types are in the selection
            Dictionary<string, int> orderCounts = new Dictionary<string, int>();

            orderCounts = GetOrderCountDictionary(orders, "11", ignoreOrderReccurence, ordersUpToDate);

            IVopParameterService vopParameterService = IoC.Get<IVopParameterService>();
            //Check if Bank supports VotumSaldo is enabled
            bool bankAllowsVotumSaldo = vopParams?.selectedAccount != null && vopParameterService.orderTypeRequiresVOP(vopParams.selectedAccount.BLZ, "HKCUM");

            bool allowedVopCreatedMassPayment = false;

            //Could be (more elegantly) build into the switch statement, but for visibly traceeable purposes, let it stay this way
            if (bankAllowsVotumSaldo && (orderCounts["SEPA-Umbuchung"]) != 0)
            {
                allowedVopCreatedMassPayment = true;
            }

            //Check Order-Selection and Count-Numbers to enable/disable VoP Checkbox
            switch (orderSelection)
            {
                case VopOrderTypeSelection.UBERWEISUNGEN:
                    if (  orderCounts["SEPA-Überweisung"]  == 0 
                       && orderCounts["Echtzeit-Überweisung"]  == 0 ) 
                    {
                        result.vopActive = false;
                        result.vopEnabled = false;
                        result.vopVisible = false;
                    }

                    //One Order of a type in list? Vop is already enabled, but it cant be changed anymore
                    else if (    orderCounts["SEPA-Überweisung"] <= 1
                              && orderCounts["Echtzeit-Überweisung"] <= 1 )
                    {
                        result.vopActive = true;
                        result.vopEnabled = false;
                    }
                    if(!result.vopVisible && allowedVopCreatedMassPayment)
                    {
                        result.vopVisible  = true;
                        result.vopActive  = true;
                        result.vopEnabled  = false;
                    }
                    break;
                case VopOrderTypeSelection.LASTSCHRIFT:
                    //OrderType is currently not supported
                    result.vopActive = false;
                    result.vopEnabled = false;
                    result.vopVisible = false;
                    break;

                case VopOrderTypeSelection.DAUERAUFTRAGE:
                    if (orderCounts["Daueraufträge"] == 0 )
                    {
                        result.vopActive = false;
                        result.vopEnabled = false;
                        result.vopVisible = false;
                    }
                    break;

                case VopOrderTypeSelection.TERMINIERTE_UBERWEISUNGEN:
                    // Exactly one due execution locks verification on. Two or more keep the
                    // incoming enabled state.
                    if (orderCounts["Terminierte-Überweisung"] == 1)
                    {
                        result.vopActive = true;
                        result.vopEnabled = false;
                    }
                    if (orderCounts["Terminierte-Überweisung"] == 0)
                    {
                        result.vopActive = false;
                        result.vopEnabled = false;
                        result.vopVisible = false;
                    }
                    break;

                case VopOrderTypeSelection.ALL:
                    if (   orderCounts["SEPA-Überweisung"] == 0
                        && orderCounts["Terminierte-Überweisung"] == 0
                        && orderCounts["Echtzeit-Überweisung"] == 0
                        && orderCounts["Daueraufträge"] == 0)
                    {
                        result.vopActive = false;
                        result.vopEnabled = false;
                        result.vopVisible = false;
                    }
                    //Vop can only be set once per mass payment.
                    else if (orderCounts["Terminierte-Überweisung"] == 0
                             && orderCounts["SEPA-Überweisung"] == 0
                             && orderCounts["Daueraufträge"] != 0)
                    {
                        result.vopActive = true;
                        result.vopEnabled = false;
                    }
                    else if (   orderCounts["SEPA-Überweisung"]  <= 1 
                              && orderCounts["Terminierte-Überweisung"] <= 1 
                              && orderCounts["Echtzeit-Überweisung"] <= 1)
                    {
                        result.vopActive = true;
                        result.vopEnabled = false;
                    }

                    if (!result.vopVisible && allowedVopCreatedMassPayment)
                    {
                        result.vopVisible = true;
                        result.vopActive = true;
                        result.vopEnabled = false;
                    }
                    break;
           }
            return result;
        }

        /// <summary>
        /// Creates a Dictionary with the order-types and their number in the current selection
        /// </summary>
        /// <param name="orders">list of orders</param>
        /// <param name="ignoreOrderReccurence">Do not evaluate number of automatic order execution per year, but just every order as one.</param>
        /// <returns>Dictionary with named type and its number</returns>
        private  Dictionary<string, int> GetOrderCountDictionary(List<IPaymentOrder> orders, string dialogMode, bool ignoreOrderReccurence, DateTime ordersUpToDate)
        {
            // Every key the callers read is preset to 0, so lookups never throw even when no order
            // has that type. Unknown TxtSchl values are counted nowhere.
            Dictionary<string, int> orderCounts = new Dictionary<string, int>();

            orderCounts.Add("SEPA-Überweisung", 0);

            orderCounts.Add("SEPA-Umbuchung", 0);
            orderCounts.Add("Euro-Eil-Überweisung", 0);

            orderCounts.Add("SEPA-Basis-Lastschrift", 0);
            orderCounts.Add("SEPA-Firmen-Lastschrift", 0);
            orderCounts.Add("Echtzeit-Überweisung", 0);
            orderCounts.Add("Euro-Eil-Lastschrift", 0);

            orderCounts.Add("Terminierte-Überweisung", 0);
            orderCounts.Add("Daueraufträge", 0);

            foreach (var order in orders)
            {
                //n (ni = never/niemals: order is not executed
                if (order.Turnus.StartsWith("n (ni"))
                {
                    continue;
                }

                //While Vop can be set for standing orders and orders outside the bank, these orders need to be singles
                if ((dialogMode == "12" || dialogMode == "1301") && order.bank_vw)
                {
                    continue;
                }

                //Standing orders (Daueraufträge) are automatic transfer that are executed "indefinetly"
                if (order.bank_vw && order.Turnus != "e  (e")
                {
                    orderCounts["Daueraufträge"] += 1;
                    continue;
                }

                switch (order.TxtSchl)
                {
                    //SEPA Überweisung
                    case "66":
                        if (order.bank_vw)
                        {
                            if (ignoreOrderReccurence == true)
                            {
                                orderCounts["Terminierte-Überweisung"] += 1;
                            }
                            else
                            {
                                orderCounts["Terminierte-Überweisung"] += getNumberOfActiveOrder(order, ordersUpToDate);
                            }
                        }
                        else
                        {
                            if (ignoreOrderReccurence == true)
                            {
                                orderCounts["SEPA-Überweisung"] += 1;
                            }
                            else
                            {
                                orderCounts["SEPA-Überweisung"] += getNumberOfActiveOrder(order, ordersUpToDate);
                            }
                        }
                        break;

                    //SEPA-Umbuchung
                    case "67":
                        if (ignoreOrderReccurence == true)
                        {
                            orderCounts["SEPA-Umbuchung"] += 1;
                        }
                        else
                        {
                            orderCounts["SEPA-Umbuchung"] += getNumberOfActiveOrder(order, ordersUpToDate);
                        }
                        break;

                    //Euro-Eil-Überweisung
                    case "68":
                        if (ignoreOrderReccurence == true)
                        {
                            orderCounts["Euro-Eil-Überweisung"] += 1;
                        }
                        else
                        {
                            orderCounts["Euro-Eil-Überweisung"] += getNumberOfActiveOrder(order, ordersUpToDate);
                        }
                        break;

                    //SEPA-Basis-Lastschrift
                    case "16":
                        if (ignoreOrderReccurence == true)
                        {
                            orderCounts["SEPA-Basis-Lastschrift"] += 1;
                        }
                        else
                        {
                            orderCounts["SEPA-Basis-Lastschrift"] += getNumberOfActiveOrder(order, ordersUpToDate);
                        }
                        break;

                    //SEPA-Firmen-Lastschrift
                    case "17":
                        if (ignoreOrderReccurence == true)
                        {
                            orderCounts["SEPA-Firmen-Lastschrift"] += 1;
                        }
                        else
                        {
                            orderCounts["SEPA-Firmen-Lastschrift"] += getNumberOfActiveOrder(order, ordersUpToDate);
                        }
                        break;

                    //Euro-Eil-Lastschrift
                    case "18":
                        if (ignoreOrderReccurence == true)
                        {
                            orderCounts["Euro-Eil-Lastschrift"] += 1;
                        }
                        else
                        {
                            orderCounts["Euro-Eil-Lastschrift"] += getNumberOfActiveOrder(order, ordersUpToDate);
                        }
                        break;

                    //Echtzeit-Überweisung
                    case "69":
                        if (ignoreOrderReccurence == true)
                        {
                            orderCounts["Echtzeit-Überweisung"] += 1;
                        }
                        else
                        {
                            orderCounts["Echtzeit-Überweisung"] += getNumberOfActiveOrder(order, ordersUpToDate);
                        }
                        break;
                };
            }
            return orderCounts;
        }

        /// <summary>
        /// Calculates how often the backend will try and execute 
        /// the present order up to and including the ordersUpToDate-date.
        /// </summary>
        private int getNumberOfActiveOrder(IPaymentOrder order, DateTime ordersUpToDate)
        {
            int number = 0;
            //Date of first execution not fullfilled before future date
            if (order.Beginn > ordersUpToDate)
            {
                //Direct debits
                if (order.TxtSchl == "16" || order.TxtSchl == "17" || order.TxtSchl == "18" || order.TxtSchl == "16")
                {
                    return 1;
                }
                if (order.bank_vw)
                {
                    return 1;
                }
                return 0;
            }
            //TurnusCode 'n' => Order must be moved to ignore folder, so should not be executed
            if (order.Turnus == "n (ni")
            {
                return 0;
            }
            //TurnusCode 'e' => order must be returned to complete folder
            if(order.Turnus == "e  (e")
            {
                return 1;
            }

            // Counting runs backwards from the later of Beginn and ordersUpToDate down to faellig,
            // one step per turnus interval. Example: monthly, faellig 15 Jan, ordersUpToDate 20
            // Apr gives 20 Apr, 20 Mar, 20 Feb, then 20 Jan ≥ 15 Jan, so 4; the next step, 20 Dec,
            // stops the loop. If faellig is after that start date the result is 0.
            DateTime currentDate = order.Beginn <= ordersUpToDate ? ordersUpToDate : order.Beginn;
            while (currentDate.Date >= order.faellig.Date )
            {
                number += 1;
                int daysFix = 0;
                int monthsFix = 0;
                int yearsFix = 0;
                switch (order.Turnus)
                {
                    //52 (w == Wöchentlich
                    case "52 (w":
                        daysFix = -7;
                        break;
                    //26 (1 == Biwöchentlich
                    case "26 (1":
                        daysFix = -14;
                        break;
                    //12 (m == Monatlich
                    case "12 (m":
                        monthsFix = -1;
                        break;
                    //04 (v == Vierteljäh
                    case "04 (v":
                        monthsFix = -3;
                        break;
                    //02 (h == Halbjährlich
                    case "02 (h":
                        monthsFix = -6;
                        break;
                    //01 (j == Jährlich
                    case "01 (j":
                        yearsFix = -1;
                        break;
                    //06 (2 == Zweimonatlich
                    case "06 (2":
                        monthsFix = -2;
                        break;
                    //03 (3 == Dreimal jährlich
                    case "03 (3":
                        monthsFix = -4;
                        break;
                    // An unknown turnus counts as a single execution and leaves the loop at once,
                    // so an unlisted code can never loop without end.
                    default:
                        return 1;
                }
                // Years, months and days are applied one after another. AddMonths clamps to the
                // month's last day, so stepping back from 31 Mar lands on 28 or 29 Feb and later
                // steps keep that smaller day.
                currentDate = currentDate.AddYears(yearsFix);
                currentDate = currentDate.AddMonths(monthsFix);
                currentDate = currentDate.AddDays(daysFix);
            }
            return number;
        }

        /// <summary>
        /// Special mode. Determines the VOP-States from the bank parameters for return and dispatch orders
        /// </summary>
        public VOPStatus getVOPStatusSRZ(int blz)
        {
            VOPStatus result = new VOPStatus();
            IVopParameterService vopParameterService = IoC.Get<IVopParameterService>();

            //Check against correct bank-id
            bool orderIsRetoureAllowed = vopParameterService.IsOptOutPermittedForOrderType(blz, "HKZDF");    // german "Retoure"
            bool orderIsVersandAllowed = vopParameterService.IsOptOutPermittedForOrderType(blz, "DKZDF");    // german "Versand"


            result.vopVisible   = true;
            // Opt-out allowed for either return or dispatch makes the box editable. Verification
            // is preselected only when neither allows opt-out.
            result.vopEnabled   = orderIsRetoureAllowed || orderIsVersandAllowed;
            result.vopActive    = !orderIsRetoureAllowed && !orderIsVersandAllowed;

            return result;
        }
    }
}
