/*
 * Extends a DevExpress backstage view so that leaving a tab can be vetoed. When the tab being left
 * has a view model with dynamic content and a generic type, the view model's ViewModel property is
 * read through reflection and asked to ConfirmClose. If it refuses, the old tab is selected again.
 * In every other case the base handler runs.
 */
using DevExpress.Xpf.Ribbon;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using System.Linq;

namespace ProfiCash.Common
{
    public class BackstageViewControlExt : BackstageViewControl
    {
        /// <summary>
        /// While false, this override does nothing, including skipping the base handler.
        /// </summary>
        protected bool allowChangeSelectedTab = true;
        protected override void OnSelectedTabChanged(BackstageTabItem oldValue)
        {            
            if (allowChangeSelectedTab)
            {                
                if(oldValue?.DataContext is IRibbonBackstageTabViewModel)
                {
                    var item = (IRibbonBackstageTabViewModel)oldValue.DataContext;
                    if (item.HasDynamicContent)
                    {
                        var type = item.GetType();
                        if (type.GenericTypeArguments.Any())
                        {
                            // Reads the public property named "ViewModel" and casts its value to
                            // IDialogViewModel.
                            if (((IDialogViewModel)type.GetProperty("ViewModel").GetValue(item)).ConfirmClose())
                            {
                                base.OnSelectedTabChanged(oldValue);
                            }
                            else
                            {
                                // Clearing the flag means that if restoring the old tab re-enters
                                // this override, that call does not prompt or run the base
                                // handler.
                                allowChangeSelectedTab = false;
                                SelectedTab = oldValue;
                                allowChangeSelectedTab = true;
                            }
                        }
                        else
                        {
                            base.OnSelectedTabChanged(oldValue);
                        }
                    }
                    else
                    {
                        base.OnSelectedTabChanged(oldValue);
                    }
                }
                else
                {
                    base.OnSelectedTabChanged(oldValue);
                }
            }
        }
    }
}
