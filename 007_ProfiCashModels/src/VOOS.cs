/*
 * Declares an empty class that implements IVOOS and adds no members.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class VOOS : IVOOS
    {
    }
}
