/*
 * Presents one foreign customer record for list display and dragging, deriving a country label, a
 * one-line address and an account list from it. The country label is computed on every read from
 * EmpCode through countryService. The accounts are fetched by EmpId on the first read of Accounts
 * and wrapped as ForeignAccount.
 */
using Caliburn.Micro;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

namespace ProfiCash.ViewModels.ForeignAffairs
{
    public class ForeignPayer : ProfiCash.ViewModels.Base.PropertyChangedBase, IForeignPayer, IDragableItem
    {
        /// <summary>
        /// Both services are resolved when the type is first used, so the container must be ready
        /// before the first ForeignPayer is created.
        /// </summary>
        private static IForeignCustomerAccountsService customerAccountService = IoC.Get<IForeignCustomerAccountsService>();
        private static ICountryService countryService = IoC.Get<ICountryService>();


        private IForeignCustomer customer;

        private ObservableCollection<ForeignAccount> accounts;

        public ForeignPayer(IForeignCustomer customer)
        {
            this.customer = customer;
        }

        public string Country
        {
            get
            {
                var code = customer.EmpCode;
                var country = countryService.GetByPK(code);
                var ret = (country != null) ? (country.LanIso + " - " + country.LanBez) : string.Format("Land unbekannt mit Code {0}", code);
                return ret;
            }
        }

        public string Address
        {
            get
            {
                // Blank parts are dropped, e.g. "A", null, "C" gives "A, C"; when all three are
                // blank the result is an empty string.
                string[] adr = { customer.EmpAdr1, customer.EmpAdr2, customer.EmpAdr3 };

                return string.Join(", ", adr.Where(s => !string.IsNullOrEmpty(s)));
            }
        }

        public IForeignCustomer Customer
        {
            get
            {
                return customer;
            }
            set
            {
                Set(ref customer, value);
            }
        }

        public ObservableCollection<ForeignAccount> Accounts
        {
            get
            {
                // The accounts are loaded once and then cached. Without a customer, each read gets
                // a new empty collection and nothing is cached.
                if (this.Customer != null && accounts == null)
                {
                    accounts = new ObservableCollection<ForeignAccount>();
                    var list = customerAccountService.GetAccountsByAlias(this.Customer.EmpId, new CancellationToken());
                    foreach (var account in list)
                    {
                        accounts.Add(new ForeignAccount(account));
                    }
                }

                return accounts == null ? new ObservableCollection<ForeignAccount>() : accounts;
            }
        }

    }
}
