/*
 * Wraps a ProfiCash.Services.ImportExportDescriptionService behind IImportExportDescriptionService
 * and adds Logbuch messages to the calls that change stored descriptions. Reads, lookups, printing
 * and listener management pass to the inner service unchanged and return its results as they are.
 * Both Update overloads and Delete build a German message naming the description's db_alias. Each
 * passes that message, together with a delegate that runs the inner call, to
 * LogbuchHelper.InvokeFuncAndWriteMsgIfOk and returns the helper's bool. The only state is the
 * inner service, created once in the constructor.
 */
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
  /// Import-/Exportbeschreibungs-Service
  /// </summary>
  [IoCRegistration(typeof(IImportExportDescriptionService))]
  public class ImportExportDescriptionService : IImportExportDescriptionService
  {
    /// <summary>
    /// Inner service that does the actual work. Only the constructor assigns it, so every
    /// forwarding member sees the same instance for the object's lifetime.
    /// </summary>
    private IImportExportDescriptionService original;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public ImportExportDescriptionService()
    {
      // Created here rather than injected, so each proxy owns its own inner service and never
      // shares it.
      this.original = new ProfiCash.Services.ImportExportDescriptionService();
    }

    #region IImportExportDescriptionService Members

    /// <summary>
    /// ! <see cref="ProfiCash.Services.ImportExportDescriptionService"/> für Dokumentation !
    /// </summary>
    public void PrintList(IImportExportDescription data, IDbContext ctx)
    {
      // Printing writes no Logbuch message, and the inner call's outcome passes straight through.
      this.original.PrintList(data, ctx);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.ImportExportDescriptionService"/> für Dokumentation !
    /// </summary>
    public bool Update(IImportExportDescription data, IDbContext ctx)
    {
      // The message is built before the helper runs the delegate. A null data therefore throws
      // NullReferenceException on data.db_alias, and the inner Update is never reached. The alias
      // is read before the update, so alias IMP1 gives "Import/Exportbeschreibung 'IMP1'
      // gespeichert.".
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Update(data, ctx)
                                                   , "Import/Exportbeschreibung '" + data.db_alias + "' gespeichert.");
    }

    #endregion

    #region IService<IImportExportDescription> Members

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public event EventHandler ContextChanged
    {
      add
      {
        // Subscriptions go straight onto the inner service's event, and the proxy keeps no handler
        // list of its own. Removing a handler therefore needs the same delegate that was added.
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
    public IImportExportDescription Create()
    {
      return this.original.Create();
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public bool Delete(IImportExportDescription data)
    {
      // Same pattern as Update: the delete message is built from data.db_alias first, and the
      // helper's bool is returned as the delete outcome.
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Delete(data)
                                                    , "Import/Exportbeschreibung '" + data.db_alias + "' gelöscht.");
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IImportExportDescription FromCursor(ICursor cursor)
    {
      return this.original.FromCursor(cursor);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IImportExportDescription> GetAll(CancellationToken cancelToken = default)
    {
      return this.original.GetAll(cancelToken);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public bool Update(IImportExportDescription data)
    {
      // Overload without a database context. It logs the same text as the context-taking Update,
      // so the log does not tell the two apart.
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Update(data)
                                                   , "Import/Exportbeschreibung '" + data.db_alias + "' gespeichert.");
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

    #region IImportExportDescriptionService Members

    /// <summary>
    /// ! <see cref="ProfiCash.Services.ImportExportDescriptionService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IImportExportDescription> GetAllByType(ImportExportDescriptionType descriptionType, IDbContext ctx)
    {
      return this.original.GetAllByType(descriptionType, ctx);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.ImportExportDescriptionService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IImportExportDescription> GetAllByType(ImportExportDescriptionType descriptionType)
    {
      return this.original.GetAllByType(descriptionType);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.ImportExportDescriptionService"/> für Dokumentation !
    /// </summary>
    public IImportExportDescription GetByPK(string db_typ, string db_alias)
    {
      return this.original.GetByPK(db_typ, db_alias);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.ImportExportDescriptionService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IImportExportDbFieldDefinition> GetDatabaseFieldList(ImportExportDescriptionType descriptionType)
    {
      return this.original.GetDatabaseFieldList(descriptionType);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.ImportExportDescriptionService"/> für Dokumentation !
    /// </summary>
    public IImportExportDescription GetDefaultDescription(ImportExportDescriptionType descriptionType, string name = null)
    {
      // name defaults to null and is forwarded as is; any handling of null is left to the inner
      // service.
      return this.original.GetDefaultDescription(descriptionType, name);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.ImportExportDescriptionService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IImportExportDescriptionTypeDefinition> GetDescriptionTypes()
    {
      return this.original.GetDescriptionTypes();
    }
    #endregion
  }
}
