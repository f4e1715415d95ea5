/*
 * Wraps one ICustomerAccount model as a bindable item with the same pattern for every field.
 * Getters read DataStore.Model, and setters write changed values through DataStore.SetData. The
 * class adds no lookup, event or save logic of its own and is declared as an IDragableItem.
 */
using System.Windows;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using ProfiCash.Views;
using System;

namespace ProfiCash.ViewModels
{
    public class CustomerAccountItemViewModel : BaseItemViewModel<ICustomerAccount>, ICustomerAccountItemViewModel, IDragableItem
    {
        public CustomerAccountItemViewModel() { }

        /// <summary>
        /// While DataStore.Model is null, every getter in this class returns null and every setter
        /// ignores its value.
        /// </summary>
        public string Alias
        {
            get => DataStore.Model?.Alias;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.Alias, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Alias, value);
                }
            }
        }

        /// <summary>
        /// object.Equals compares the boxed nullable values. Two nulls count as equal, so setting
        /// the same BLZ again, or null over null, causes no SetData call.
        /// </summary>
        public int? BLZ
        {
            get => DataStore.Model?.BLZ;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.BLZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.BLZ, value);
                }
            }
        }
        /// <summary>
        /// KtoNr is held as a long rather than an int, so values above 2,147,483,647 fit.
        /// </summary>
        public long? KtoNr
        {
            get => DataStore.Model?.KtoNr;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.KtoNr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.KtoNr, value);
                }
            }
        }

        public int? Nr
        {
            get => DataStore.Model?.Nr;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.Nr, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Nr, value);
                }
            }
        }

        /// <summary>
        /// LS has three states: true, false, or null when nothing is stored or no model is loaded.
        /// </summary>
        public bool? LS
        {
            get => DataStore.Model?.LS;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.LS, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.LS, value);
                }
            }
        }

        public string Bezeichng
        {
            get => DataStore.Model?.Bezeichng;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.Bezeichng, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Bezeichng, value);
                }
            }
        }
        /// <summary>
        /// IBAN and IBAN_ok are separate stored values. Setting IBAN here does not change IBAN_ok,
        /// and IBAN is not checked before it is written.
        /// </summary>
        public string IBAN
        {
            get => DataStore.Model?.IBAN;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.IBAN, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.IBAN, value);
                }
            }
        }

        public string ISOLKZ
        {
            get => DataStore.Model?.ISOLKZ;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.ISOLKZ, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.ISOLKZ, value);
                }
            }
        }
        public string Swift
        {
            get => DataStore.Model?.Swift;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model?.Swift, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.Swift, value);
                }
            }
        }

        /// <summary>
        /// Like LS, this flag can be null as well as true or false. Nothing in this class sets it
        /// from the IBAN value.
        /// </summary>
        public bool? IBAN_ok
        {
            get => DataStore.Model?.IBAN_ok;
            set
            {
                if (DataStore.Model != null && !object.Equals(DataStore.Model.IBAN_ok, value))
                {
                    DataStore.SetData(this, () => DataStore.Model.IBAN_ok, value);
                }
            }
        }
    }
}
