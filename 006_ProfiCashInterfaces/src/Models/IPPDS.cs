/*
 * Groups a named, versioned list of IMobilfunkanbieter entries. The setter lets the whole list be
 * replaced at once.
 */
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Models
{
  public interface IPPDS
  {
    IList<IMobilfunkanbieter> Anbieter { get; set; }

    string Name { get; set; }

    int Version { get; set; }
  }
}
