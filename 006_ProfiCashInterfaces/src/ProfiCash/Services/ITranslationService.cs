/*
 * Contract for looking up a display caption from a table name and a property name.
 */
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Services
{
    public interface ITranslationService : IService
    {
        string GetCaption(string table, string property);
    }
}
