/*
 * Base for backstage items: only derived types set Caption and ID, RequiredLicense is freely
 * settable, and IsEnabled starts true and raises PropertyChanged on every set, even if the value
 * is unchanged.
 */
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.ViewModels.Base;
using System;

namespace ProfiCash.ViewModels.Ribbon
{
    public abstract class RibbonBackstageItemViewModel : ViewModelBase, IRibbonBackstageItemViewModel
    {
        public string Caption { get; protected set; }
        public ModuleLicenseFlag RequiredLicense { get; set; }
        
        public Guid ID { get; protected set; }

        private bool isEnabled = true;
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }
    }

}
