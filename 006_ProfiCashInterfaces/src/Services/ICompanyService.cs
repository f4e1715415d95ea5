/*
 * Declares a company lookup by its int nr key and a getter for the KontrollListSetting.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services.Base;

namespace ProfiCash.Interfaces.Services
{
    public interface ICompanyService : IService<ICompany>
    {
        KontrollListSetting GetKontrollListSetting();
        ICompany GetByPK(int nr);
    }
}
