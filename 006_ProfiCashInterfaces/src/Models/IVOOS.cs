namespace ProfiCash.Interfaces.Models
{
    /// <summary>
    /// Bank parameter segment HIVOOS, as read by IBankParameterService.ReadHIVOOS.
    /// </summary>
    public interface IVOOS
    {
    }
}
