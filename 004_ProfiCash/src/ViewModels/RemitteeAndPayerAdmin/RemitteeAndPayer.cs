/*
 * Wraps a customer record for the remittee-and-payer list, exposing its accounts, a one-line
 * address and an account flag. The accounts are fetched by the customer's alias from the shared
 * customer account service on the first read of RemitteeAndPayerAccounts. HasAccounts reads that
 * same property, so checking it triggers the load.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.ViewModels.Base;
using PropertyChangedBase = ProfiCash.ViewModels.Base.PropertyChangedBase;

namespace ProfiCash.ViewModels.RemitteeAndPayerAdmin
{
    public class RemitteeAndPayer : PropertyChangedBase, ProfiCash.Interfaces.ViewModels.IRemitteeAndPayer
    {
        /// <summary>
        /// Resolved once, when the type is first used, and shared by every instance, so the IoC
        /// container must be configured before any RemitteeAndPayer is touched.
        /// </summary>
        private static ICustomerAccountService customerAccountService = IoC.Get<ICustomerAccountService>();
        public RemitteeAndPayer(ICustomer customer)
        {
            this.customer = customer;
        }
        private ICustomer customer;
        public ICustomer Customer
        {
            get { return this.customer; }
            set { Set(ref customer, value); }
        }
        private System.Collections.ObjectModel.ObservableCollection<RemitteeAndPayerAccount_> accounts;
        public System.Collections.ObjectModel.ObservableCollection<RemitteeAndPayerAccount_> RemitteeAndPayerAccounts
        {
            get
            {
                // The list is built once and then cached; while Customer is null nothing is cached
                // and each read returns a new empty collection.
                if (Customer != null && accounts == null)
                {
                    accounts = new System.Collections.ObjectModel.ObservableCollection<RemitteeAndPayerAccount_>();
                    var accs = customerAccountService.GetAccountsByAlias(this.Customer.Alias);
                    foreach (var a in accs)
                    {
                        accounts.Add(new RemitteeAndPayerAccount_(a));
                    }
                }
                return accounts ?? new System.Collections.ObjectModel.ObservableCollection<RemitteeAndPayerAccount_>();
            }
        }
        public string Address
        {
            get
            {
                // Null or empty lines are dropped before joining, e.g. Addr1 "Main St 1" with an
                // empty Addr2 gives "Main St 1"; a null Customer gives an empty string.
                var address = new string[] { Customer?.Addr1, Customer?.Addr2 };
                return String.Join(", ", address.Where(s => !String.IsNullOrEmpty(s)));
            }
        }
        public bool HasAccounts
        {
            get
            {
                return RemitteeAndPayerAccounts.Any();
            }
        }
    }
}
