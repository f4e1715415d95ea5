/*
 * Holds the grid state for a name-check list: column definitions, all rows, the current row and
 * the multi-selection. Columns and SelectedValues are created on first read. Values starts empty,
 * and replacing it through the setter raises a change for bound views. VoPCustomerUpdateViewModel
 * fills Columns and Values, and uses SelectedValues and Values for its update and print commands.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using DevExpress.Data;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.Print;
using ProfiCash.ViewModels.Base;
using ProfiCash.Common.Attributes;
using LayoutDockStyle = DevExpress.Xpf.LayoutControl.Dock;
using ProfiCash.Helpers;
using System.Windows;
using DevExpress.Xpf.CodeView;
using System.Windows.Forms;

namespace ProfiCash.ViewModels
{
    public class VopNameList : PropertyChangedBase
    {
        private ObservableCollection<IColumnInfo> columns;
        /// <summary>
        /// Starts as an empty list, so Values is never null unless a caller assigns null.
        /// </summary>
        private ObservableRangeCollection<VopName> values = new ObservableRangeCollection<VopName>();
        private VopName selectedValue;
        private ObservableCollection<VopName> selectedValues;

        public ObservableCollection<IColumnInfo> Columns
        {
            get
            {
                return columns ?? (columns = new System.Collections.ObjectModel.ObservableCollection<IColumnInfo>());
            }
        }

        /// <summary>
        /// Alle Eintraege in der Tabelle
        /// </summary>
        public ObservableRangeCollection<VopName> Values
        {
            get
            {
                return values;
            }
            set
            {
                // Replacing the whole list raises a change; callers that kept the old instance
                // will not see rows added later.
                Set(ref this.values, value);
            }
        }

        /// <summary>
        /// Eintrag in der Tabelle
        /// </summary>
        public VopName SelectedValue
        {
            get
            {
                return selectedValue;
            }
            set
            {
                Set(ref this.selectedValue, value);
            }
        }

        public ObservableCollection<VopName> SelectedValues
        {
            get
            {
                // Never returns null, so callers can use Any or ToList on it directly.
                return selectedValues ?? (selectedValues = new ObservableCollection<VopName>());
            }
        }
    }
}
