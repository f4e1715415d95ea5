/*
 * Wraps an IDashboardJob model held in DataStore for display as one row of the dashboard job list.
 * Each property reads straight from DataStore.Model and returns null while no model is set. Each
 * setter writes through DataStore.SetData only when a model exists and the new value differs from
 * the current one. WkzAsCaption derives a display caption from WKZ, and Job exposes the model's
 * job object read-only.
 */
using Caliburn.Micro;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.ViewModels.Base;
using System;

namespace ProfiCash.ViewModels.Dashboard
{
    [IoCRegistration(typeof(IDashboardJobItemViewModel), IoCInstantiationType.Factory)]
    public class DashboardJobItemViewModel : BaseItemViewModel<IDashboardJob>, IDashboardJobItemViewModel
    {
        #region properties

        /// <summary>
        /// Gets/Sets the jobnumber
        /// </summary>
        public int? JobNr
        {
            get
            {
                // The null-conditional read makes the property null instead of throwing when no
                // model is attached.
                return DataStore.Model?.JobNr;
            }
            set
            {
                // Without a model the assigned value is dropped; nothing is kept here to apply
                // later.
                if (DataStore.Model != null)
                {
                    // Object.Equals compares the boxed values, so null against null, or 5 against
                    // 5, counts as unchanged and SetData is not called.
                    if (!Object.Equals(DataStore.Model?.JobNr, value))
                    {
                        // The lambda names the model property to write, so the write goes through
                        // DataStore.SetData rather than assigning the model directly.
                        DataStore.SetData<int>(this, () => DataStore.Model.JobNr, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the Alias
        /// </summary>
        public string Alias
        {
            get
            {
                return DataStore.Model?.Alias;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.Alias, value))
                    {
                        // Same guard as JobNr: no write without a model and none when the string
                        // is equal, including null against null.
                        DataStore.SetData<string>(this, () => DataStore.Model.Alias, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the SumUeb
        /// </summary>
        public decimal? SumUeb
        {
            get
            {
                return DataStore.Model?.SumUeb;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.SumUeb, value))
                    {
                        // SumUeb and SumLast follow the same pattern with decimal values; an equal
                        // amount such as 10.00 against 10.00 causes no write.
                        DataStore.SetData<decimal>(this, () => DataStore.Model.SumUeb, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the SumLast
        /// </summary>
        public decimal? SumLast
        {
            get
            {
                return DataStore.Model?.SumLast;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.SumLast, value))
                    {
                        DataStore.SetData<decimal>(this, () => DataStore.Model.SumLast, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the IBAN
        /// </summary>
        public string IBAN
        {
            get
            {
                return DataStore.Model?.IBAN;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.IBAN, value))
                    {
                        DataStore.SetData<string>(this, () => DataStore.Model.IBAN, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the Faellig
        /// </summary>
        public DateTime? Faellig
        {
            get
            {
                return DataStore.Model?.Faellig;
            }
            set
            {
                if (DataStore.Model != null)
                {
                    if (!Object.Equals(DataStore.Model?.Faellig, value))
                    {
                        // A null or unchanged date causes no write when equal to the stored value.
                        DataStore.SetData<DateTime>(this, () => DataStore.Model.Faellig, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the WKZ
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
                        DataStore.SetData<string>(this, () => DataStore.Model.WKZ, value);
                    }
                }
            }
        }

        public string WkzAsCaption
        {
            get
            {
                // Returns the EUR caption only when WKZ is exactly "1"; null, empty or any other
                // code gives null, so "1" yields Captions.EUR while "EUR" yields null.
                if (string.IsNullOrEmpty(WKZ) || WKZ != "1")
                {
                    return null;
                }

                return Captions.EUR;
            }
        }

        /// <summary>
        /// Gets the job
        /// </summary>
        public IJobs Job
        {
            get
            {
                // Read-only: there is no setter, so the job changes only when the underlying model
                // changes.
                return DataStore.Model?.Job;
            }
        }

        #endregion properties
    }
}
