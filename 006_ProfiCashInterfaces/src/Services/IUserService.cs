/*
 * User service with two families of calls. Plain calls are keyed by frmnr and uservalue.
 * ProfileType overloads of GetAll, GetByPK, Delete and Update take the kind of profile to work on.
 * The service also returns the current user, the users of a company, a user by name, and the
 * profiles of a type. UserKeyDir returns a key directory string and takes an optional keyDir.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;
using System.Threading;

namespace ProfiCash.Interfaces.Services
{
    public interface IUserService : IService<IUser>
    {
        IUser GetByPK(int frmnr, string uservalue);
        IEnumerable<IUser> GetUsers(int companyId);
        IUser GetCurrentUser();
		IUser GetUser(string userName, int companyId);
		bool Update(IUser data, int frmNr, string userValue);
        IEnumerable<IUser> GetProfiles(ProfileType profileType);
        IUser GetUser(string userName);
        IEnumerable<IUser> GetAll(ProfileType profileType, CancellationToken cancelToken = default);
        IUser GetByPK(ProfileType profileType, int frmnr, string uservalue);
        bool Delete(ProfileType profileType, IUser data);
        /// <summary>
        /// frmNr and userValue default to 0 and empty here. The plain Update requires both.
        /// </summary>
        bool Update(ProfileType profileType, IUser data, int frmNr = 0, string userValue = "");
        string UserKeyDir(string keyDir = null);
    }
}
