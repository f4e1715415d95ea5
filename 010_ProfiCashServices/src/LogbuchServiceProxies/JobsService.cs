using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Services.LogbuchServiceProxies
{
  /// <summary>
  /// Jobs-Service
  /// </summary>
  [IoCRegistration(typeof(IJobsService))]
  public class JobsService : IJobsService
  {
    /// <summary>
    /// Every call is passed on to this wrapped service; only Update and Delete write log entries.
    /// </summary>
    private IJobsService original;

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="userService">User-Service</param>
    /// <param name="configurationService">Konfiguration-Service</param>
    public JobsService(IUserService userService, IConfigurationService configurationService)
    {
      // The dependencies are handed to the wrapped service, which this class builds itself.
      this.original = new ProfiCash.Services.JobsService(userService, configurationService);
    }

    #region IJobsService Members

    /// <summary>
    /// ! <see cref="ProfiCash.Services.JobsService"/> für Dokumentation !
    /// </summary>
    public IJobs Create(int mode, ref string message)
    {
      // Creating a job is not logged; only later saves and deletions are.
      return this.original.Create(mode, ref message);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.JobsService"/> für Dokumentation !
    /// </summary>
    public IJobs GetByPK(int jobnr)
    {
      // Reads only; not logged.
      return this.original.GetByPK(jobnr);
    }

    #endregion

    #region IService<IJobs> Members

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
      // Must detach from the same wrapped instance used when subscribing.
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
    public IJobs Create()
    {
      // Builds a model without saving, so nothing is logged.
      return this.original.Create();
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public bool Delete(IJobs data)
    {
      // Job number, account alias and both sums are read before the delete, so the entry keeps the
      // values the job had. A null data throws before the service is called.
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Delete(data)
                                                   , String.Format("Job '{0}' für Konto '{1}' gelöscht. Summe Überweisungen '{2}'. Summe Lastschriften '{3}'", data.JobNr, data.Alias, data.SumUeb, data.SumLast));
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IJobs FromCursor(ICursor cursor)
    {
      // Reads only; not logged.
      return this.original.FromCursor(cursor);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IJobs> GetAll(CancellationToken cancelToken = default)
    {
      // The token is passed through unchanged.
      return this.original.GetAll(cancelToken);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public bool Update(IJobs data)
    {
      // The sums are read before the save, so the entry shows the values being saved, not any the
      // service computes afterwards.
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Update(data)
                                                   , String.Format("Job '{0}' für Konto '{1}' gespeichert. Summe Überweisungen '{2}'. Summe Lastschriften '{3}'", data.JobNr, data.Alias, data.SumUeb, data.SumLast));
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
