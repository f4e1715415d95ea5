/*
 * Item view model that exposes the fields of a dashboard foreign payment order, held in
 * DataStore.Model, for binding. Each getter reads through a null-conditional, so it yields null
 * while no model is set. Each setter does nothing without a model and calls DataStore.SetData only
 * when the value actually differs, so assigning the current value does not go through the store.
 * PaymentOrder is exposed read-only.
 */
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.ViewModels.Base;
using System;

namespace ProfiCash.ViewModels.Dashboard
{
    [IoCRegistration(typeof(IDashboardForeignPaymentOrderItemViewModel), IoCInstantiationType.PerRequest)]
    public class DashboardForeignPaymentOrderItemViewModel : BaseItemViewModel<IDashboardForeignPaymentOrder>, IDashboardForeignPaymentOrderItemViewModel
    {
        #region Constructor

        public DashboardForeignPaymentOrderItemViewModel()
        {
        }

        #endregion Constructor

        #region Public Properties

        public string AAlias
        {
            get { return DataStore.Model?.AAlias; }
            set
            {
                if (DataStore.Model != null)
                {
                    // The static Equals compares values and handles null on either side, so
                    // setting null over null is skipped.
                    if (!Equals(DataStore.Model?.AAlias, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.AAlias, value);
                    }
                }
            }
        }

        public string EName
        {
            get { return DataStore.Model?.EName; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.EName, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.EName, value);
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

        public decimal? Betrag
        {
            get { return DataStore.Model?.Betrag; }
            set
            {
                // Same guards as the other setters, written as one condition; decimal? values
                // compare by value, so 5.0 over 5.0 is skipped.
                if (DataStore.Model != null && !Equals(DataStore.Model.Betrag, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Betrag, value);
                }
            }
        }

        /// <summary>
        /// faellig and DueDate map to two separate model members, and setting one does not touch
        /// the other.
        /// </summary>
        public DateTime? faellig
        {
            get { return DataStore.Model?.faellig; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.faellig, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.faellig, value);
                    }
                }
            }
        }

        public DateTime? DueDate
        {
            get { return DataStore.Model?.DueDate; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.DueDate, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.DueDate, value);
                    }
                }
            }
        }

        public string TypeAbbreviation
        {
            get { return DataStore.Model?.TypeAbbreviation; }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Equals(DataStore.Model?.TypeAbbreviation, value))
                    {
                        DataStore.SetData(this, () => DataStore.Model.TypeAbbreviation, value);
                    }
                }
            }
        }

        /// <summary>
        /// Read-only pass-through with no setter, so it is never routed through SetData; it is null
        /// when no model is set.
        /// </summary>
        public IForeignOrders PaymentOrder => DataStore.Model?.PaymentOrder;

        #endregion Public Properties
    }
}
