/*
 * Saves the ribbon layout and restores it, or restores the default when asked.
 */
namespace ProfiCash.Interfaces.Behaviors
{
    public interface IRibbonControlService
    {
        void SaveLayout();
        void RestoreLayout(bool @default = false);
    }
}
