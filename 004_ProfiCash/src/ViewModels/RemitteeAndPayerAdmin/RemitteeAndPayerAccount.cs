/*
 * Provides view models for one stored account of a remittee or payer and for the positions filed
 * under it. RemitteeAndPayerAccount_ works out its bank name and loads its positions on first
 * read, caching both. Positions are fetched by the account's alias, BLZ, account number and IBAN.
 * Each position is wrapped in a RemitteeAndPayerAccountPosition_, which only holds the IPosition
 * and raises change notification when it is replaced.
 */
using Caliburn.Micro;
using ProfiCash.Common.Extensions;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.ViewModels.Base;
using PropertyChangedBase = ProfiCash.ViewModels.Base.PropertyChangedBase;

namespace ProfiCash.ViewModels.RemitteeAndPayerAdmin
{
    public class RemitteeAndPayerAccountPosition_ : PropertyChangedBase
    {
        private IPosition position;
        public RemitteeAndPayerAccountPosition_(IPosition position)
        {
            this.position = position;
        }

        public IPosition Position
        {
            get { return position; }
            set { Set(ref position, value); }
        }
    }
    public class RemitteeAndPayerAccount_ : PropertyChangedBase
    {
        private ICustomerAccount account;
        /// <summary>
        /// The services and the native database object are static: created once at type
        /// initialization and shared by every account instance.
        /// </summary>
        private static IPositionService positionService = IoC.Get<IPositionService>();
        private static IBankService bankService = IoC.Get<IBankService>();
        private static DatabaseNative.CDatabaseNative dbNat = new DatabaseNative.CDatabaseNative();
        public RemitteeAndPayerAccount_(ICustomerAccount account)
        {
            this.account = account;
        }
        public ICustomerAccount Account
        {
            get { return this.account; }
            set { Set(ref account, value); }
        }
        private string bankname;
        public string Bankname
        {
            get
            {
                // The name is looked up once and then reused for later reads.
                if (bankname == null)
                {
                    // A positive BLZ is resolved through the bank service; otherwise the name is
                    // read from the native database using the SWIFT code and the account number,
                    // both passed as C strings.
                    if (account.BLZ > 0)
                    {
                        bankname = bankService.GetBankName(account.BLZ);
                    }
                    else
                    {
                        // Two 64-byte output buffers; only b is read afterwards and converted back
                        // into a string as the bank name.
                        byte[] a = new byte[64];
                        byte[] b = new byte[64];
                        dbNat.get_bankname_bic(account.Swift.AsCString(), account.BLZ, account.KtoNr.ToString().AsCString(), b, a);
                        bankname = b.AsString();
                    }
                }
                return bankname;
            }
        }
        private System.Collections.ObjectModel.ObservableCollection<RemitteeAndPayerAccountPosition_> positions;
        public System.Collections.ObjectModel.ObservableCollection<RemitteeAndPayerAccountPosition_> Positions
        {
            get
            {
                // Filled on the first read and then returned as is, so positions added through the
                // service later do not appear in this instance.
                if (positions == null)
                {
                    positions = new System.Collections.ObjectModel.ObservableCollection<RemitteeAndPayerAccountPosition_>();
                    var pos = positionService.GetPositionsByAliasAndAccount(
                            Account.Alias, Account.BLZ, Account.KtoNr, Account.IBAN);
                    foreach (var p in pos)
                    {
                        positions.Add(new RemitteeAndPayerAccountPosition_(p));
                    }
                }
                return positions;
            }

        }
    }
}
