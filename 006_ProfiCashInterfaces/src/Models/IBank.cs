/*
 * Bank IModel with an int BLZ and Name, Ort, PZV and BIC strings.
 */
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface IBank : IModel
    {
        int BLZ { get; set; }
        string Name { get; set; }
        string Ort { get; set; }
        string PZV { get; set; }
        string BIC { get; set; }
    }
}
