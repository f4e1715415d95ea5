/*
 * Docked status panel that shows a title, five text lines and a button label. Update copies one
 * DOC_INFO into DisplayName and the labels of six ItemElement objects. Each label change also
 * refreshes that element's Visible flag, so empty texts hide their row. The button command closes
 * the panel, and ConfirmClose lets a close through only when IsCloseable is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using ProfiCash.Common;
using ProfiCash.Common.Datatypes;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using LayoutDockStyle = DevExpress.Xpf.LayoutControl.Dock;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(IStatusInfoViewModel), IoCInstantiationType.SingleInstance)]
    public class StatusInfoViewModel : DockingViewModel, IStatusInfoViewModel
    {
        /// <summary>
        /// The six elements are created once and never replaced; Update changes only their labels,
        /// so bindings stay on the same objects.
        /// </summary>
        private ItemElement info1 = new ItemElement();
        private ItemElement info2 = new ItemElement();
        private ItemElement info3 = new ItemElement();
        private ItemElement info4 = new ItemElement();
        private ItemElement info5 = new ItemElement();
        private ItemElement button = new ItemElement();

        public ItemElement Info1
        {
            get
            {
                return this.info1;
            }
        }

        public ItemElement Info2
        {
            get
            {
                return this.info2;
            }
        }

        public ItemElement Info3
        {
            get
            {
                return this.info3;
            }
        }

        public ItemElement Info4
        {
            get
            {
                return this.info4;
            }
        }

        public ItemElement Info5
        {
            get
            {
                return this.info5;
            }
        }

        public ItemElement Button
        {
            get
            {
                return this.button;
            }
        }

        private ICommand buttonCommand;

        public ICommand ButtonCommand
        {
            get
            {
                // Created on first read and reused afterwards; it has no can-execute condition.
                return buttonCommand ?? (buttonCommand = new DelegateCommand(() => Close()));
            }
        }

        #region Properties

        /// <summary>
        /// Defaults to false, so ConfirmClose refuses a close until a caller sets it.
        /// </summary>
        public bool IsCloseable { get; set; }

        #endregion Properties

        #region Methodes

        /// <summary>
        /// SingleInstance
        /// </summary>
        public StatusInfoViewModel() : base(Guid.NewGuid(), Common.Resources.Captions.ApplicationName, LayoutDockStyle.None, Orientation.Vertical)
        {
        }

        /// <summary>
        /// Informationen der Kachel/Fenster aktualisieren
        /// </summary>
        public void Update(DOC_INFO info)
        {
            // Every label is overwritten, so a null or empty text hides a line that an earlier
            // call had shown.
            this.DisplayName = info.titel;
            Info1.Label = info.text1;
            Info2.Label = info.text2;
            Info3.Label = info.text3;
            Info4.Label = info.text4;
            Info5.Label = info.text5;
            Button.Label = info.button;
        }

        /// <summary>
        /// Definiert weather the close routine is confirmed for docking-windows..
        /// </summary>
        public override bool ConfirmClose()
        {
            // Returns the flag unchanged; nothing in this class sets it.
            return this.IsCloseable;
        }
        #endregion Methodes

        #region InternalClasses

        /// <summary>
        /// Label plus a derived Visible flag, used for each status line and for the button.
        /// </summary>
        public class ItemElement : PropertyChangedBase
        {
            private string label;
            public string Label
            {
                get
                {
                    return label;
                }
                set
                {
                    this.label = value;
                    // Visible is computed from Label, so a change for it is raised as well;
                    // without this, bound visibility would keep its old value.
                    this.RaisePropertyChanged(() => Label);
                    this.RaisePropertyChanged(() => Visible);
                }
            }

            public bool Visible
            {
                get
                {
                    // For example, null or "" gives false, and any non-empty text gives true.
                    return !String.IsNullOrEmpty(Label);
                }
            }
        }

        #endregion //InternalClasses

    }
}
