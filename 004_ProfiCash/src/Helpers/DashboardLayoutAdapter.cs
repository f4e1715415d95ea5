/*
 * Picks the docking group that a new dashboard item is placed in. Until the dashboard view model
 * reports itself initialized, items go to one of four fixed groups chosen by their Position. After
 * that, each item gets a newly created group that is spliced into the layout root, sometimes by
 * wrapping the old root in a new one. Items that are not dashboard items, or a manager whose
 * DataContext is not a dashboard view model, fall back to the root group's name.
 */
using DevExpress.Xpf.Docking;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using System.Linq;
using DevExpress.Xpf.LayoutControl;
using Dock = DevExpress.Xpf.LayoutControl.Dock;
using LayoutGroup = DevExpress.Xpf.Docking.LayoutGroup;

namespace ProfiCash.Helpers
{
    public class DashboardLayoutAdapter : ILayoutAdapter
    {
        public string Resolve(DockLayoutManager owner, object item)
        {
            var dashboardItem = item as IDashboardItemViewModel;
            var dashboardViewModel = owner.DataContext as IDashboardViewModel;
            // Captured before any root replacement, so the fallback names the root as it was on
            // entry.
            var result = owner.LayoutRoot.Name;
            if (dashboardItem != null && dashboardViewModel != null)
            {
                if (!dashboardViewModel.IsInitialized)
                {
                    switch (dashboardItem.Position)
                    {
                        case Dock.Top:
                            result = "LayoutGroupTop";
                            break;

                        case Dock.Bottom:
                            result = "LayoutGroupBottom";
                            break;

                        case Dock.Right:
                            result = "LayoutGroupRight";
                            break;

                        // Dock.Left and any other value land in the client group.
                        default:
                            result = "LayoutGroupClient";
                            break;
                    }
                }
                else
                {
                    var lg = new LayoutGroup
                    {
                        Name = $"lg_{System.Guid.NewGuid():N}",
                        DestroyOnClosingChildren = true
                    };

                    if (owner.LayoutRoot.Items.Any())
                    {
                        // Top and Bottom stack vertically, while Left and Right sit side by side;
                        // e.g. a Bottom item on a horizontal root needs a vertical root.
                        var orientation = dashboardItem.Position == Dock.Top || dashboardItem.Position == Dock.Bottom
                            ? System.Windows.Controls.Orientation.Vertical
                            : System.Windows.Controls.Orientation.Horizontal;

                        if (owner.LayoutRoot.Orientation != orientation)
                        {
                            var layouts = owner.LayoutRoot;
                            // The new group becomes the root with the wanted orientation and
                            // adopts the old root as a child, appended for Top or Left and put at
                            // index 0 for Right or Bottom.
                            owner.LayoutRoot = lg;
                            owner.LayoutRoot.Orientation = orientation;

                            if (dashboardItem.Position == Dock.Top || dashboardItem.Position == Dock.Left)
                            {
                                owner.LayoutRoot.Add(layouts);
                            }
                            else
                            {
                                owner.LayoutRoot.Insert(0, layouts);
                            }
                        }
                        else
                        {
                            if (dashboardItem.Position == Dock.Top || dashboardItem.Position == Dock.Left)
                            {
                                owner.LayoutRoot.Insert(0, lg);
                            }
                            else
                            {
                                owner.LayoutRoot.Add(lg);
                            }
                        }
                    }
                    else
                    {
                        owner.LayoutRoot.Add(lg);
                    }

                    result = lg.Name;
                }
            }

            // The fallback re-reads LayoutRoot, which may now be the new wrapping group.
            return result
                   ?? owner.LayoutRoot?.Name;
        }
    }
}
