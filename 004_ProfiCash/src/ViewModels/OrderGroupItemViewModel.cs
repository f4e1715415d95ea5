/*
 * Wraps one order-group record (IOrderGroup) for an editing screen, exposing its fields as
 * bindable properties that read from and write to DataStore.Model. Lookup lists such as
 * categories, purposes, end-to-end references, schedules, order types and purpose codes come from
 * the parent OrderGroupEditorViewModel, so the parent must be set before InitFromModel runs.
 * Selection properties translate picked list items into the key strings stored on the model.
 * Changes to gross amount, discount or VAT rate go through wrapper properties that call
 * CalculateAndUpdateAmounts, which derives discount, net amount and VAT. Save checks the primary
 * key and category against the services before writing the model back.
 */
using Caliburn.Micro;
using DevExpress.Xpf.CodeView;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Collections;
using ProfiCash.Common.Resources;
using ProfiCash.Helpers;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;

namespace ProfiCash.ViewModels
{
    /// <summary>
    /// Registered in the container under IOrderGroupItemViewModel with MultiInstance instantiation;
    /// every model field goes through DataStore, while lists and selections are held here.
    /// </summary>
    [IoCRegistration(typeof(IOrderGroupItemViewModel), IoCInstantiationType.MultiInstance)]
    public class OrderGroupItemViewModel : BaseItemViewModel<IOrderGroup>, IOrderGroupItemViewModel
    {
        /// <summary>
        /// Set in InitFromModel to the parent's Categories instance itself, not to a copy.
        /// </summary>
        private IEnumerable<string> categoryList;
        /// <summary>
        /// Reloaded from the category service each time SelectedCategory is set to a non-empty
        /// value, and set to null when it is cleared.
        /// </summary>
        private IEnumerable<string> subCategoryList;
        private bool isDateRangeVisible;
        /// <summary>
        /// Both this field and selectedAvailableOrderType write TxtSchl when set, so whichever
        /// selector is set last decides the stored key.
        /// </summary>
        private IText selectedOrderType;
        private IText selectedAvailableOrderType;
        private IText selectedPurposeCode;
        private IText selectedTurnus;

        /// <summary>
        /// Lives only in the view model and is never written to the model;
        /// CalculateAndUpdateAmounts recomputes it as Betrag minus Mwstabs.
        /// </summary>
        private decimal? betragOhneMwSt;
        private bool isDateEditVisible;
        private string verwSchlText;
        /// <summary>
        /// Cache for the Purpose concatenation; each Zweck setter and InitFromModel reset it to
        /// null so the next read rebuilds it.
        /// </summary>
        private string purpose;

        /// <summary>
        /// Screen visibility flags; isSkontoVisible also decides whether CalculateAndUpdateAmounts
        /// derives the discount and Betrag from Brutto.
        /// </summary>
        protected bool isKategoryVisible;
        protected bool isAbwKndVisisble;
        protected bool isFibuVisible;
        protected bool isSkontoVisible;
        protected bool isBelegNrVisible;

        #region Properties

