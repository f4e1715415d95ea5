/*
 * Plain data holder pairing a function ID with its backstage caption; the constructor copies both
 * arguments into properties that stay settable afterwards.
 */
using System;
using ProfiCash.Interfaces.ViewModels.Ribbon;

namespace ProfiCash.ViewModels.Ribbon
{
  #region [rgion: Class RibbonBackstageTabLockableControl]

  public class RibbonBackstageTabLockableControl : IRibbonBackstageTabLockableControl
  {
    #region [rgion: Properties]
    public Guid ID { get; set; }
    public string Caption { get; set; }
    #endregion

    #region [rgion: Constructor]
    public RibbonBackstageTabLockableControl(Guid id, string caption)
    {
      ID = id;
      Caption = caption;
    }
    #endregion
  }
  #endregion
}
