/*
 * Holds three PIN capability flags and the integer limits PINmin and PINmax, and nothing here
 * requires PINmin not to exceed PINmax.
 */
namespace ProfiCash.Interfaces.Models
{
  public interface IPINadmin
  {
    bool HasPINchange { get; set; }

    bool HasPINlock { get; set; }

    bool HasPINunlock { get; set; }

    int PINmin { get; set; }

    int PINmax { get; set; }
  }
}
