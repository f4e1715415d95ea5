/*
 * Chooses whether ICustomerService's starts-with and contains searches match on Alias or on Name.
 */
namespace ProfiCash.Interfaces.Services
{
    public enum CustomerSearchType
    {
        Alias,
        Name
    }
}
