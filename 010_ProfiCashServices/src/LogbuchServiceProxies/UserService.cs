/*
 * Wraps ProfiCash.Services.UserService behind IUserService and adds Logbuch messages for user and
 * function profile changes. Reads and listener management forward to the inner service unchanged.
 * The Update and Delete overloads build a German message naming a user value and company number.
 * Each passes that message, with a delegate running the inner call, to
 * LogbuchHelper.InvokeFuncAndWriteMsgIfOk and returns its bool. UserKeyDir reads the current user,
 * runs the inner call, and writes a message about the directory change or its failure only when a
 * directory was passed in.
 */
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Services.LogbuchServiceProxies
{
  /// <summary>
  /// User-Service
  /// </summary>
  [IoCRegistration(typeof(IUserService))]
  public class UserService : IUserService
  {
    /// <summary>
    /// Inner user service that does the work, assigned only in the constructor.
    /// </summary>
    private IUserService original;

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="mainWindowViewModel">MainWindow-ViewModel</param>
    public UserService(IMainWindowViewModel mainWindowViewModel)
    {
      // The main window view model given to the proxy is passed on to the inner service created
      // here.
      this.original = new ProfiCash.Services.UserService(mainWindowViewModel);
    }

    #region IUserService Members

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public bool Delete(ProfileType profileType, IUser data)
    {
      // The text says Funktionsprofil rather than Anwender, which separates profile deletes from
      // Delete(IUser). Values come from data, so data must be non-null.
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Delete(profileType, data)
                                                   , string.Format("Funktionsprofil '{0}', Firma '{1}' gelöscht.", data.UserValue, data.FrmNr));
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IUser> GetAll(ProfileType profileType, CancellationToken cancelToken = default)
    {
      return this.original.GetAll(profileType, cancelToken);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public IUser GetByPK(int frmnr, string uservalue)
    {
      return this.original.GetByPK(frmnr, uservalue);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public IUser GetByPK(ProfileType profileType, int frmnr, string uservalue)
    {
      return this.original.GetByPK(profileType, frmnr, uservalue);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public IUser GetCurrentUser()
    {
      return this.original.GetCurrentUser();
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IUser> GetProfiles(ProfileType profileType)
    {
      return this.original.GetProfiles(profileType);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public IUser GetUser(string userName, int companyId)
    {
      return this.original.GetUser(userName, companyId);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public IUser GetUser(string userName)
    {
      return this.original.GetUser(userName);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IUser> GetUsers(int companyId)
    {
      return this.original.GetUsers(companyId);
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public bool Update(IUser data, int frmNr, string userValue)
    {
      // The message takes frmNr and userValue from the parameters, not from data. For example,
      // frmNr 3 and userValue "u1" give "Anwender 'u1', Firma '3' gespeichert.".
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Update(data, frmNr, userValue)
                                                   , string.Format("Anwender '{0}', Firma '{1}' gespeichert.", userValue, frmNr));
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public bool Update(ProfileType profileType, IUser data, int frmNr = 0, string userValue = "")
    {
      // Here the message reads data.UserValue and data.FrmNr instead of the parameters, which
      // default to 0 and "". A call passing only profileType and data still names the profile
      // correctly.
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Update(profileType, data, frmNr, userValue)
                                                   , string.Format("Funktionsprofil '{0}', Firma '{1}' gespeichert.", data.UserValue, data.FrmNr));
    }

    /// <summary>
    /// ! <see cref="ProfiCash.Services.UserService"/> für Dokumentation !
    /// </summary>
    public string UserKeyDir(string keyDir = null)
    {
      // The current user is read before the inner call, so the message names the user as found
      // beforehand. When keyDir is non-null, this user must be non-null, or building the message
      // throws NullReferenceException.
      IUser current = this.original.GetCurrentUser();
      string rc = this.original.UserKeyDir(keyDir);

      // A null keyDir writes no message; only a non-null keyDir produces one.
      if (keyDir != null)
      {
        string msg = string.Format("Anwender '{0}', Firma '{1}' ", current.UserValue, current.FrmNr);

        // A null result counts as failure, and that message quotes the requested keyDir. Otherwise
        // the message quotes the returned rc.
        if (rc == null)
        {
          msg += "konnte das Verzeichnis des Sicherheitsmediums nicht ändern: '" + keyDir + "'";
        }
        else
        {
          msg += "hat das Verzeichnis des Sicherheitsmediums geändert: '" + rc + "'";
        }

        // The delegate always yields true, so the helper's outcome does not depend on rc. Failure
        // shows only in the message text, and the helper's result is discarded.
        LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => true
                                              , msg);
      }

      // rc is returned exactly as the inner service gave it, null included.
      return rc;
    }

    #endregion

    #region IService<IUser> Members

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public event EventHandler ContextChanged
    {
      add
      {
        // Handlers go straight onto the inner service's event.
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
    public IUser Create()
    {
      return this.original.Create();
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public bool Delete(IUser data)
    {
      // Logged as Anwender with data's UserValue and FrmNr, read before the delete runs.
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Delete(data)
                                                   , string.Format("Anwender '{0}', Firma '{1}' gelöscht.", data.UserValue, data.FrmNr));
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IUser FromCursor(ICursor cursor)
    {
      return this.original.FromCursor(cursor);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public IEnumerable<IUser> GetAll(CancellationToken cancelToken = default)
    {
      return this.original.GetAll(cancelToken);
    }

    /// <summary>
    /// ! <see cref="AbstractService{TModel}"/> für Dokumentation !
    /// </summary>
    public bool Update(IUser data)
    {
      // Same Anwender text as Update(IUser, int, string), but with the values taken from data.
      return LogbuchHelper.InvokeFuncAndWriteMsgIfOk(() => this.original.Update(data)
                                                   , string.Format("Anwender '{0}', Firma '{1}' gespeichert.", data.UserValue, data.FrmNr));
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
