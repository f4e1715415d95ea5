/*
 * Wraps ProfiCash.Services.PaymentOrder.PaymentOrderService behind IPaymentOrderService and writes
 * Logbuch messages for stored and deleted orders. Most members, including the SessionSaldo and
 * Ident properties, lookups, printing and the cursor helpers, forward to the inner service
 * unchanged. DoUpdate, DoWriteChanges, DoWriteNew and Delete each build a German message from the
 * order's LfdNr, EIBAN and Brutto. The message is prefixed with "Kalkulatorischer " when
 * IsImputedOder is set. The Do methods run the inner call first and decide on logging from its
 * result, while Delete passes the inner call as a delegate to
 * LogbuchHelper.InvokeFuncAndWriteMsgIfOk. Update is forwarded without any message.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.PaymentOrder;

namespace ProfiCash.Services.LogbuchServiceProxies
{
  /// <summary>
  /// Payment-Order-Service
  /// </summary>
  [IoCRegistration(typeof(IPaymentOrderService))]
  public class PaymentOrderService : IPaymentOrderService
  {
    /// <summary>
    /// Inner payment order service, assigned only in the constructor. State such as SessionSaldo
    /// lives there, not in the proxy.
    /// </summary>
    private IPaymentOrderService original;

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="companyService">CompanyService</param>
    /// <param name="userService">User-Service</param>
    public PaymentOrderService(ICompanyService companyService, IUserService userService)
    {
      // The company and user services given to this proxy are handed on to the inner service,
      // which this instance creates and owns alone.
      this.original = new ProfiCash.Services.PaymentOrder.PaymentOrderService(companyService, userService);
    }

    #region IPaymentOrderService Members

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public decimal SessionSaldo
    {
      get
      {
        // Both accessors delegate, so a value set through the proxy is the one the inner service
        // holds and later returns.
        return this.original.SessionSaldo;
      }
      set
      {
        this.original.SessionSaldo = value;
      }
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public int Ident
    {
      get
      {
        return this.original.Ident;
      }
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public bool DoBackendValidation(ref IDbContext dbContext, IPaymentOrder data, int idx = 1)
    {
      // dbContext is passed by ref, so if the inner service assigns a new context, the caller's
      // variable receives it through this proxy too.
      return this.original.DoBackendValidation(ref dbContext, data, idx);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public int DoUpdate(IPaymentOrder data)
    {
      // The prefix ends with a space so it joins the next word. An imputed order gives
      // "Kalkulatorischer Auftrag Nr. ...", a normal one just "Auftrag Nr. ...".
      String type = data.IsImputedOder ? "Kalkulatorischer " : "";

      // The inner update runs here, exactly once, before any logging. The helper below only sees
      // its already computed return code.
      int rc = this.original.DoUpdate(data);

      // The return code is turned into a bool for the helper: rc 0 yields true, rc 5 yields false.
      // The order's values are read after the inner update has returned, so LfdNr 42 gives
      // "Auftrag Nr. '42' gespeichert. ...".
      LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => rc == 0
                                            , string.Format("{0}Auftrag Nr. '{1}' gespeichert. Empfänger-Iban '{2}'. Betrag '{3}'"
                                          , type, data.LfdNr, data.EIBAN, data.Brutto));
      // rc is returned unchanged whatever the helper decides, so callers still see non-zero codes.
      return rc;
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public bool DoWriteChanges(ref IDbContext dbContext, IPaymentOrder data, int idx = 1)
    {
      // Unlike DoUpdate, this checks the bool result itself and calls LogbuchHelper.WriteMessage
      // only when it is true. A false result writes nothing and is returned as is.
      bool rc = this.original.DoWriteChanges(ref dbContext, data, idx);

      if (rc)
      {
        String type = data.IsImputedOder ? "Kalkulatorischer " : "";
        LogbuchHelper.WriteMessage(string.Format("{0}Auftrag Nr. '{1}' gespeichert. Empfänger-Iban '{2}'. Betrag '{3}'"
                                  , type, data.LfdNr, data.EIBAN, data.Brutto));
      }

      return rc;
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public bool DoWriteNew(ref IDbContext dbContext, IPaymentOrder data, int idx = 1)
    {
      // Same flow as DoWriteChanges with identical message text, so new and changed orders read
      // alike in the log.
      bool rc = this.original.DoWriteNew(ref dbContext, data, idx);

      if (rc)
      {
        String type = data.IsImputedOder ? "Kalkulatorischer " : "";
        LogbuchHelper.WriteMessage(string.Format("{0}Auftrag Nr. '{1}' gespeichert. Empfänger-Iban '{2}'. Betrag '{3}'"
                                  , type, data.LfdNr, data.EIBAN, data.Brutto));
      }

      return rc;
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IPaymentOrder> GetByCustomerAccountPosition(string alias, string blz, string konto, string iban, string referenz, string datum)
    {
      return this.original.GetByCustomerAccountPosition(alias, blz, konto, iban, referenz, datum);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public IPaymentOrder GetByPK(long lfdnr)
    {
      return this.original.GetByPK(lfdnr);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public IPaymentOrder GetFromContext(IDbContext ctx)
    {
      return this.original.GetFromContext(ctx);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public IPaymentOrder GetLastPaymentOrder(string eiban, int eblz, long ektonr, string name)
    {
      return this.original.GetLastPaymentOrder(eiban, eblz, ektonr, name);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public int GetLatestDeliveryDate(string txtSchl, bool bank_vw, int? ablz, IApplicantAccount aAccount, DateTime faelligDate
                                   , int? ls_art, out int hh, out int mm, out bool isSpaetesterVersandVisible, char pm = '-')
    {
      // hh, mm and isSpaetesterVersandVisible receive whatever the inner service assigns; pm
      // defaults to '-' and is forwarded as given.
      return this.original.GetLatestDeliveryDate(txtSchl, bank_vw, ablz, aAccount, faelligDate, ls_art, out hh, out mm
                                               , out isSpaetesterVersandVisible, pm);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IPaymentOrder> GetNextByPk(long nr)
    {
      return this.original.GetNextByPk(nr);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public IPaymentOrder GetPaymentOrderByNumber(int number)
    {
      return this.original.GetPaymentOrderByNumber(number);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IPaymentOrder> GetPrevByPk(long nr)
    {
      return this.original.GetPrevByPk(nr);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public string getTag(bool isNew)
    {
      return this.original.getTag(isNew);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public void Init(IPaymentOrder data)
    {
      this.original.Init(data);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public void IzvFaellig(DateTime first, int anzahl, out DateTime next)
    {
      // next is assigned by the inner call; first and anzahl pass through untouched.
      this.original.IzvFaellig(first, anzahl, out next);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public string[] OpenCollectiveInvoice(IPaymentOrder data, IDbContext dbContext, int ident, object hlp, Func<object, string[]> func)
    {
      // ident is forwarded as the caller's argument and is not taken from this proxy's Ident
      // property.
      return this.original.OpenCollectiveInvoice(data, dbContext, ident, hlp, func);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public void PrintPaymentOrder(IPaymentOrder data, IDbContext dbContext, int tableident, long lfdnr, object hlp, Action<object> func)
    {
      this.original.PrintPaymentOrder(data, dbContext, tableident, lfdnr, hlp, func);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public IPaymentOrder WithCursor(IDbContext ctx, Func<ICursor, IPaymentOrder> fnc)
    {
      // The callback fnc is handed on untouched, so cursor handling and the returned order both
      // come from the inner service.
      return this.original.WithCursor(ctx, fnc);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public void WriteToContext(IDbContext ctx, IPaymentOrder order)
    {
      this.original.WriteToContext(ctx, order);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PaymentOrder.PaymentOrderService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IPaymentOrder> GetAllOrdersbyAlias(string alias)
    {
      return this.original.GetAllOrdersbyAlias(alias);
    }

    #endregion

    #region IService<IPaymentOrder> Members

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public event EventHandler ContextChanged
    {
      add
      {
        // Handlers attach to the inner service's event; the proxy holds none of its own.
        this.original.ContextChanged += value;
      }
      remove
      {
        this.original.ContextChanged -= value;
      }
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public void AddNotifyListener(ChangeHandler handler, string identity = "")
    {
      this.original.AddNotifyListener(handler, identity);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IPaymentOrder Create()
    {
      return this.original.Create();
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public bool Delete(IPaymentOrder data)
    {
      // Prefix and message are built before the helper runs the delete, so the logged LfdNr, EIBAN
      // and Brutto are the values the order had beforehand. A null data throws before the inner
      // Delete is reached.
      String type = data.IsImputedOder ? "Kalkulatorischer " : "";

      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Delete(data)
                                                   , string.Format("{0}Auftrag Nr. '{1}' gelöscht. Empfänger-Iban '{2}'. Betrag '{3}'"
                                                                 , type, data.LfdNr, data.EIBAN, data.Brutto));
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IPaymentOrder FromCursor(ICursor cursor)
    {
      return this.original.FromCursor(cursor);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IPaymentOrder> GetAll(CancellationToken cancelToken = default)
    {
      return this.original.GetAll(cancelToken);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public bool Update(IPaymentOrder data)
    {
      // Forwarded without building any message, unlike Delete and the Do write methods.
      return this.original.Update(data);
    }

    #endregion

    #region IService Members

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public void RemoveNotifyListener(ChangeHandler handler, string identity = "")
    {
      this.original.RemoveNotifyListener(handler, identity);
    }

    #endregion
  }
}
