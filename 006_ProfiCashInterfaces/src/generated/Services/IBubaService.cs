/*
 * Service over IBubaData that adds a single lookup by a long frmnr.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.generated.Services
{
    public interface IBubaService : IService<IBubaData>
	{
	    IBubaData GetByPK(long frmnr);  
	}
}