        /// <summary>
        /// The model-backed properties share one pattern: the getter yields null while no model is
        /// loaded, and the setter ignores writes when there is no model or the value is unchanged.
        /// </summary>
        public int? Nr
        {
            get { return DataStore.Model?.Nr; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Nr, value))
                {
                    // The member is passed as an expression, so DataStore can tell which model
                    // property is written.
                    DataStore.SetData(this, () => DataStore.Model.Nr, value);
                }
            }
        }

        public string Name
        {
            get { return DataStore.Model?.Name; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Name, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Name, value);
                    }
                }
            }
        }


        /// <summary>
        /// Besides writing the model, each Zweck setter clears the cached Purpose so it is rebuilt
        /// from the new lines.
        /// </summary>
        public string Zweck1
        {
            get { return DataStore.Model?.Zweck1; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck1, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck1, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck2
        {
            get { return DataStore.Model?.Zweck2; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck2, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck2, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck3
        {
            get { return DataStore.Model?.Zweck3; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck3, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck3, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck4
        {
            get { return DataStore.Model?.Zweck4; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck4, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck4, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck5
        {
            get { return DataStore.Model?.Zweck5; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck5, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck5, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck6
        {
            get { return DataStore.Model?.Zweck6; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck6, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck6, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck7
        {
            get { return DataStore.Model?.Zweck7; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck7, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck7, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck8
        {
            get { return DataStore.Model?.Zweck8; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck8, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck8, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck9
        {
            get { return DataStore.Model?.Zweck9; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck9, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck9, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck10
        {
            get { return DataStore.Model?.Zweck10; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck10, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck10, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck11
        {
            get { return DataStore.Model?.Zweck11; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck11, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck11, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck12
        {
            get { return DataStore.Model?.Zweck12; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck12, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck12, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck13
        {
            get { return DataStore.Model?.Zweck13; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck13, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck13, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string Zweck14
        {
            get { return DataStore.Model?.Zweck14; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Zweck14, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Zweck14, value);
                        this.purpose = null;
                    }
                }
            }
        }

        public string WKZ
        {
            get { return DataStore.Model?.WKZ; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.WKZ, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.WKZ, value);
                    }
                }
            }
        }

        /// <summary>
        /// Writing Betrag directly does not recalculate the amounts; the lower-case betrag wrapper
        /// does.
        /// </summary>
        public decimal? Betrag
        {
            get { return DataStore.Model?.Betrag; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Betrag, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Betrag, value);
                }
            }
        }

        public DateTime? Beginn
        {
            get { return DataStore.Model?.Beginn; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Beginn, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Beginn, value);
                    }
                }
            }
        }

        public DateTime? Ende
        {
            get { return DataStore.Model?.Ende; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Ende, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Ende, value);
                    }
                }
            }
        }

        public string Turnus
        {
            get { return DataStore.Model?.Turnus; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Turnus, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Turnus, value);
                    }
                }
            }
        }

        public string TxtSchl
        {
            get { return DataStore.Model?.TxtSchl; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.TxtSchl, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.TxtSchl, value);
                    }
                }
            }
        }

        /// <summary>
        /// OrderGroupBrutto is the wrapper that recalculates discount and VAT after changing this
        /// value.
        /// </summary>
        public decimal? Brutto
        {
            get { return DataStore.Model?.Brutto; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Brutto, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Brutto, value);
                }
            }
        }

        public decimal? Skontopro
        {
            get { return DataStore.Model?.Skontopro; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Skontopro, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Skontopro, value);
                }
            }
        }

        public decimal? Skontoabs
        {
            get { return DataStore.Model?.Skontoabs; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Skontoabs, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Skontoabs, value);
                }
            }
        }


        public string BelegNr
        {
            get { return DataStore.Model?.BelegNr; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.BelegNr, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.BelegNr, value);
                    }
                }
            }
        }

        public string Fibu
        {
            get { return DataStore.Model?.Fibu; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Fibu, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Fibu, value);
                    }
                }
            }
        }

        /// <summary>
        /// CalculateAndUpdateAmounts reads this with .Value, so it must hold a value whenever the
        /// amounts are recalculated.
        /// </summary>
        public decimal? Mwstpro
        {
            get { return DataStore.Model?.Mwstpro; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Mwstpro, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Mwstpro, value);
                }
            }
        }

        public decimal? Mwstabs
        {
            get { return DataStore.Model?.Mwstabs; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Mwstabs, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Mwstabs, value);
                }
            }
        }
        /// <summary>
        /// SelectedCategory writes through this setter and also refreshes the subcategory list.
        /// </summary>
        public string Kategorie
        {
            get { return DataStore.Model?.Kategorie; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Kategorie, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Kategorie, value);
                    }
                }
            }
        }


        public string UKategorie
        {
            get { return DataStore.Model?.UKategorie; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.UKategorie, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.UKategorie, value);
                    }
                }
            }
        }

        /// <summary>
        /// Faellig reads this with .Value, so it must hold a value once Beginn, a digit-led Turnus
        /// and a date before today are present.
        /// </summary>
        public bool? Chk_Beginn
        {
            get { return DataStore.Model?.Chk_Beginn; }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Chk_Beginn, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Chk_Beginn, value);
                }
            }
        }

        /// <summary>
        /// SelectedPurposeCode writes this, storing an empty string rather than null when the
        /// selection is cleared.
        /// </summary>
        public string VerwSchl
        {
            get { return DataStore.Model?.VerwSchl; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.VerwSchl, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.VerwSchl, value);
                    }
                }
            }
        }


        /// <summary>
        /// Bound indirectly through SelectedEnd2EndRef and End2EndRef.
        /// </summary>
        public string Referenz
        {
            get { return DataStore.Model?.Referenz; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.Referenz, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.Referenz, value);
                    }
                }
            }
        }

        public string AAlias
        {
            get { return DataStore.Model?.AAlias; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.AAlias, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.AAlias, value);
                    }
                }
            }
        }

        public string abweichKnd
        {
            get { return DataStore.Model?.abweichKnd; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.abweichKnd, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.abweichKnd, value);
                    }
                }
            }
        }

        public IEnumerable<string> CategoryList
        {
            get
            {
                return this.categoryList;
            }
            set
            {
                // Set stores the new list and raises a change notification so the bound list
                // refreshes.
                this.Set(ref this.categoryList, value);
            }
        }

        public IEnumerable<string> SubCategoryList
        {
            get
            {
                return this.subCategoryList;
            }
            set
            {
                this.Set(ref this.subCategoryList, value);
            }
        }

        /// <summary>
        /// Selecting a category also drives the subcategory list shown next to it.
        /// </summary>
        public string SelectedCategory
        {
            get
            {
                return this.Kategorie;
            }
            set
            {
                this.Kategorie = value;
                // Clearing the category empties UKategorie too, so no subcategory is left without
                // its category.
                if (string.IsNullOrEmpty(this.Kategorie))
                {
                    this.UKategorie = "";
                    this.SubCategoryList = null;
                }
                else
                {
                    // Requires Parent to be an OrderGroupEditorViewModel, since its
                    // categoryService supplies the subcategories.
                    this.SubCategoryList = (this.Parent as OrderGroupEditorViewModel).categoryService.GetSubCategories(this.Kategorie);
                }
            }
        }
        public string SelectedSubCategory
        {
            get
            {
                return UKategorie;
            }
            set
            {
                UKategorie = value;
            }
        }

        /// <summary>
        /// Lower bound for date editors; SelectedTurnus and InitFromModel reset it to today.
        /// </summary>
        public DateTime DateMin
        {
            get;
            set;
        }
        /// <summary>
        /// Always DateTime.MinValue, the same value the code treats as an unset Beginn.
        /// </summary>
        public DateTime DateNull
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public string Gruppe
        {
            // Nr is right-aligned in four characters, then three spaces and the name; Nr 7 with
            // name "X" gives "   7   X".
            get { return string.Format("{0,4}   {1}", this.Nr, this.Name); }
        }

        /// <summary>
        /// Reading requires Nr to have a value; setting a different number reloads the whole item
        /// for that number.
        /// </summary>
        public int OrderGroupId
        {
            get { return this.Nr.Value; }
            set
            {
                if (this.Nr != value)
                {
                    this.Nr = value;
                    // Update calls InitFromModel, which sets this property to the same Nr again;
                    // the equality check stops that from looping.
                    this.Update();
                }
            }
        }

        public string TxtSchlBezeichnung
        {
            get
            {
                // Text of the full order-type selection if there is one, otherwise that of the
                // reduced list.
                return SelectedOrderType?.TextValue ?? SelectedAvailableOrderType?.TextValue;
            }
        }

        public ObservableCollection<string> End2EndRefs { get; set; }

        public string SelectedEnd2EndRef
        {
            get => Referenz;
            set => Referenz = value;
        }

        /// <summary>
        /// Setter for an editable combo box: typed text is stored as Referenz and, if new, added to
        /// the choices.
        /// </summary>
        public string End2EndRef
        {
            get => this.SelectedEnd2EndRef;
            set
            {
                // A new non-empty value goes to the front of End2EndRefs, while an existing one is
                // not added again, so the list holds no duplicates from here.
                if (!string.IsNullOrEmpty(value) && !this.End2EndRefs.Contains(value))
                {
                    this.End2EndRefs.Insert(0, value);
                }
                this.SelectedEnd2EndRef = value;
            }
        }

        public ObservableCollection<string> Purposes { get; set; }

        public string SelectedPurpose1
        {
            get => Zweck1;
            set => Zweck1 = value;
        }

        /// <summary>
        /// Same editable-list pattern as End2EndRef, for Zweck1; Purpose1 to Purpose4 all share the
        /// one Purposes list.
        /// </summary>
        public string Purpose1
        {
            get => this.SelectedPurpose1;
            set
            {
                if (!string.IsNullOrEmpty(value) && !this.Purposes.Contains(value))
                {
                    this.Purposes.Insert(0, value);
                }
                this.SelectedPurpose1 = value;
            }
        }

        public string SelectedPurpose2
        {
            get => Zweck2;
            set => Zweck2 = value;
        }

        public string Purpose2
        {
            get => this.SelectedPurpose2;
            set
            {
                if (!string.IsNullOrEmpty(value) && !this.Purposes.Contains(value))
                {
                    this.Purposes.Insert(0, value);
                }
                this.SelectedPurpose2 = value;
            }
        }

        public string SelectedPurpose3
        {
            get => Zweck3;
            set => Zweck3 = value;
        }

        public string Purpose3
        {
            get => this.SelectedPurpose3;
            set
            {
                if (!string.IsNullOrEmpty(value) && !this.Purposes.Contains(value))
                {
                    this.Purposes.Insert(0, value);
                }
                this.SelectedPurpose3 = value;
            }
        }

        public string SelectedPurpose4
        {
            get => Zweck4;
            set => Zweck4 = value;
        }

        public string Purpose4
        {
            get => this.SelectedPurpose4;
            set
            {
                if (!string.IsNullOrEmpty(value) && !this.Purposes.Contains(value))
                {
                    this.Purposes.Insert(0, value);
                }
                this.SelectedPurpose4 = value;
            }
        }

        public ObservableRangeCollection<IText> PurposeCodes { get; set; }

        /// <summary>
        /// Picking a purpose code stores its KeyField as VerwSchl.
        /// </summary>
        public IText SelectedPurposeCode
        {
            get => selectedPurposeCode;
            set
            {
                selectedPurposeCode = value;
                VerwSchl = selectedPurposeCode?.KeyField ?? string.Empty;
            }
        }

        public ObservableCollection<IText> OrderTypes { get; set; }

        public ObservableCollection<IText> AvailableOrderTypes { get; set; }

        /// <summary>
        /// Stores the picked order type's KeyField as TxtSchl, or null when the selection is
        /// cleared.
        /// </summary>
        public IText SelectedOrderType
        {
            get => this.selectedOrderType;
            set
            {
                this.selectedOrderType = value;
                this.TxtSchl = this.selectedOrderType?.KeyField;
            }
        }

        /// <summary>
        /// The reduced order-type list built in InitFromModel; it writes the same TxtSchl as
        /// SelectedOrderType.
        /// </summary>
        public IText SelectedAvailableOrderType
        {
            get => this.selectedAvailableOrderType;
            set
            {
                this.selectedAvailableOrderType = value;
                this.TxtSchl = this.selectedAvailableOrderType?.KeyField;
            }
        }

        public ObservableCollection<IText> TurnusList { get; set; }

        /// <summary>
        /// Picking a schedule stores its key in Turnus and switches the date editors to match it.
        /// </summary>
        public IText SelectedTurnus
        {
            get => this.selectedTurnus;
            set
            {
                this.selectedTurnus = value;
                if (this.selectedTurnus != null)
                {
                    this.Turnus = this.selectedTurnus.KeyField;

                    // The key's first letter decides the editors: a key starting with "e" hides
                    // the date range, one starting with "n" hides the date edit, and any other key
                    // shows both; the key must not be null.
                    this.IsDateRangeVisible = !this.Turnus.StartsWith("e");
                    this.IsDateEditVisible = !this.Turnus.StartsWith("n");
                }
                else
                {
                    // With no schedule selected both editors are hidden, but Turnus keeps its
                    // previous value.
                    this.IsDateRangeVisible = false;
                    this.IsDateEditVisible = false;
                }
                this.DateMin = DateTime.Today;
                // A Beginn equal to DateTime.MinValue counts as unset and becomes null so the date
                // editor shows empty.
                if (this.Beginn == DateTime.MinValue)
                {
                    this.Beginn = null;
                }
            }
        }

        /// <summary>
        /// Raises a change notification on every set, even when the value does not change.
        /// </summary>
        public bool IsDateRangeVisible
        {
            get => this.isDateRangeVisible;
            set
            {
                this.isDateRangeVisible = value;
                this.RaisePropertyChanged(() => IsDateRangeVisible);
            }
        }

        public bool IsDateEditVisible
        {
            get => this.isDateEditVisible;
            set
            {
                this.isDateEditVisible = value;
                this.RaisePropertyChanged(() => IsDateEditVisible);
            }
        }

        /// <summary>
        /// Entry point for the gross amount: a changed value triggers recalculation of discount,
        /// Betrag and VAT.
        /// </summary>
        public decimal? OrderGroupBrutto
        {
            get { return this.Brutto; }
            set
            {
                if (this.Brutto != value)
                {
                    this.Brutto = value;
                    this.CalculateAndUpdateAmounts();
                }
            }
        }

        /// <summary>
        /// Entry point for the amount: a changed value triggers VAT recalculation; when
        /// isSkontoVisible is true, the recalculation replaces Betrag with Brutto minus Skontoabs.
        /// </summary>
        public decimal? betrag
        {
            get { return this.Betrag; }
            set
            {
                if (this.Betrag != value)
                {
                    this.Betrag = value;
                    this.CalculateAndUpdateAmounts();
                }
            }
        }

        public decimal? OrderGroupSkontopro
        {
            get { return this.Skontopro; }
            set
            {
                // Only rates from 0 up to but not including 100 are accepted; a null value fails
                // this test, because lifted comparisons with null are false, so it is ignored.
                if (this.Skontopro != value && 0 <= value && value < 100)
                {
                    this.Skontopro = value;
                    this.CalculateAndUpdateAmounts();
                }
            }
        }

        /// <summary>
        /// Setting an absolute discount also derives the discount percentage from Brutto; value and
        /// Brutto must both have values and Brutto must not be zero.
        /// </summary>
        public decimal? OrderGroupSkontoabs
        {
            get { return this.Skontoabs; }
            set
            {
                // Percentage rounded to two decimals, e.g. value 2.38 with Brutto 119 gives 238 /
                // 119 = 2.00.
                decimal dSkontoPro = Math.Round((value.Value * 100) / this.Brutto.Value, 2);
                // The change is kept only if the derived percentage lies from 0 up to but not
                // including 100, the same range OrderGroupSkontopro enforces.
                if (this.Skontoabs != value && dSkontoPro >= 0 && dSkontoPro < 100)
                {
                    this.Skontoabs = value;
                    this.Skontopro = dSkontoPro;
                    this.CalculateAndUpdateAmounts();
                }
            }
        }

        public decimal? OrderGroupMwStpro
        {
            get { return this.Mwstpro; }
            set
            {
                // Same range rule as OrderGroupSkontopro: from 0 up to but not including 100, with
                // null ignored.
                if (this.Mwstpro != value && 0 <= value && value < 100)
                {
                    this.Mwstpro = value;
                    this.CalculateAndUpdateAmounts();
                }
            }
        }
        /// <summary>
        /// The setter raises no notification itself; CalculateAndUpdateAmounts raises it for this
        /// property after assigning it.
        /// </summary>
        public decimal? BetragOhneMwSt
        {
            get => betragOhneMwSt;
            set
            {
                if (this.betragOhneMwSt != value)
                {
                    this.betragOhneMwSt = value;
                }
            }
        }

        public string VerwSchlText
        {
            get => this.verwSchlText;
            set
            {
                if (this.verwSchlText != value)
                {
                    this.verwSchlText = value;
                    this.RaisePropertyChanged(() => VerwSchlText);
                }
            }
        }

        /// <summary>
        /// Display text for the current Turnus, taken from the text list fetched with
        /// GetByNr(10000, 5).
        /// </summary>
        public string TurnusText
        {
            get
            {
                var objText = IoC.Get<ITextService>();
                var list = objText.GetByNr(10000, 5);
                string result = string.Empty;
                // The first entry's text is the fallback, and an entry whose KeyField equals
                // Turnus replaces it.
                foreach (var item in list)
                {
                    if (string.IsNullOrEmpty(result))
                    {
                        result = item.TextValue;
                    }
                    result = item.KeyField == this.Turnus ? item.TextValue : result;
                }
                // Drops the first three characters, then brackets and spaces; "ab (cd)" becomes
                // "(cd)" after Substring(3), then "cd". The chosen text must be at least three
                // characters long.
                result = result.Substring(3).Trim(')').Trim('(').Trim();
                return result;
            }
        }

        /// <summary>
        /// Next due date from Beginn; returns null unless Beginn is set and not default, Turnus
        /// starts with a digit, Chk_Beginn is true and Beginn is before today.
        /// </summary>
        public DateTime? Faellig
        {
            get
            {
                int num = 0;
                // A Turnus starting with a digit supplies its first two characters as the number
                // passed to CalcFaellig, so it needs at least two characters, both digits; e.g.
                // "03x" gives 3.
                if (!string.IsNullOrEmpty(this.Turnus) && char.IsDigit(this.Turnus[0]))
                {
                    num = int.Parse(this.Turnus.Substring(0, 2));
                }
                if (this.Beginn != null && this.Beginn != default(DateTime))
                {
                    DateTime? beginn = this.Beginn;
                    var defDate = beginn.Value;
                    if (0 < num)
                    {
                        if ((this.Chk_Beginn.Value) && (defDate < DateTime.Today))
                        {
                            // Steps the date forward through IVZCalculationHelper.CalcFaellig with
                            // that number until it reaches today or later; the result comes back
                            // through the ref argument.
                            do
                            {
                                DateTime tempDate = defDate.AddDays(0);
                                IVZCalculationHelper.CalcFaellig(defDate, num, ref tempDate);
                                defDate = tempDate.AddDays(0);
                            }
                            while (defDate < DateTime.Today);
                            // The first computed date on or after today; when Beginn is already
                            // today or later, or Chk_Beginn is false, the getter falls through to
                            // null.
                            return defDate;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Concatenation of Zweck1-14
        /// </summary>
        public string Purpose
        {
            get
            {
                // Returns the cached text until a Zweck setter or InitFromModel clears it.
                if (this.purpose != null)
                {
                    return this.purpose;
                }

                // Starting from null means the result stays null when every line is empty; lines
                // are joined with no separator, so Zweck1 "A" and Zweck3 "B" give "AB".
                string result = null;

                if (!string.IsNullOrEmpty(Zweck1))
                {
                    result += Zweck1;
                }
                if (!string.IsNullOrEmpty(Zweck2))
                {
                    result += Zweck2;
                }
                if (!string.IsNullOrEmpty(Zweck3))
                {
                    result += Zweck3;
                }
                if (!string.IsNullOrEmpty(Zweck4))
                {
                    result += Zweck4;
                }
                if (!string.IsNullOrEmpty(Zweck5))
                {
                    result += Zweck5;
                }
                if (!string.IsNullOrEmpty(Zweck6))
                {
                    result += Zweck6;
                }
                if (!string.IsNullOrEmpty(Zweck7))
                {
                    result += Zweck7;
                }
                if (!string.IsNullOrEmpty(Zweck8))
                {
                    result += Zweck8;
                }
                if (!string.IsNullOrEmpty(Zweck9))
                {
                    result += Zweck9;
                }
                if (!string.IsNullOrEmpty(Zweck10))
                {
                    result += Zweck10;
                }
                if (!string.IsNullOrEmpty(Zweck11))
                {
                    result += Zweck11;
                }
                if (!string.IsNullOrEmpty(Zweck12))
                {
                    result += Zweck12;
                }
                if (!string.IsNullOrEmpty(Zweck13))
                {
                    result += Zweck13;
                }
                if (!string.IsNullOrEmpty(Zweck14))
                {
                    result += Zweck14;
                }

                // A null result is cached as null as well, so an all-empty purpose is recomputed
                // on each read.
                this.purpose = result;
                return this.purpose;
            }
        }

        public ObservableCollection<string> AliasList
        {
            get
            {
                // Direct cast: Parent must be an OrderGroupEditorViewModel, and the parent's own
                // collection is returned.
                var par = (OrderGroupEditorViewModel)this.Parent;
                return par.ApplicantAccountAlias;
            }
        }

        public string SelectedAlias
        {
            get
            {
                return AAlias;
            }
            set
            {
                AAlias = value;
            }
        }

        /// <summary>
        /// These flags use Set, which raises a change notification when the value is assigned.
        /// </summary>
        public bool IsKategoryVisible
        {
            get => this.isKategoryVisible;
            set => Set(ref this.isKategoryVisible, value);
        }

        public bool IsAbwKndVisible
        {
            get => this.isAbwKndVisisble;
            set => Set(ref this.isAbwKndVisisble, value);
        }

        public bool IsFibuVisible
        {
            get => this.isFibuVisible;
            set => Set(ref this.isFibuVisible, value);
        }

        public bool IsSkontoVisible
        {
            get => this.isSkontoVisible;
            set => Set(ref this.isSkontoVisible, value);
        }

        public bool IsBelegNrVisible
        {
            get => this.isBelegNrVisible;
            set => Set(ref this.isBelegNrVisible, value);
        }
        #endregion

        public OrderGroupItemViewModel()
        {
        }

        /// <summary>
        /// Checks the key for new records, optionally creates a missing category, writes the model
        /// through IOrderGroupService, and only then lets the base class finish the save.
        /// </summary>
        public override bool Save(bool closeAfterSave)
        {
            var svc = IoC.Get<IOrderGroupService>();

            if (IsNew)
            {
                // A new record must not reuse an existing number; this lookup uses Nr.Value, so Nr
                // must have a value by now.
                if (svc.GetByPK(this.Nr.Value) != null)
                {
                    IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Grp_OrderGroupAlreadyExists, Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                    return false;
                }

                // A number of 0 is rejected as missing.
                if (this.Nr == 0)
                {
                    IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Grp_OrderGroupIDMissing, Captions.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                    return false;
                }
            }

            // A category and subcategory pair that does not exist is created only if the user
            // answers Yes; on No the save goes on with the pair as it is.
            if (!string.IsNullOrEmpty(Kategorie))
            {
                var category = (this.Parent as OrderGroupEditorViewModel).categoryService.GetByPK(Kategorie, UKategorie);
                if (category == null)
                {
                    if (IoC.Get<IMainWindowViewModel>().ShowMessageBox(Captions.Ums_CreateNewCategory, Captions.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                    {
                        category = (this.Parent as OrderGroupEditorViewModel).categoryService.Create();
                        category.Kategorie = Kategorie;
                        category.UKategorie = UKategorie;
                        (this.Parent as OrderGroupEditorViewModel).categoryService.UpdateCat(category);
                    }
                }
            }

            // A failed update shows the database error and stops before the base save, so the item
            // stays open.
            if (!svc.Update(this.DataStore.Model))
            {
                IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                return false;
            }

            return base.Save(closeAfterSave);
        }

        /// <summary>
        /// Derives discount, net amount and VAT from Brutto, Skontopro, Betrag and Mwstpro, all of
        /// which must have values when they are read.
        /// </summary>
        private void CalculateAndUpdateAmounts()
        {
            if (this.isSkontoVisible)
            {
                // With Brutto 119 and Skontopro 2, Skontoabs is 119 * 2 * 0.01 = 2.38 and Betrag
                // becomes 116.62.
                Skontoabs = Math.Round(Skontopro.Value * Brutto.Value * (decimal).01, 2);
                Betrag = Brutto - Skontoabs;
            }

            // VAT is taken out of a gross amount: 116.62 / (100 + 19) * 19 = 18.62, leaving
            // BetragOhneMwSt at 98.00.
            Mwstabs = Math.Round(Betrag.Value / (100 + Mwstpro.Value) * Mwstpro.Value, 2);
            BetragOhneMwSt = Betrag - Mwstabs;

            // The values were written through the model-backed properties, so the wrapper and
            // derived properties the screen binds to are announced here.
            this.RaisePropertyChanged(() => this.OrderGroupSkontoabs); // UI updates required!
            this.RaisePropertyChanged(() => this.OrderGroupSkontopro); // UI updates required!
            this.RaisePropertyChanged(() => this.Mwstabs); // UI updates required!
            this.RaisePropertyChanged(() => this.BetragOhneMwSt); // UI updates required!
            this.RaisePropertyChanged(() => this.Betrag);
        }

        /// <summary>
        /// The order matters: the base call loads the model first, the lookups then read the
        /// parent's lists, and the dirty flag is cleared last.
        /// </summary>
        public override void InitFromModel(IOrderGroup model)
        {
            base.InitFromModel(model);
            // Drops any Purpose text cached from a model loaded earlier.
            this.purpose = null;

            // The number is unchanged here, so the OrderGroupId setter does not reload.
            this.OrderGroupId = this.Nr.Value;

            // The category list is shared with the parent, while the lists below are copied into
            // new collections, so items this view adds are not added to the parent's lists.
            this.CategoryList = (this.Parent as OrderGroupEditorViewModel).Categories;
            this.SelectedCategory = this.Kategorie;
            this.SelectedSubCategory = this.UKategorie;
            this.SelectedAlias = this.AAlias;

            this.End2EndRefs = new ObservableCollection<string>();
            this.End2EndRefs.AddRange((this.Parent as OrderGroupEditorViewModel).End2EndRefs);
            // Passing the stored value through the editable setters adds it to the choices if the
            // parent's list lacks it.
            this.End2EndRef = Referenz;

            this.Purposes = new ObservableCollection<string>();
            this.Purposes.AddRange((this.Parent as OrderGroupEditorViewModel).Purposes);
            this.Purpose1 = Zweck1;
            this.Purpose2 = Zweck2;
            this.Purpose3 = Zweck3;
            this.Purpose4 = Zweck4;

            this.TurnusList = new ObservableCollection<IText>();
            this.TurnusList.AddRange((this.Parent as OrderGroupEditorViewModel).TurnusList);
            // Finding the schedule by key also sets the date-editor visibility and DateMin through
            // SelectedTurnus.
            this.SelectedTurnus = this.TurnusList.FirstOrDefault(x => x.KeyField == this.Turnus);

            this.OrderTypes = new ObservableCollection<IText>();
            this.OrderTypes.AddRange((this.Parent as OrderGroupEditorViewModel).OrderTypes);

            this.AvailableOrderTypes = new ObservableCollection<IText>();
            // The reduced list takes the first seven order types and drops the one keyed "18".
            this.AvailableOrderTypes.AddRange(this.OrderTypes.Take(7).Where(x => x.KeyField != "18"));

            // Both selectors are matched by key; when TxtSchl matches neither, they set it to
            // null.
            this.SelectedOrderType = this.OrderTypes.FirstOrDefault(x => x.KeyField == this.TxtSchl);
            this.SelectedAvailableOrderType = this.AvailableOrderTypes.FirstOrDefault(x => x.KeyField == this.TxtSchl);

            // The parent's PurposeCodes instance is shared; selecting by VerwSchl writes the key
            // back, or an empty string if nothing matches.
            this.PurposeCodes = (this.Parent as OrderGroupEditorViewModel).PurposeCodes;
            this.SelectedPurposeCode = this.PurposeCodes.FirstOrDefault(x => x.KeyField == VerwSchl);
            this.DateMin = DateTime.Today;

            if (this.Beginn == DateTime.MinValue)
            {
                this.Beginn = null;
            }

            // Fills the derived amounts for the freshly loaded values.
            this.CalculateAndUpdateAmounts();

            // The setters above run through DataStore.SetData; clearing IsDirty afterwards makes
            // the freshly loaded item count as unchanged.
            DataStore.IsDirty = false;
        }

        /// <summary>
        /// Reloads this item for the current Nr and notifies every property so the whole screen
        /// refreshes.
        /// </summary>
        private void Update()
        {
            var svc = IoC.Get<IOrderGroupService>();

            // With no number a new model is created through the service; otherwise the stored one
            // is fetched, and nothing happens if it is not found.
            var model = this.Nr == null ? svc.Create() : svc.GetByPK(this.Nr.Value);

            if (model != null)
            {
                // initialize object with values from db
                this.InitFromModel(model);

                // Raises a change notification for each public property by name, since
                // InitFromModel replaced all the lists and selections at once.
                foreach (var prop in GetType().GetProperties())
                {
                    string propertyName = prop.Name;

                    var pInfo = this.GetType().GetProperty(propertyName);

                    if (pInfo != null)
                    {
                        RaisePropertyChanged(propertyName);
                    }
                }
            }
        }
    }
}
