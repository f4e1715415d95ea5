namespace ProfiCash.Interfaces.Models.Base
{
    /// <summary>
    /// Common base of the model interfaces; models implement it through ProfiCash.Models.Model.
    /// </summary>
    public interface IModel
    {
    }
}
