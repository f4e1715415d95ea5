/*
 * Shared base for the backstage tab view models: it passes the tab's identity, caption, docking
 * position and orientation to DockingViewModel, and holds the list of lockable controls that
 * derived constructors fill.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.ViewModels.Base;
using Dock = DevExpress.Xpf.LayoutControl.Dock;

namespace ProfiCash.ViewModels.Ribbon
{
  public abstract class RibbonBackstageTabContentBaseViewModel : DockingViewModel, IRibbonBackstageTabLockableControlCollection
  {
    #region [rgion: Fields]
    protected List<IRibbonBackstageTabLockableControl> lockableControls;
    #endregion

    #region [region: Constructor]
    public RibbonBackstageTabContentBaseViewModel(Guid id, string displayName, Dock position, Orientation orientation) : base(id, displayName, position, orientation)
    { }
    #endregion

    #region [rgion: Properties]
    public IList<IRibbonBackstageTabLockableControl> LockableControls
    {
      // Created on first read, so derived code should go through this property rather than the
      // protected field, which stays null until then.
      get { return lockableControls ?? (lockableControls = new List<IRibbonBackstageTabLockableControl>()); }
    }
    #endregion
  }
}
