/*
 * Holds one row of the dashboard's bank account balance list, joining a balance's alias, date,
 * closing balance and WKZ with the owning account's Nr and Inhaber. Every setter raises
 * PropertyChanged for its own property, so a bound view updates field by field. The values are
 * filled in one step by CreateFromBalanceAndAccount after the instance is resolved.
 */
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Dashboard;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.Dashboard
{
    using System;
    [IoCRegistration(typeof(IBankAccountsBalanceItemViewModel), IoCInstantiationType.InstancePerDependency)]
    public class BankAccountsBalanceItemViewModel : PropertyChangedBase, IBankAccountsBalanceItemViewModel
    {
        private int nr;
        private string alias;
        private DateTime datum;
        private decimal endSldAsDecimal;
        private string wkz;
        private string inhaber;

        /// <summary>
        /// Nr and Inhaber have public setters; the balance-derived properties have private setters,
        /// so only CreateFromBalanceAndAccount can change them.
        /// </summary>
        public int Nr
        {
            get { return this.nr; }
            set { this.nr = value; this.RaisePropertyChanged(() => this.Nr); }
        }

        public string Alias
        {
            get { return this.alias; }
            private set { this.alias = value; this.RaisePropertyChanged(() => this.Alias); }
        }

        public DateTime Datum
        {
            get { return this.datum; }
            private set { this.datum = value; this.RaisePropertyChanged(() => this.Datum); }
        }

        public decimal EndSldAsDecimal
        {
            get { return this.endSldAsDecimal; }
            private set { this.endSldAsDecimal = value; this.RaisePropertyChanged(() => this.EndSldAsDecimal); }
        }

        public string WKZ
        {
            get { return this.wkz; }
            private set { this.wkz = value; this.RaisePropertyChanged(() => this.WKZ); }
        }

        public string Inhaber
        {
            get { return this.inhaber; }
            set { this.inhaber = value; this.RaisePropertyChanged(() => this.Inhaber); }
        }

        /// <summary>
        /// Copies the four balance fields first, then the account's Nr and Inhaber, raising one
        /// change notification per property. Both arguments are dereferenced without checks, so
        /// neither may be null.
        /// </summary>
        public void CreateFromBalanceAndAccount(IBalance balance, IApplicantAccount account)
        {
            this.Alias = balance.Alias;
            this.Datum = balance.Datum;
            this.EndSldAsDecimal = balance.EndSldAsDecimal;
            this.WKZ = balance.WKZ;
            this.Nr = account.Nr;
            this.Inhaber = account.Inhaber;
        }
    }
}
