/*
 * Declares a cloneable model with three single-letter string members A, B and C and a Vorbeleg
 * string.
 */
using ProfiCash.Interfaces.Models.Base;
using ProfiCash.Interfaces.Models.PaymentOrder;

namespace ProfiCash.Interfaces.Models
{
    public interface IVku : IModel, System.ICloneable
    {
        string A { get; set; }
        string C { get; set; }
        string B { get; set; }
        string Vorbeleg { get; set; }
    }
}
