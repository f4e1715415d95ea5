/*
 * Reads and writes settings in configuration INI files through the native database library,
 * converting section, entry and value names to byte strings with AsCString. GetValue and SetValue
 * handle a named entry of any type as text, while the two Einstell methods pass integers straight
 * to dedicated native calls.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Extensions;
using ProfiCash.Interfaces.Services;
using System;
using System.Reflection;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IConfigurationService), IoCInstantiationType.NewInstance)]
    public class ConfigurationService : Service, IConfigurationService
    {
        public T GetValue<T>(string setting, string section = "INI", ConfigFile file = ConfigFile.Einstell)
        {
            // The same size, 512, is passed to the native read as the buffer limit.
            byte[] result = new byte[512];
            byte[] sec = section.AsCString();
            byte[] val = setting.AsCString();

            new DatabaseNative.CDatabaseNative().ReadStringFromINI((int)file, sec, val, result, 512);

            string resultString = result.AsString();
            string typeName = typeof(T).Name;

            // Numeric and DateTime types are parsed by calling their static TryParse(string, out
            // T) through reflection, and the out value comes back in args[1]. A failed parse
            // yields default(T); for example, "abc" read as Int32 gives 0.
            switch(typeName)
            {
                case "Int16":
                case "Int32":
                case "Int64":
                case "UInt16":
                case "UInt32":
                case "UInt64":
                case "Single":
                case "Double":
                case "Decimal":
                case "DateTime":
                {
                    var method = typeof(T).GetMethod("TryParse", new Type[] { typeof(string), typeof(T).MakeByRefType() });
        
                    var args = new object[] { resultString, null};
                    var result1 = method.Invoke(null, args);

                    if ((bool)result1)
                        return (T)args[1];

                    return default(T);
                }
                // Other types go through Convert.ChangeType, so a string comes back unchanged,
                // while text that cannot be converted throws instead of falling back to default.
                default:
                {
                   return (T)Convert.ChangeType(resultString, typeof(T));
                }
            }
        }

        public void SetValue<T>(string setting, T value, string section = "INI", ConfigFile file = ConfigFile.Einstell)
        {
            byte[] sec = section.AsCString();
            byte[] val = setting.AsCString();
            // A null value is written as an empty string; any other value is written as its
            // ToString text.
            byte[] output = (value != null ? value.ToString() : string.Empty).AsCString();

            new DatabaseNative.CDatabaseNative().WriteStringToINI((int)file, sec, val, output);
        }

        public int GetIntFromEinstellIni(string section, string entry, int defaultValue)
        {
            byte[] secc = section.AsCString();
            byte[] entryy = entry.AsCString();
            DatabaseNative.CDatabaseNative dbn = new DatabaseNative.CDatabaseNative();

            return dbn.get_int_from_einstell_ini(secc, entryy, defaultValue);
        }

        public void PutIntToEinstellIni(string section, string entry, int value)
        {
            var secc = section.AsCString();
            var entryy = entry.AsCString();
            DatabaseNative.CDatabaseNative dbn = new DatabaseNative.CDatabaseNative();

            dbn.put_int_to_einstell_ini(secc, entryy, value);
        }
    }
}
