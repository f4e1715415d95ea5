/*
 * Pairs an int BraKz with its string BraBez.
 */
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface IBranche : IModel
    {
        int BraKz { get; set; }
        string BraBez { get; set; }
    }
}
