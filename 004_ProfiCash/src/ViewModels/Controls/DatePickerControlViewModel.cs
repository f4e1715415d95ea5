/*
 * Backs a date picker control. The date is held as text in the current UI culture. It is entered
 * and read back as invariant text through InvariantValue, and read as a nullable DateTime through
 * SelectedValue. Construction seeds that text from InitialValue, which starts at the current local
 * time. MinValue, MaxValue, IsDateOnly, Label and Description are bindable settings that notify
 * only when their value really changes.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.LayoutControl;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System;
using System.Globalization;
using System.Windows;

namespace ProfiCash.ViewModels.Controls;

[IoCRegistration(typeof(IDatePickerControlViewModel), IoCInstantiationType.Transient)]
public class DatePickerControlViewModel : DockingViewModel, IDatePickerControlViewModel
{
    /// <summary>
    /// Field initializers run before this body, so InitialValue here is the creation time.
    /// Formatting it invariantly and writing it through InvariantValue makes Value start as that
    /// time in current UI culture text rather than null. Each instance passes a fresh Guid to the
    /// docking base.
    /// </summary>
    public DatePickerControlViewModel() : base(Guid.NewGuid(), string.Empty, Dock.Client, System.Windows.Controls.Orientation.Horizontal)
        => this.InvariantValue = this.InitialValue.ToString(CultureInfo.InvariantCulture);

    #region IsDateOnly

    private bool isDateOnly = false;
    public bool IsDateOnly
    {
        get
        {
            return this.isDateOnly;
        }
        set
        {
            // Writing the value it already has is ignored, so bindings get no redundant
            // notification.
            if (this.isDateOnly != value)
            {
                this.isDateOnly = value;
                this.RaisePropertyChanged("IsDateOnly");
            }
        }
    }

    #endregion IsDateOnly

    #region Value

    /// <summary>
    /// Only InvariantValue writes this, so it is either null or text that DateTime.Parse accepted
    /// and then re-formatted in the current UI culture.
    /// </summary>
    public string Value
    {
        get; private set;
    }

    #endregion Value

    #region InvariantValue

    /// <summary>
    /// The setter parses its input invariantly and stores it in the current UI culture, while the
    /// getter parses Value with the current UI culture and formats it invariantly. Text written
    /// here must therefore be invariant. A value that does not parse throws when written.
    /// </summary>
    public string InvariantValue
    {
        get
        {
            return Value != null ? DateTime.Parse(Value, CultureInfo.CurrentUICulture).ToString(CultureInfo.InvariantCulture) : null;
        }
        set
        {
            this.Value = value != null ? DateTime.Parse(value, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentUICulture) : null;
        }
    }

    #endregion InvariantValue

    #region MinValue

    private DateTime minValue = DateTime.MinValue;
    public DateTime MinValue
    {
        get
        {
            return this.minValue;
        }
        set
        {
            if (this.minValue != value)
            {
                this.minValue = value;
                this.RaisePropertyChanged("MinValue");
            }
        }
    }

    #endregion MinValue

    #region MaxValue

    private DateTime maxValue = DateTime.MaxValue;
    public DateTime MaxValue
    {
        get
        {
            return this.maxValue;
        }
        set
        {
            if (this.maxValue != value)
            {
                this.maxValue = value;
                this.RaisePropertyChanged("MaxValue");
            }
        }
    }

    #endregion MaxValue

    #region InitialValue

    /// <summary>
    /// Only the constructor reads this; later changes notify bindings but do not rewrite Value.
    /// </summary>
    private DateTime initialValue = DateTime.Now;
    public DateTime InitialValue
    {
        get
        {
            return this.initialValue;
        }
        set
        {
            if (this.initialValue != value)
            {
                this.initialValue = value;
                this.RaisePropertyChanged("InitialValue");
            }
        }
    }

    #endregion InitialValue

    #region SelectedValue

    /// <summary>
    /// Parses Value with the same culture it was written in; a null Value gives null rather than
    /// throwing.
    /// </summary>
    public DateTime? SelectedValue
    {
        get
        {
            return this.Value != null ? DateTime.Parse(Value, CultureInfo.CurrentUICulture) : null;
        }
    }

    #endregion SelectedValue

    #region Description

    private string description;
    public string Description
    {
        get
        {
            return this.description;
        }
        set
        {
            if (this.description != value)
            {
                this.description = value;
                this.RaisePropertyChanged("Description");
            }
        }
    }

    #endregion Description

    #region Label

    private string label;
    public string Label
    {
        get
        {
            return this.label;
        }
        set
        {
            if (this.label != value)
            {
                this.label = value;
                this.RaisePropertyChanged("Label");
            }
        }
    }

    #endregion Label
}
