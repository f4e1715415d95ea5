/*
 * Holds the state of an account selection: the account rows, their column descriptions, and single
 * and multiple selections, with each collection created on first read. Setting the single
 * selection stores it, then, when both a selection and SelectableIban exist, tells
 * CanCreateJobCallback whether the selected account's IBAN equals SelectableIban.
 */
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Common;
using ProfiCash.ViewModels.Base;
using System.Collections.ObjectModel;
using ProfiCash.Models;
using System;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// One account row; every field is a plain string.
    /// </summary>
    public class KontenauswahlKonto
    {
        public string Bankleitzahl { get; set; }
        public string Kontonummer { get; set; }
        public string Kontobezeichnung { get; set; }
        public string Faelligkeit { get; set; }
        public string BpdName { get; set; }
        public string Iban { get; set; }
    }

    public class Kontenauswahl : PropertyChangedBase
    {
        ObservableCollection<IColumnInfo> columns;
        ObservableRangeCollection<KontenauswahlKonto> values;
        KontenauswahlKonto selectedValue;
        ObservableCollection<KontenauswahlKonto> selectedValues;

        public string SelectableIban { get; set; }
        /// <summary>
        /// Receives the IBAN match result; the setter below ignores its return value.
        /// </summary>
        public Func<bool, bool> CanCreateJobCallback { get; set; }

        public ObservableCollection<IColumnInfo> Columns
        {
            // Created on first read, so callers get a non-null collection that stays the same
            // instance.
            get { return columns ?? (columns = new ObservableCollection<IColumnInfo>()); }
        }

        public ObservableRangeCollection<KontenauswahlKonto> Values
        {
            get { return values ?? (values = new ObservableRangeCollection<KontenauswahlKonto>()); }
        }

        public KontenauswahlKonto SelectedValue
        {
            get { return selectedValue; }
            set {
                // Storing first means the callback runs against the new selection.
                Set(ref selectedValue, value);
                if (selectedValue != null && SelectableIban != null)
                {
                    // Expects CanCreateJobCallback to be assigned and the row's Iban to be
                    // non-null whenever SelectableIban is set; the comparison is ordinal and
                    // case-sensitive.
                    CanCreateJobCallback(selectedValue.Iban.Equals(SelectableIban));
                }
            }
        }

        public ObservableCollection<KontenauswahlKonto> SelectedValues
        {
            get { return selectedValues ?? (selectedValues = new ObservableCollection<KontenauswahlKonto>()); }
        }
    }
}
