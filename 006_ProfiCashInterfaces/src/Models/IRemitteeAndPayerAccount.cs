/*
 * Extends ICustomerAccount with a List of IPosition and a settable HasPositions flag, and nothing
 * here keeps that flag in step with the list.
 */
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Models
{
  public interface IRemitteeAndPayerAccount : ICustomerAccount
  {
    List<IPosition> Positions { get; set; }

    bool HasPositions { get; set; }
  }
}
