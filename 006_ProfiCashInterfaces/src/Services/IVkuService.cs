/*
 * Adds to the IVku service a lookup by two strings and a listing by user id. ChangeUser moves from
 * one user id to another, and DeleteUser deletes by user id; both return a bool.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services
{
    public interface IVkuService : IService<IVku>
    {
        IVku GetByPK(string a, string b);
        IEnumerable<IVku> GetByUser(string userId);
        bool ChangeUser(string from, string to);
        bool DeleteUser(string userId);
    }
}
