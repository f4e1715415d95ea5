/*
 * Asks a view to set focus, given only a property name string.
 */
namespace ProfiCash.Interfaces.Behaviors
{
    public interface ISetFocusByBindingService
    {
        void SetFocus(string propertyName);
    }
}
