using System;
using System.Collections.Generic;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    /// <summary>
    /// Permissions, licence checks and the function tree for menus.
    /// </summary>
    public interface IAccessControlService : IService
    {
        IEnumerable<IAccessControl> GetPermissions(string userId, AccessType type);
        IEnumerable<Guid> GetMasterOnlyControls();
        /// <summary>
        /// A null user means the implementation picks the user.
        /// </summary>
        IEnumerable<string> GetPermittedControls(IUser user = null);
        bool HasPermission(string controlID, IUser user = null);
        /// <summary>
        /// This overload takes a numeric menu tag and a user string, not a control ID and an IUser.
        /// </summary>
        bool HasPermission(int menuTag, string user);
        bool HasSplitEntryPermission(IUser user);

        ILicense GetLicense();

        /// <summary>
        /// Takes a flag set, which may combine several modules.
        /// </summary>
        bool IsLicensed(ModuleLicenseFlag requiredLicenseFlags);

        /// <summary>
        /// Damit der dll MenuTree Zugriff auf die Funktionsbaum-Daten hat. Verwendung: Wpc.vb buildToolsMenues
        /// </summary>
        void SetFunctionTree(List<Tuple<string, Guid, string, string>> functionList, List<Guid> ignoreList);

        /// <summary>
        /// Damit der dll MenuTree Zugriff auf die Funktionsbaum-Daten hat. Verwendung: Wpc.vb buildToolsMenues
        /// </summary>
        Dictionary<string, List<Tuple<Guid, string, string>>> GetFunctionTree();


        /// <summary>
        /// Lowercase members create, add and delete sit beside PascalCase ones, so their case must
        /// be kept.
        /// </summary>
        IAccessControl create(AccessType type, string userId, string key);
        void add(IAccessControl ctrl);
        void delete(IAccessControl ctrl);

        IEnumerable<string> GetProfileNames(AccessType type);
    }
}
