/*
 * Adds to the IJobs service a lookup by jobnr. It also adds a Create overload taking a mode and a
 * ref message string that the call may change.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface IJobsService : IService<IJobs>
    {
        IJobs Create(int mode, ref string message);
        IJobs GetByPK(int jobnr);
    }
}
