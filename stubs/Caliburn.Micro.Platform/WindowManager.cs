// Stand-in for IWindowManager and WindowManager of Caliburn.Micro's WPF part (package
// Caliburn.Micro, not served). 004's Bootstrapper registers WindowManager as the IWindowManager
// singleton; nothing in the code calls a member of either, so they hold none.
namespace Caliburn.Micro
{
    public interface IWindowManager
    {
    }

    public class WindowManager : IWindowManager
    {
    }
}
