using System;
using System.Collections.Generic;
using System.Threading;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.PaymentOrder;

namespace ProfiCash.Services.LogbuchServiceProxies
{
  /// <summary>
  /// Positions-Service
  /// </summary>
  [IoCRegistration(typeof(IPositionService))]
  public class PositionService : IPositionService
  {
    /// <summary>
    /// Every call is passed on to this wrapped service; positions are logged as mandates
    /// ("Mandat").
    /// </summary>
    private IPositionService original;

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="paymentOrderService">Payment-Order-Service</param>
    /// <param name="imputedOrderService">Imputed-Order-Service</param>
    public PositionService(IPaymentOrderService paymentOrderService, IImputedOrderService imputedOrderService)
    {
      // The payment order and imputed order services are handed on; this class builds the wrapped
      // service itself.
      this.original = new ProfiCash.Services.PositionService(paymentOrderService, imputedOrderService);
    }

    #region IPositionService Members

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PositionService"/> für Dokumentation !
    /// </summary>
    public bool CanDelete(IPosition p)
    {
      // Checking only, nothing is changed or logged.
      return this.original.CanDelete(p);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PositionService"/> für Dokumentation !
    /// </summary>
    public bool CanDelete(string alias, int blz, long ktoNr, string iban, string referenz, DateTime date)
    {
      // Same check by key fields instead of a model.
      return this.original.CanDelete(alias, blz, ktoNr, iban, referenz, date);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PositionService"/> für Dokumentation !
    /// </summary>
    public void ClearCurrent(IDbContext ctx)
    {
      // Clears the context only; not logged.
      this.original.ClearCurrent(ctx);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PositionService"/> für Dokumentation !
    /// </summary>
    public void DeletePosition(IPosition p)
    {
      // Returns nothing, so there is no result to test: the entry below is written whenever the
      // call does not throw.
      this.original.DeletePosition(p);

      // Written after the delete, so an exception from the delete writes no entry.
      LogbuchHelper.WriteMessage("Mandat '" + p.Referenz + "' zu '" + p.Alias + "' gelöscht");
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PositionService"/> für Dokumentation !
    /// </summary>
    public IPosition GetByPK(string alias, int blz, long ktonr, string iban, string referenz, DateTime datum)
    {
      // The key has six parts: alias, bank code, account number, IBAN, reference and date.
      return this.original.GetByPK(alias, blz, ktonr, iban, referenz, datum);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PositionService"/> für Dokumentation !
    /// </summary>
    public IPosition GetCurrent(IDbContext ctx)
    {
      // Reads only; not logged.
      return this.original.GetCurrent(ctx);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.PositionService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IPosition> GetPositionsByAliasAndAccount(string alias, int blz, long ktoNr, string iban
                                                              , CancellationToken cancelToken = default)
    {
      // The token is passed through, so cancelling stops the wrapped query.
      return this.original.GetPositionsByAliasAndAccount(alias, blz, ktoNr, iban, cancelToken);
    }

    #endregion

    #region IService<IPosition> Members

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public event EventHandler ContextChanged
    {
      // Subscribers are attached to the wrapped service's event.
      add
      {
        this.original.ContextChanged += value;
      }
      // Must detach from the same wrapped instance.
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
    public IPosition Create()
    {
      // Builds a model without saving; not logged.
      return this.original.Create();
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public bool Delete(IPosition data)
    {
      // Reference and alias are read before the delete runs; nothing is logged when Delete returns
      // false.
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Delete(data)
                                                   , "Mandat '" + data.Referenz + "' zu '" + data.Alias + "' gelöscht");
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IPosition FromCursor(ICursor cursor)
    {
      // Reads only; not logged.
      return this.original.FromCursor(cursor);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IPosition> GetAll(CancellationToken cancelToken = default)
    {
      // The token is passed through unchanged.
      return this.original.GetAll(cancelToken);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public bool Update(IPosition data)
    {
      // The entry is written only when Update returns true.
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Update(data)
                                                   , "Mandat '" + data.Referenz + "' zu '" + data.Alias + "' gespeichert.");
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
