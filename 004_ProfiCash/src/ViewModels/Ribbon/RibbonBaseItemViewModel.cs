/*
 * Base view model for ribbon items: the derived constructor fixes parent, caption, ID and tooltip,
 * while visibility and enabled state stay mutable and notify bindings through the ViewModelBase
 * change event.
 */
using System;
using System.Linq.Expressions;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.Ribbon
{
    public abstract class RibbonBaseItemViewModel : ViewModelBase, IRibbonBaseItemViewModel
    {
        /// <summary>
        /// This field is protected, so derived classes can assign it directly without raising a
        /// notification; every item starts visible.
        /// </summary>
        protected bool isVisible = true;
        public IRibbonBaseItemViewModel Parent { get; }
        public string Caption { get; }
        public Guid ID { get; }

        public string Tooltip { get; protected set; }

        public bool IsVisible
        {
            get => isVisible;
            set
            {
                // Only a real change raises PropertyChanged, so assigning the same value again
                // stays silent.
                if (isVisible != value)
                {
                    isVisible = value;
                    RaisePropertyChanged(() => IsVisible);
                }
            }
        }

        protected bool isEnabled = true;
        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    RaisePropertyChanged(() => IsEnabled);
                }
            }
        }

        public Common.Enums.ModuleLicenseFlag RequiredLicense { get; set; }

        public string ContentTemplateResourceKey { get; set; }

        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens or braces.
        /// </summary>
        public string UniqueName => ID.ToString("N");

        public Func<bool> VisibilityUpdateFunc { get; set; }

        protected RibbonBaseItemViewModel(IRibbonBaseItemViewModel parent, string caption, Guid ID, string tooltip)
        {
            Parent = parent;
            Caption = caption;
            this.ID = ID;
            Tooltip = tooltip;
        }
    }
}
