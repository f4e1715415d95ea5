/*
 * Three KontrollListSetting values: direct print is 0, on-screen display is 1, and no display is
 * 2.
 */
namespace ProfiCash.Interfaces.Services
{
    public enum KontrollListSetting
    {
        DirectPrint = 0,
        ShowOnScreen = 1,
        NoShow = 2
    }
}
