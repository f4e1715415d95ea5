using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Services;
using System.Resources;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(ITranslationService))]
    public class TranslationService : Service, ITranslationService
    {
        private readonly ResourceManager rm;

        public TranslationService()
        {
            this.rm = Captions.ResourceManager;            
        }

        /// <summary>
        /// Gibt übersetzten Text zum angegebenen Schlüssel zurück.
        /// Die Table wird wirkt, wie ein Förmlichkeitsprefix bei den Schlüssel.
        /// Also Table + "_" + property == key.
        /// </summary>
        public string GetCaption(string table, string property)
        {
            string key;
            // An empty table uses the property alone as the key. For example, table
            // "ProgramUpdate" with property "ErrorExecutingUpdater" gives
            // "ProgramUpdate_ErrorExecutingUpdater".
            if (string.IsNullOrEmpty(table))
            {
                key = property;
            }
            else
            {
                key = table + "_" + property;
            }
            // Looks the key up for the current UI culture; the result is null when the key is
            // missing.
            string str = this.rm.GetString(key);
            if (str != null)
            {
                return str;
            }
            Log.Warn($"TranslationService: Caption for key {key} not found.", key);
            // A missing caption returns the key itself, so the text is never empty.
            return key;
        }
    }
}
