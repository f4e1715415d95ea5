/*
 * Builds settings for a user from the company record found by the user's FrmNr;
 * GetSettingsCurrentUser does the same for the current user.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Models;

namespace ProfiCash.Services
{
	[IoCRegistration(typeof(ISettingsService), IoCInstantiationType.Transient)]
	public class SettingsService : Service, ISettingsService
	{
		ICompanyService companyService;
		IUserService userService;
		public SettingsService(ICompanyService companyService, IUserService userService)
		{
			this.companyService = companyService;
			this.userService = userService;
		}

		public ISettings Create()
		{
			return new Settings();
		}

		/// <summary>
		/// The company lookup result is passed unchanged to Init on a new Settings object.
		/// </summary>
		public ISettings GetSettings(IUser currentUser)
		{
			var company = companyService.GetByPK(currentUser.FrmNr);
			var setting = Create();
			setting.Init(company);

			return setting;
		}

		public ISettings GetSettingsCurrentUser()
		{
			var user = userService.GetCurrentUser();
			return GetSettings(user);
		}
	}
}
