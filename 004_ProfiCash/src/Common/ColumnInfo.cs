/*
 * Holds the settings for one grid column as properties a view can bind to: field name, header and
 * templates, resource key names, masks and formats, alignment, width, grouping and sorting. It is
 * registered as the transient implementation of IColumnInfo, so each resolution yields a separate
 * instance. Every setter stores the new value and raises a change notification only when it
 * differs from the stored one, so reassigning the same value sends nothing. Two commands, built in
 * the constructor, flip or clear the sort order of the ColumnInfo passed as their parameter, which
 * reaches bound views through the SortOrder notification.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.XtraGrid;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Common;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.Common
{
    [IoCRegistration(typeof(IColumnInfo), IoCInstantiationType.Transient)]
    public class ColumnInfo : PropertyChangedBase, IColumnInfo
    {
        private bool acceptReturns;
        private string cellStyleKey;
        private string cellTemplateKey;
        private string printCellStyleKey;
        private IValueConverter converter;
        private string displayFormat;
        private ControlTemplate displayTemplate;
        private string displayTemplateKey;
        private EditSettingsHorizontalAlignment editSettingsHorizontalAlignment;
        private VerticalAlignment editSettingsVerticalAlignment;
        private ControlTemplate editTemplate;
        private string fieldName;
        /// <summary>
        /// Starts at -1, the DevExpress grid's value for a column that is not grouped; sortIndex
        /// below starts the same way for an unsorted column.
        /// </summary>
        private int groupIndex = -1;
        private string groupValueTemplateKey;
        private string headerTemplateKey;
        private string editFormTemplateKey;
        private string customColumnFilterPopupTemplateKey;
        private object header;
        /// <summary>
        /// Columns are visible, single-line and offered in the column chooser unless changed; the
        /// remaining fields start at their type's default value.
        /// </summary>
        private bool isVisible = true;
        private HorizontalAlignment horizontalHeaderContentAlignment;
        private string mask;
        private MaskType maskType;
        private double minWidth;
        private bool readOnly;
        private int sortIndex = -1;
        private ColumnSortOrder sortOrder;
        private TextWrapping textWrapping = TextWrapping.NoWrap;
        private GridColumnWidth width;
        private BestFitMode bestFit;
        private bool fixedWidth;
        private ColumnSortMode sortMode;
        private bool showInColumnChooser = true;
        /// <summary>
        /// Null is a state of its own, distinct from every number; the setter's nullable comparison
        /// treats null to null as no change.
        /// </summary>
        private int? maxLength;

        /// <summary>
        /// Creates the commands only; every property starts from its field initializer, and nothing
        /// is validated or linked to a grid here.
        /// </summary>
        public ColumnInfo()
        {
            ChangeSortOrderCommand = new DelegateCommand<ColumnInfo>(parameter =>
            {
                // Toggles between ascending and descending; any column that is not ascending,
                // including one with no sort, becomes ascending. Example: None → Ascending →
                // Descending → Ascending.
                parameter.SortOrder = parameter.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            });

            // Sets the order to None. Both commands act on the ColumnInfo given as parameter, not
            // on this instance, and need a non-null parameter.
            ClearSortingCommand = new DelegateCommand<ColumnInfo>(parameter =>
            {
                parameter.SortOrder = ColumnSortOrder.None;
            });
        }

        /// <summary>
        /// Holds template objects themselves, compared by reference, unlike the *TemplateKey
        /// properties, which hold key strings compared by value.
        /// </summary>
        public ControlTemplate DisplayTemplate
        {
            get => displayTemplate;
            set
            {
                if (displayTemplate != value)
                {
                    displayTemplate = value;
                    RaisePropertyChanged(() => DisplayTemplate);
                }
            }
        }

        public ControlTemplate EditTemplate
        {
            get => editTemplate;
            set
            {
                if (editTemplate != value)
                {
                    editTemplate = value;
                    RaisePropertyChanged(() => EditTemplate);
                }
            }
        }

        public bool IsVisible
        {
            get => isVisible;
            set
            {
                if (isVisible != value)
                {
                    isVisible = value;
                    RaisePropertyChanged(() => IsVisible);
                }
            }
        }



        public double MinWidth
        {
            get => minWidth;
            set
            {
                // Values closer than 0.1 to the stored minimum are ignored and raise nothing;
                // example: 50 then 50.05 keeps 50. A NaN value never passes this test, so it is
                // never stored.
                if (Math.Abs(minWidth - value) >= 0.1)
                {
                    minWidth = value;
                    RaisePropertyChanged(() => MinWidth);
                }
            }
        }

        public bool ReadOnly
        {
            get => readOnly;
            set
            {
                if (readOnly != value)
                {
                    readOnly = value;
                    RaisePropertyChanged(() => ReadOnly);
                }
            }
        }

        /// <summary>
        /// String setters compare with string equality, so an equal string from elsewhere is no
        /// change, while null and empty count as different.
        /// </summary>
        public string FieldName
        {
            get => fieldName;
            set
            {
                if (fieldName != value)
                {
                    fieldName = value;
                    RaisePropertyChanged(() => FieldName);
                }
            }
        }

        /// <summary>
        /// Mask is paired with MaskType below; each raises its own notification, so a listener may
        /// see one updated before the other.
        /// </summary>
        public string Mask
        {
            get => mask;
            set
            {
                if (mask != value)
                {
                    mask = value;
                    RaisePropertyChanged(() => Mask);
                }
            }
        }

        public string DisplayFormat
        {
            get => displayFormat;
            set
            {
                if (displayFormat != value)
                {
                    displayFormat = value;
                    RaisePropertyChanged(() => DisplayFormat);
                }
            }
        }

        public MaskType MaskType
        {
            get => maskType;
            set
            {
                if (maskType != value)
                {
                    maskType = value;
                    RaisePropertyChanged(() => MaskType);
                }
            }
        }

        /// <summary>
        /// This and the other *Key properties only store a name; nothing here looks the resource up
        /// or checks that it exists.
        /// </summary>
        public string CellStyleKey
        {
            get => cellStyleKey;
            set
            {
                if (cellStyleKey != value)
                {
                    cellStyleKey = value;
                    RaisePropertyChanged(() => CellStyleKey);
                }
            }
        }

        public string CellTemplateKey
        {
            get => cellTemplateKey;
            set
            {
                if (cellTemplateKey != value)
                {
                    cellTemplateKey = value;
                    RaisePropertyChanged(() => CellTemplateKey);
                }
            }
        }

        public string PrintCellStyleKey
        {
            get => printCellStyleKey;
            set
            {
                if (printCellStyleKey != value)
                {
                    printCellStyleKey = value;
                    RaisePropertyChanged(() => PrintCellStyleKey);
                }
            }
        }

        public string DisplayTemplateKey
        {
            get => displayTemplateKey;
            set
            {
                if (displayTemplateKey != value)
                {
                    displayTemplateKey = value;
                    RaisePropertyChanged(() => DisplayTemplateKey);
                }
            }
        }

        public string GroupValueTemplateKey
        {
            get => groupValueTemplateKey;
            set
            {
                if (groupValueTemplateKey != value)
                {
                    groupValueTemplateKey = value;
                    RaisePropertyChanged(() => GroupValueTemplateKey);
                }
            }
        }

        public string HeaderTemplateKey
        {
            get => headerTemplateKey;
            set
            {
                if (headerTemplateKey != value)
                {
                    headerTemplateKey = value;
                    RaisePropertyChanged(() => HeaderTemplateKey);
                }
            }
        }

        public string EditFormTemplateKey
        {
            get => editFormTemplateKey;
            set
            {
                if (editFormTemplateKey != value)
                {
                    editFormTemplateKey = value;
                    RaisePropertyChanged(() => EditFormTemplateKey);
                }
            }
        }

        public string CustomColumnFilterPopupTemplateKey
        {
            get => customColumnFilterPopupTemplateKey;
            set
            {
                if (customColumnFilterPopupTemplateKey != value)
                {
                    customColumnFilterPopupTemplateKey = value;
                    RaisePropertyChanged(() => CustomColumnFilterPopupTemplateKey);
                }
            }
        }

        /// <summary>
        /// Header is an object, so != compares references: a new but equal value, such as a
        /// separately boxed number, counts as a change and notifies again.
        /// </summary>
        public object Header
        {
            get => header;
            set
            {
                if (header != value)
                {
                    header = value;
                    RaisePropertyChanged(() => Header);
                }
            }
        }

        /// <summary>
        /// GroupIndex and SortIndex take any int; no check against the column count or other
        /// columns is made here.
        /// </summary>
        public int GroupIndex
        {
            get => groupIndex;
            set
            {
                if (groupIndex != value)
                {
                    groupIndex = value;
                    RaisePropertyChanged(() => GroupIndex);
                }
            }
        }

        public int SortIndex
        {
            get => sortIndex;
            set
            {
                if (sortIndex != value)
                {
                    sortIndex = value;
                    RaisePropertyChanged(() => SortIndex);
                }
            }
        }

        /// <summary>
        /// Kept apart from MinWidth; the setter does not clamp one to the other.
        /// </summary>
        public GridColumnWidth Width
        {
            get => width;
            set
            {
                if (width != value)
                {
                    width = value;
                    RaisePropertyChanged(() => Width);
                }
            }
        }

        /// <summary>
        /// The two commands change the order through this setter, so their effect is notified the
        /// same way as a direct assignment.
        /// </summary>
        public ColumnSortOrder SortOrder
        {
            get => sortOrder;
            set
            {
                if (sortOrder != value)
                {
                    sortOrder = value;
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        public HorizontalAlignment HorizontalHeaderContentAlignment
        {
            get => horizontalHeaderContentAlignment;
            set
            {
                if (horizontalHeaderContentAlignment != value)
                {
                    horizontalHeaderContentAlignment = value;
                    RaisePropertyChanged(() => HorizontalHeaderContentAlignment);
                }
            }
        }

        /// <summary>
        /// Cell alignment uses the DevExpress edit-settings enum while
        /// HorizontalHeaderContentAlignment uses the WPF one, so the two are different types and
        /// not interchangeable.
        /// </summary>
        public EditSettingsHorizontalAlignment EditSettingsHorizontalAlignment
        {
            get => editSettingsHorizontalAlignment;
            set
            {
                if (editSettingsHorizontalAlignment != value)
                {
                    editSettingsHorizontalAlignment = value;
                    RaisePropertyChanged(() => EditSettingsHorizontalAlignment);
                }
            }
        }

        public VerticalAlignment EditSettingsVerticalAlignment
        {
            get => editSettingsVerticalAlignment;
            set
            {
                if (editSettingsVerticalAlignment != value)
                {
                    editSettingsVerticalAlignment = value;
                    RaisePropertyChanged(() => EditSettingsVerticalAlignment);
                }
            }
        }

        /// <summary>
        /// Stored independently of AcceptReturns; this class does not tie wrapping to multi-line
        /// input.
        /// </summary>
        public TextWrapping TextWrapping
        {
            get => textWrapping;
            set
            {
                if (textWrapping != value)
                {
                    textWrapping = value;
                    RaisePropertyChanged(() => TextWrapping);
                }
            }
        }

        public bool AcceptReturns
        {
            get => acceptReturns;
            set
            {
                if (acceptReturns != value)
                {
                    acceptReturns = value;
                    RaisePropertyChanged(() => AcceptReturns);
                }
            }
        }

        /// <summary>
        /// Compared by reference, so assigning a new converter instance of the same type raises a
        /// notification.
        /// </summary>
        public IValueConverter Converter
        {
            get => converter;
            set
            {
                if (converter != value)
                {
                    converter = value;
                    RaisePropertyChanged(() => Converter);
                }
            }
        }

        /// <summary>
        /// Enum setters like this one compare by value, so setting the current mode again raises
        /// nothing.
        /// </summary>
        public BestFitMode BestFit
        {
            get => bestFit;
            set
            {
                if (bestFit != value)
                {
                    bestFit = value;
                    RaisePropertyChanged(() => BestFit);
                }
            }
        }

        public bool FixedWidth
        {
            get => fixedWidth;
            set
            {
                if (fixedWidth != value)
                {
                    fixedWidth = value;
                    RaisePropertyChanged(() => FixedWidth);
                }
            }
        }

        public ColumnSortMode SortMode
        {
            get => sortMode;
            set
            {
                if (sortMode != value)
                {
                    sortMode = value;
                    RaisePropertyChanged(() => SortMode);
                }
            }
        }

        /// <summary>
        /// Lifted comparison: null to a number or back counts as a change, null to null does not.
        /// </summary>
        public int? MaxLength
        {
            get => maxLength;
            set
            {
                if (maxLength != value)
                {
                    maxLength = value;
                    RaisePropertyChanged(() => MaxLength);
                }
            }
        }

        public bool ShowInColumnChooser
        {
            get => showInColumnChooser;
            set
            {
                if (showInColumnChooser != value)
                {
                    showInColumnChooser = value;
                    RaisePropertyChanged(() => ShowInColumnChooser);
                }
            }
        }

        /// <summary>
        /// Get-only and set once in the constructor, so bindings to them never see a replacement.
        /// </summary>
        public ICommand ChangeSortOrderCommand { get; }
        public ICommand ClearSortingCommand { get; }
    }
}
