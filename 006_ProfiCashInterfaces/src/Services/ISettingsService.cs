/*
 * Non-generic settings service that creates a settings object or returns the settings of a given
 * user or of the current user.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface ISettingsService : IService
    {
        ISettings Create();
        ISettings GetSettings(IUser currentUser);
        ISettings GetSettingsCurrentUser();
    }
}
