/*
 * Holds a ribbon backstage view and closes its menu on request.
 */
using DevExpress.Xpf.Ribbon;

namespace ProfiCash.Interfaces.Behaviors
{
    public interface IBackstageMenuService
    {
        BackstageViewControl BackstageView { get; set; }
        void CloseBackstageMenu();
    }
}
