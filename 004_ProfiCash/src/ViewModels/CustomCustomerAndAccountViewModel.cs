/*
 * A bindable row that combines customer, account and bank fields for a list or grid. Every
 * notifying property follows the same pattern: the setter stores the value in its backing field
 * and then calls RaisePropertyChanged from PropertyChangedBase. The setters do not check whether
 * the value changed, so assigning the same value still raises a notification. Customer,
 * CustomerAccount and Bank hold the underlying model objects, but nothing in this class copies
 * their values into the notifying properties.
 */
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
    public class CustomCustomerAndAccountViewModel : PropertyChangedBase, ICustomerAndAccountViewModel
    {
        /// <summary>
        /// These three are plain auto-properties and raise no change notification, so a binding to
        /// them does not refresh when the object is replaced.
        /// </summary>
        public ICustomer Customer { get; set; }
        public ICustomerAccount CustomerAccount { get; set; }
        public IBank Bank { get; set; }

        private int nr;
        public int Nr
        {
            get { return nr; }
            set
            {
                nr = value;
                RaisePropertyChanged(() => Nr);
            }
        }


        private string alias;
        public string Alias
        {
            get { return alias; }
            set
            {
                alias = value;
                RaisePropertyChanged(() => Alias);
            }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// A null account number is allowed and is kept as null.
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

        private string ktoBez;
        public string KtoBez
        {
            get { return ktoBez; }
            set
            {
                ktoBez = value;
                RaisePropertyChanged(() => KtoBez);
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

        /// <summary>
        /// Blz is a nullable int, so an empty bank code is kept as null rather than as zero.
        /// </summary>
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

        private string adresse;
        public string Adresse
        {
            get { return adresse; }
            set
            {
                adresse = value;
                RaisePropertyChanged(() => Adresse);
            }
        }

        private string zusatz;
        public string Zusatz
        {
            get { return zusatz; }
            set
            {
                zusatz = value;
                RaisePropertyChanged(() => Zusatz);
            }
        }

        /// <summary>
        /// KndNr is a string, while Nr is an int.
        /// </summary>
        private string kndnr;
        public string KndNr
        {
            get { return kndnr; }
            set
            {
                kndnr = value;
                RaisePropertyChanged(() => KndNr);
            }
        }
    }
}
