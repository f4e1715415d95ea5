/*
 * A bindable holder for an account and its bank: account number, IBAN, BIC, bank code and bank
 * name. Each setter stores its value and raises a change notification through PropertyChangedBase,
 * even when the value is unchanged.
 */
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    public class CustomerAccountAndBankViewModel : PropertyChangedBase, ICustomerAccountAndBankViewModel
    {
        /// <summary>
        /// KtoNr and Blz are nullable, so a missing number stays null instead of becoming zero.
        /// </summary>
        private long? ktoNr;
        public long? KtoNr
        {
            get { return ktoNr; }
            set
            {
                ktoNr = value;
                RaisePropertyChanged(() => KtoNr);
            }
        }

        private string iban;
        public string Iban
        {
            get { return iban; }
            set
            {
                iban = value;
                RaisePropertyChanged(() => Iban);
            }
        }

        private string bic;
        public string Bic
        {
            get { return bic; }
            set
            {
                bic = value;
                RaisePropertyChanged(() => Bic);
            }
        }

        private int? blz;
        public int? Blz
        {
            get { return blz; }
            set
            {
                blz = value;
                RaisePropertyChanged(() => Blz);
            }
        }

        private string bankName;
        public string BankName
        {
            get { return bankName; }
            set
            {
                bankName = value;
                RaisePropertyChanged(() => BankName);
            }
        }
    }
}
