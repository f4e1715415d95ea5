/*
 * Identifies a database index by number; the cursor's index seek methods take it.
 */
namespace ProfiCash.Interfaces.Services.Database
{
    public interface IIndex
    {
        int IdxId { get; }
    }
}
