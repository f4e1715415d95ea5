namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the BaseRequestToPayOrderManagementViewModel, the base of the request-to-pay
    /// editors.
    /// </summary>
    public interface IBaseRequestToPayOrderManagementViewModel
    {
    }
}
