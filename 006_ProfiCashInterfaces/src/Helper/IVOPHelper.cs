/*
 * Computes VOPStatus values in three ways. One works from VOPParams, and one from an int blz. The
 * third refines an initial status against payment orders, filtered by dialog mode,
 * VopOrderTypeSelection and an up-to date. Recurrence is ignored only when the caller asks. The
 * helper also reads an enable date from an ini.
 */
using System;
using System.Collections.Generic;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.HelpViewerCommunication;
using ProfiCash.Interfaces.Models;
using System.Windows;
using ProfiCash.Interfaces.Services;

namespace ProfiCash.Interfaces.Helper
{
    public interface IVOPHelper  // conatins all methods for logic (enable VoP icon)
    {
        VOPStatus getVOPStatus(VOPParams vopParams);
        VOPStatus GetVopBasedOnOrders(VOPStatus initialVopStatus, List<IPaymentOrder> orders, string dialogMode, VopOrderTypeSelection orderSelection, DateTime ordersUpToDate, bool ignoreOrderReccurence = false);
        DateTime GetVopEnableDateFromIni();
        VOPStatus getVOPStatusSRZ(int blz);
    }

}
