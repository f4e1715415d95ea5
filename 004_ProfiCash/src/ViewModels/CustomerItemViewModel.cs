/*
 * Exposes one customer record to the view layer as bindable properties, each reading from and
 * writing to the ICustomer held in the inherited DataStore.Model. Getters pass the model value
 * straight through and yield null while no model is loaded. Setters ignore writes when no model is
 * loaded or when the value is unchanged. Otherwise they hand the new value to DataStore.SetData,
 * together with an expression naming the model property. Two properties are derived rather than
 * stored: Anschrift joins the two address lines, and GroupNrAndName turns the Gruppe number into a
 * label fetched from the order group service and cached until Gruppe changes.
 */
using System;
using System.Linq.Expressions;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;

namespace ProfiCash.ViewModels
{
    [IoCRegistration(typeof(ICustomerItemViewModel), IoCInstantiationType.Instance)]
    public class CustomerItemViewModel : Base.BaseItemViewModel<ICustomer>, ICustomerItemViewModel
    {
        #region Constructor

        /// <summary>
        /// Performs no setup; all state lives in the inherited DataStore, so the properties below
        /// must tolerate DataStore.Model being null.
        /// </summary>
        public CustomerItemViewModel()
        {
        }

        #endregion

        #region Property - Alias

        public String Alias
        {
            get
            {
                // The null-conditional read yields null instead of throwing while no customer is
                // loaded.
                return DataStore.Model?.Alias;
            }
            set
            {
                // Writes are dropped silently while no model is loaded, and the Equals check skips
                // SetData when nothing changes, e.g. assigning "Smith" over a stored "Smith" does
                // nothing.
                if (DataStore.Model != null && !Equals(DataStore.Model?.Alias, value))
                {
                    // The lambda names the model property for SetData instead of assigning it
                    // here; the other stored properties repeat this pattern.
                    DataStore.SetData(this, () => DataStore.Model.Alias, value);
                }
            }
        }

        #endregion

        #region Property - Name

