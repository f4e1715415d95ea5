/*
 * Answers whether a module licence flag is granted by delegating to the access control service.
 */
using Caliburn.Micro;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Helpers
{
    public static class LicenseCheckHelper
    {
        private static IAccessControlService accessControlService;

        /// <summary>
        /// Runs on first use of the class, so the IoC container must already provide
        /// IAccessControlService by then; the instance is kept from then on.
        /// </summary>
        static LicenseCheckHelper()
        {
            accessControlService = IoC.Get<IAccessControlService>();
        }

        public static bool IsLicensed(ILicensedModuleViewModel viewModel)
        {
            return IsLicensed(viewModel.RequiredLicense);
        }

        public static bool IsLicensed(ModuleLicenseFlag requiredLicense)
        {
            return accessControlService.IsLicensed(requiredLicense);
        }
    }
}
