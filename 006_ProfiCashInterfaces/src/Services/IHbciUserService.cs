/*
 * Service for IHbciUser records. It looks up a record by user and hbciid or by hbciid alone, and
 * lists all HBCI users or those of one user. Two setters each write one flag for an hbciid and
 * return a bool.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services
{
    public interface IHbciUserService : IService<IHbciUser>
    {
        IHbciUser GetByPK(string user, string hbciid);
        IEnumerable<IHbciUser> GetHbciUsers(string user);
        IEnumerable<IHbciUser> GetHbciUsers();
        IHbciUser GetHbciUser(string hbciid);
        bool SetHbciOhneUpd(string hbciid, bool isOhneUpd);
        bool SetHbciAutoQtg(string hbciid, bool isAutoQtg);
    }
}
