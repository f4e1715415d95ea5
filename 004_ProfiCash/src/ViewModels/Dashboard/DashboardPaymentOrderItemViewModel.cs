/*
 * Wraps an IDashboardPaymentOrder model from DataStore as one row in a dashboard list of payment
 * orders. Properties pass through to the model with the same guards as the other dashboard item
 * view models. Reads return null while no model is set, and writes go through DataStore.SetData
 * only when a model exists and the value changed. Typ is the one derived value, looked up once
 * from TxtSchl through ITextService and cached in orderType. PaymentOrder exposes the underlying
 * order read-only.
 */
using Caliburn.Micro;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.ViewModels.Base;
using System;

namespace ProfiCash.ViewModels.Dashboard
{
    [IoCRegistration(typeof(IDashboardPaymentOrderItemViewModel), IoCInstantiationType.Factory)]
    public class DashboardPaymentOrderItemViewModel : BaseItemViewModel<IDashboardPaymentOrder>, IDashboardPaymentOrderItemViewModel
    {
        /// <summary>
        /// Cache for Typ; null means the lookup has not yet produced a value.
        /// </summary>
        string orderType;

        /// <summary>
        /// Gets/Sets the OriginAccountID
        /// </summary>
        public string AAlias
        {
            get
            {
                // Null while no model is attached.
                return DataStore.Model?.AAlias;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // Object.Equals on the boxed values treats null against null as unchanged, so
                    // no write is made.
                    if (!Object.Equals(DataStore.Model?.AAlias, value))
                    {
                        // The lambda names the model property that DataStore.SetData writes.
                        DataStore.SetData<string>(this, () => DataStore.Model.AAlias, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the DestAccountName
        /// </summary>
        public string EName
        {
            get
            {
                return DataStore.Model?.EName;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.EName, value))
                    {
                        // Without a model the assigned name is dropped.
                        DataStore.SetData<string>(this, () => DataStore.Model.EName, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CurrencyID
        /// </summary>
        public string WKZ
        {
            get
            {
                return DataStore.Model?.WKZ;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.WKZ, value))
                    {
                        // Same guard as the other string setters: no write for an equal currency
                        // code.
                        DataStore.SetData<string>(this, () => DataStore.Model.WKZ, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the Amount
        /// </summary>
        public decimal? Betrag
        {
            get
            {
                return DataStore.Model?.Betrag;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    // Compares against DataStore.Model.Betrag without the null-conditional; the
                    // model is already known to be non-null here, so the result matches the other
                    // setters.
                    if (Object.Equals(DataStore.Model.Betrag, value) == false)
                    {
                        DataStore.SetData<decimal>(this, () => DataStore.Model.Betrag, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the DueDate
        /// </summary>
        public DateTime? faellig
        {
            // faellig and DueDate are separate model properties with separate setters; writing one
            // does not change the other.
            get
            {
                return DataStore.Model?.faellig;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.faellig, value))
                    {
                        DataStore.SetData<DateTime>(this, () => DataStore.Model.faellig, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the text key
        /// </summary>
        public string TxtSchl
        {
            get
            {
                return DataStore.Model?.TxtSchl;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.TxtSchl, value))
                    {
                        DataStore.SetData<string>(this, () => DataStore.Model.TxtSchl, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the OrderType
        /// </summary>
        public string Typ
        {
            get
            {
                //intentionally, orderTypeProperty does not provide notification because value is fixed anyways
                if (orderType == null)
                {
                    // The service is resolved from the container only on the first read that finds
                    // the cache empty.
                    ITextService textService = IoC.Get<ITextService>();
                    // TxtSchl is read at this moment, so a TxtSchl set afterwards does not change
                    // a Typ already cached; with no model a null key is passed.
                    orderType = textService.GetOrderTypeByTxtKey(this.TxtSchl);
                }

                // If the lookup returned null, the cache stays empty and the next read asks the
                // service again.
                return orderType;
            }
        }

        /// <summary>
        /// Gets/Sets the DueDate
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return DataStore.Model?.DueDate;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.DueDate, value))
                    {
                        DataStore.SetData<DateTime>(this, () => DataStore.Model.DueDate, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the TypeAbbreviation
        /// </summary>
        public string TypeAbbreviation
        {
            get
            {
                return DataStore.Model?.TypeAbbreviation;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.TypeAbbreviation, value))
                    {
                        // Same guard as the other string setters: a write only happens with a
                        // model and a changed value.
                        DataStore.SetData<string>(this, () => DataStore.Model.TypeAbbreviation, value);
                    }
                }
            }
        }

        /// <summary>
        /// Read-only access to the payment order behind this row.
        /// </summary>
        public IPaymentOrder PaymentOrder
        {
            get
            {
                // Null while no model is attached.
                return DataStore.Model?.PaymentOrder;
            }
        }
    }
}