        public String Name
        {
            get
            {
                return DataStore.Model?.Name;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Name, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Name, value);
                }
            }
        }

        #endregion

        #region Property - Zusatz

        public String Zusatz
        {
            get
            {
                return DataStore.Model?.Zusatz;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zusatz, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zusatz, value);
                }
            }
        }

        #endregion

        #region Property - Addr1

        public String Addr1
        {
            get
            {
                return DataStore.Model?.Addr1;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Addr1, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Addr1, value);
                }
            }
        }

        #endregion

        #region Property - Addr2

        public String Addr2
        {
            get
            {
                return DataStore.Model?.Addr2;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Addr2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Addr2, value);
                }
            }
        }

        #endregion

        #region Property - Kndnr

        public String Kndnr
        {
            get
            {
                return DataStore.Model?.Kndnr;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Kndnr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Kndnr, value);
                }
            }
        }

        #endregion

        #region Property - Fibu

        public String Fibu
        {
            get
            {
                return DataStore.Model?.Fibu;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Fibu, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Fibu, value);
                }
            }
        }

        #endregion

        #region Property - StKnd

        public Boolean? StKnd
        {
            get
            {
                return DataStore.Model?.StKnd;
            }
            set
            {
                // Object.Equals on the nullable values treats null and null as equal, so setting
                // null over a null StKnd is skipped, while null over false is passed on.
                if (DataStore.Model != null && !Equals(DataStore.Model.StKnd, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.StKnd, value);
                }
            }
        }

        #endregion

        #region Property - LS

        public Boolean? LS
        {
            get
            {
                return DataStore.Model?.LS;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.LS, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LS, value);
                }
            }
        }

        #endregion

        #region Property - Skonto

        public Decimal? Skonto
        {
            get
            {
                return DataStore.Model?.Skonto;
            }
            set
            {
                // Decimal equality compares numeric value and ignores scale, so 2.0 assigned over
                // a stored 2.00 counts as unchanged and is not written.
                if (DataStore.Model != null && !Equals(DataStore.Model.Skonto, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Skonto, value);
                }
            }
        }

        #endregion

        #region Property - Zweck

        public String Zweck
        {
            get
            {
                return DataStore.Model?.Zweck;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck, value);
                }
            }
        }

        #endregion

        #region Property - Zweck2

        public String Zweck2
        {
            get
            {
                return DataStore.Model?.Zweck2;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck2, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck2, value);
                }
            }
        }

        #endregion

        #region Property - Zweck3

        public String Zweck3
        {
            get
            {
                return DataStore.Model?.Zweck3;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck3, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck3, value);
                }
            }
        }

        #endregion

        #region Property - Zweck4

        public String Zweck4
        {
            get
            {
                return DataStore.Model?.Zweck4;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Zweck4, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Zweck4, value);
                }
            }
        }

        #endregion

        #region Property - Gruppe

        /// <summary>
        /// GroupNrAndName caches its label from this value and resolves it again once Gruppe
        /// differs from the value the label was resolved for.
        /// </summary>
        public Int32? Gruppe
        {
            get
            {
                return DataStore.Model?.Gruppe;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.Gruppe, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Gruppe, value);
                }
            }
        }

        #endregion

        #region Property - Kategorie

        public String Kategorie
        {
            get
            {
                return DataStore.Model?.Kategorie;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Kategorie, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Kategorie, value);
                }
            }
        }

        #endregion

        #region Property - UKategorie

        public String UKategorie
        {
            get
            {
                return DataStore.Model?.UKategorie;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.UKategorie, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.UKategorie, value);
                }
            }
        }

        #endregion

        #region Property - ZahlgsZiel

        public Int32? ZahlgsZiel
        {
            get
            {
                return DataStore.Model?.ZahlgsZiel;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model.ZahlgsZiel, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ZahlgsZiel, value);
                }
            }
        }

        #endregion

        #region Property - Referenz

        public String Referenz
        {
            get
            {
                return DataStore.Model?.Referenz;
            }
            set
            {
                if (DataStore.Model != null && !Equals(DataStore.Model?.Referenz, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Referenz, value);
                }
            }
        }

        #endregion

        #region Property - Anschrift

        public String Anschrift
        {
            get
            {
                // Joins the two address lines with no separator; string concatenation treats a
                // null part as empty, e.g. "Main St" plus a null Addr2 gives "Main St".
                return DataStore.Model.Addr1 + DataStore.Model.Addr2;
            }
            set
            {
              
            }
        }
        #endregion

        #region Property - Group

        /// <summary>
        /// Cached label for GroupNrAndName; null or empty means nothing usable is cached and the
        /// next read resolves it again.
        /// </summary>
        private String _groupNrAndName;

        /// <summary>
        /// Group number the cached GroupNrAndName label was resolved for.
        /// </summary>
        private Int32? _groupNrAndNameGruppe;

        /// <summary>
        /// Read-only label derived from Gruppe; it has no setter and is never written back to the
        /// model.
        /// </summary>
        public String GroupNrAndName
        {
            get
            {
                // Resolves again when the cache is empty or Gruppe has moved on; because a null or
                // empty lookup result leaves the cache empty, a group that is not found triggers a
                // new service call on every read.
                if (String.IsNullOrEmpty(_groupNrAndName) || !Equals(_groupNrAndNameGruppe, Gruppe))
                {
                    // Stored before resolving so the comparison above refers to the number this
                    // label belongs to.
                    _groupNrAndNameGruppe = Gruppe;
                    // Only positive numbers are looked up, e.g. Gruppe 7 queries the service for
                    // key 7.
                    if (Gruppe!=null && Gruppe.HasValue && Gruppe.Value > 0)
                    {
                        // The service is resolved from the Caliburn.Micro container at each lookup
                        // rather than held in a field.
                        IOrderGroupService groupService = Caliburn.Micro.IoC.Get<IOrderGroupService>();
                        // The found group's NrAndName becomes the label; when GetByPK returns null
                        // the label stays null.
                        _groupNrAndName = groupService.GetByPK(Gruppe.Value)?.NrAndName;
                    }
                    else
                    {
                        // Null, zero and negative numbers are shown as plain text: null stays
                        // null, 0 becomes "0" and -2 becomes "-2", and these non-empty texts stay
                        // cached.
                        _groupNrAndName = Gruppe?.ToString();
                    }
                }
                return _groupNrAndName;
            }
        }

        #endregion

    }
}
