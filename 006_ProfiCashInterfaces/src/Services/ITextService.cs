/*
 * Text service with lookup by nr and lists by number, either with an offset or from a start
 * position. It builds null-object and new texts. It maps a kontoArt, a txt key or a directive key
 * to a string. DirectiveTextMappings exposes an int-to-string dictionary.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services
{
    public interface ITextService : IService<IText>
    {
        IText GetByPK(int nr);
        IEnumerable<IText> GetByNr(int number, int offset = 0);
        IEnumerable<IText> GetByNrFromPos(int number, int start = 0, int offset = 0);
        IText GetNullObject(string text);
        IText GetNew(string text);
        string GetTextFromKontoArt(string kontoArt);
        string GetOrderTypeByTxtKey(string key);
        string GetDirectiveKeyText(int key);
        Dictionary<int, string> DirectiveTextMappings { get; }
    }
}
