/*
 * Declares generic get and set of settings, defaulting to section "INI" in ConfigFile.Wpc. It also
 * offers int read and write of Einstell entries, where reads take a caller-given default.
 */
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IConfigurationService : IService
    {
        T GetValue<T>(string setting, string section = "INI", ConfigFile file = ConfigFile.Wpc);
        void SetValue<T>(string setting, T value, string section = "INI", ConfigFile file = ConfigFile.Wpc);
        int GetIntFromEinstellIni(string section, string entry, int defaultValue);
        void PutIntToEinstellIni(string section, string entry, int value);
    }
}
