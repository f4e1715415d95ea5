/*
 * One grid row pairing an IRequestToPay order with its assigned alias, which the dispatcher
 * replaces with an asterisk marker to leave the row out.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
  public class OrderAuswahlOrder : PropertyChangedBase
  {
    private string assignedAlias;
    private IRequestToPay order;

    public string AssignedAlias
    {
      get => this.assignedAlias;
      set => this.Set(ref this.assignedAlias, value);
    }

    public IRequestToPay Order
    {
      get => this.order;
      set => this.Set(ref this.order, value);
    }
  }
}
