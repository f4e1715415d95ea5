/*
 * Declares company-dependent feature switches. Init receives an ICompany, and each Is...Enabled
 * method returns one yes-or-no answer.
 */
namespace ProfiCash.Interfaces.Models
{
  public interface ISettings
  {
    void Init(ICompany company);

    bool IsCategoriesEnabled();
    
    bool IsCustomerIdEnabled();
    
    bool IsForeignCustomerIdEnabled();
    
    bool IsFibuEnabled();
    
    bool IsSkontoEnabled();
    
    bool IsAlternativeCustomerEnabled();
    
    bool IsOrderGrpEnabled();
    
    bool IsMedaEnabled();
    
    bool IsBelegNrEnabled();
  
    bool IsVopEnabled();
  }
}
