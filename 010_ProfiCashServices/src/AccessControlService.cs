/*
 * Turns stored menu-right records (owner name, numeric type, control key) into access-control
 * objects and answers permission questions from them. Master users get every function ID. Other
 * users get rights either directly under their own name (UserDefinition) or through the profile
 * named in Profil_M (Profile), and a fixed set of master-only controls is always withheld from
 * them. Legacy menu tags are resolved to function GUIDs and allowed if any one of them is
 * permitted. It also reads module licenses through a native database call and holds a function
 * tree, which stays null until SetFunctionTree has been called.
 */
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProfiCash.Services
{
    /// <summary>
    /// The class for managing infos about user/system control access (Menurights)
    /// </summary>
    [IoCRegistration(typeof(IAccessControlService), IoCInstantiationType.SingleInstance)]
    public class AccessControlService : Service, IAccessControlService
    {
        /// <summary>
        /// Controls reserved for master users; GetPermittedControls and HasPermission withhold
        /// these from every non-master user. GetMasterOnlyControls parses each entry with new Guid,
        /// which throws unless the string has a GUID format.
        /// </summary>
        private static readonly IEnumerable<string> masterOnlyPermissions = new string[]
            {
                FunctionIDs.ManageUsersButton.ToString(),
                FunctionIDs.ManageFunctionProfilesButton.ToString(),
                FunctionIDs.ManageAccountProfilesButton.ToString(),
                FunctionIDs.ShowCompanyManagementButton.ToString(),
                FunctionIDs.EbicsBpdManagementButton.ToString(),
            };

        private readonly IUserService userService;
        private readonly IMenurightsService menuRightsService;

        public AccessControlService(IUserService userService, IMenurightsService menuRightsService)
        {
            this.userService = userService;
            this.menuRightsService = menuRightsService;
        }

        /// <summary>
        /// User becomes User_Id, the numeric Art is cast to AccessType, and Menue becomes
        /// Control_Id; add and delete apply the same mapping in reverse.
        /// </summary>
        private IAccessControl FromMenuRights(IMenurights m)
        {
            return new AccessControl
            {
                User_Id = m.User,
                Type = (AccessType)m.Art,
                Control_Id = m.Menue
            };
        }

        /// <summary>
        /// Only builds the object in memory; nothing is stored until it is passed to add.
        /// </summary>
        public IAccessControl create(AccessType type, string userId, string key)
        {
            return new AccessControl
            {
                Type = type,
                User_Id = userId,
                Control_Id = key
            };
        }

        public void add(IAccessControl ctrl)
        {
            IMenurights m = new Menurights
            {
                User = ctrl.User_Id,
                Art = (int)ctrl.Type,
                Menue = ctrl.Control_Id,
            };

            // The record is identified by user, type and control key, the same three values delete
            // uses to find it again.
            this.menuRightsService.Update(m);
        }

        public void delete(IAccessControl ctrl)
        {
            IMenurights m = new Menurights
            {
                User = ctrl.User_Id,
                Art = (int)ctrl.Type,
                Menue = ctrl.Control_Id,
            };

            // Builds a record from the same fields as add so the service can match and remove the
            // stored entry.
            this.menuRightsService.Delete(m);
        }

        /// <summary>
        /// Gets all access controls for the user and the access type
        /// </summary>
        /// <param name="userId">user id (if empty: current user)</param>
        /// <param name="type">permission type</param>
        /// <returns></returns>
        public IEnumerable<IAccessControl> GetPermissions(string userId, AccessType type)
        {
            // An empty id falls back to the current user's UserValue; if that is also empty, an
            // empty list is returned without querying.
            if (string.IsNullOrEmpty(userId))
            {
                userId = this.userService.GetCurrentUser().UserValue;
            }

            if (string.IsNullOrEmpty(userId))
            {
                return new List<IAccessControl>();
            }

            // Select is lazy, so records are converted only when the caller enumerates the result.
            return this.menuRightsService.GetByUserAndType(userId, (int)type).Select(this.FromMenuRights);
        }

        public IEnumerable<Guid> GetMasterOnlyControls()
        { 
            // Each master-only entry is parsed into a Guid on every enumeration.
            return masterOnlyPermissions.Select(x => new Guid(x));
        }

        /// <summary>
        /// Gets a list of all permitted controls
        /// </summary>
        /// <param name="user">(optional) The user which is used for the control check. If empty, the current user is used</param>
        /// <returns></returns>
        public IEnumerable<string> GetPermittedControls(IUser user = null)
        {
            if (user == null)
                user = this.userService.GetCurrentUser();

            if (user == null)
                return Enumerable.Empty<string>();

            // Masters receive every FunctionIDs value, including the master-only ones.
            if (user.IsMaster)
            {
                return FunctionIDs.All.Select(x => x.ToString());
            }

            // Without a profile, the user's own UserDefinition rights are read by UserValue;
            // otherwise the profile's Profile rights are read by the profile name. Except removes
            // master-only keys and also drops duplicates.
            if (string.IsNullOrEmpty(user.Profil_M))
            {
                return this.menuRightsService.GetByUserAndType(user.UserValue, (int)AccessType.UserDefinition)
                                             .Select(x => x.Menue)
                                             .Except(masterOnlyPermissions);
            }

            return this.menuRightsService.GetByUserAndType(user.Profil_M, (int)AccessType.Profile)
                                         .Select(x => x.Menue)
                                         .Except(masterOnlyPermissions);
        }

        /// <summary>
        /// checks if the user got the permission for the item.
        /// </summary>
        /// <param name="controlID"></param>
        /// <param name="user">(optional) The user which is used for the control check. If empty, the current user is used</param>
        /// <returns></returns>
        public bool HasPermission(string controlID, IUser user = null)
        {
            if (user == null)
                user = this.userService.GetCurrentUser();

            if (user == null)
                return false;

            // master has all permissions
            if (user.IsMaster)
            {
                return true;
            }

            // verify if the permission is master only
            if (masterOnlyPermissions.Contains(controlID))
            {
                return false;
            }

            // verify if a profile is used
            if (string.IsNullOrEmpty(user.Profil_M))
            {
                // verify if the user got the permission
                return this.menuRightsService.GetByPK(user.UserValue, (int)AccessType.UserDefinition, controlID) != null;
            }

            // verify if the profile got the permission
            return this.menuRightsService.GetByPK(user.Profil_M, (int)AccessType.Profile, controlID) != null;
        }

        /// <summary>
        /// Example: a tag that maps to two GUIDs, where the user holds only the second, yields true
        /// on the second iteration.
        /// </summary>
        public bool HasPermission(int menuTag, string user)
        {
            IEnumerable<Guid> functionGuid = this.menuRightsService.GetFunctionIdByLegacyMenuTag(menuTag);

            // no GUID was found for this page. Then allow all users to use this page
            if (!functionGuid.Any())
                return true;

            IUser currentUser = null;
            // An empty name leaves currentUser null, so each inner HasPermission call falls back
            // to the current user; a given name that matches no user is denied outright.
            if (!string.IsNullOrEmpty(user))
            {
                currentUser = this.userService.GetUser(user);
                if (currentUser == null)
                {
                    return false;
                }
            }

            // At least one of the GUIDS must be permitted for this page to use it
            foreach (Guid id in functionGuid)
            {
                if (this.HasPermission(id.ToString(), currentUser))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Permission is the inverse of the Split_erl flag.
        /// </summary>
        public bool HasSplitEntryPermission(IUser user)
        {
            if (user == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(user.Profil_M))
            {
                return !user.Split_erl;
            }

            // With a profile, the flag comes from the account profile record found by company
            // number and profile name, not from the user's own record.
            IUser profile = this.userService.GetByPK(ProfileType.Account, user.FrmNr, user.Profil_M);

            return !profile.Split_erl;
        }

        public ILicense GetLicense()
        {
            var nativeDb = new DatabaseNative.CDatabaseNative();
            // Each module is queried separately; only a return value of 1 counts as licensed.
            return new License
            {
                // HBCI and FinTS
                HasHBCI = nativeDb.gad_version_check((uint)ModuleLicenseFlag.HBCI) == 1,

                // EBICS
                HasEBICS = nativeDb.gad_version_check((uint)ModuleLicenseFlag.EBICS) == 1,

                // AZV
                HasAZV = nativeDb.gad_version_check((uint)ModuleLicenseFlag.AZV) == 1,

                // CashManager
                HasCMM = nativeDb.gad_version_check((uint)ModuleLicenseFlag.CMM) == 1,

                // Wertpapiere
                HasWP = nativeDb.gad_version_check((uint)ModuleLicenseFlag.WP) == 1,
            };
        }

        public bool IsLicensed(ModuleLicenseFlag requiredLicenseFlags)
        {
            ModuleLicenseFlag licenseFlags = this.GetLicense().LicenseFlags;
            // None means nothing is required and always passes. Otherwise any single overlapping
            // bit is enough: requiring HBCI|EBICS with only EBICS licensed gives a nonzero AND, so
            // the result is true.
            return (requiredLicenseFlags == ModuleLicenseFlag.None || (requiredLicenseFlags & licenseFlags) != 0);
        }

        public IEnumerable<string> GetProfileNames(AccessType type)
        {
            // For Profile this yields the distinct profile names stored in the User column;
            // ToArray runs the query once, at the time of the call.
            return this.menuRightsService.GetAll().Where(x => x.Art == (int)type)
                                                  .Select(x => x.User)
                                                  .Distinct()
                                                  .ToArray();
        }

        /// <summary>
        /// Null until SetFunctionTree runs; each call replaces the whole dictionary.
        /// </summary>
        private Dictionary<string, List<Tuple<Guid, string, string>>> functionDict;

        /// <summary>
        /// Groups entries by Item1 and stores (Item2, Item3, Item4) under that key, skipping any
        /// entry whose Guid is in ignoreList. A group whose entries are all ignored gets no key,
        /// and entries keep their input order within each group.
        /// </summary>
        public void SetFunctionTree(List<Tuple<string, Guid, string, string>> functionList, List<Guid> ignoreList)
        {
            functionDict = new Dictionary<string, List<Tuple<Guid, string, string>>>();
            foreach (var item in functionList)
            {
                if (!ignoreList.Contains(item.Item2))
                {
                    if (!functionDict.ContainsKey(item.Item1))
                    {
                        functionDict[item.Item1] = new List<Tuple<Guid, string, string>>();
                    }
                    functionDict[item.Item1].Add(new Tuple<Guid, string, string>(item.Item2, item.Item3, item.Item4));
                }
            }
        }

        public Dictionary<string, List<Tuple<Guid, string, string>>> GetFunctionTree()
        {
            // Returns the stored instance itself, so changes made by the caller affect later
            // calls.
            return functionDict;
        }
    }
}
