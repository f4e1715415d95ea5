/*
 * Plain mutable holder for customer alias, customer name, IBAN and new-customer/new-account flags,
 * with no validation or change notification.
 */
namespace ProfiCash.ViewModels
{
    public class MyModel
    {
        public string OrgAlias { get; set; }
        public string Alias { get; set; }
        public string CustomerName { get; set; }
        public bool IsNewCustomer { get; set; }
        public string OrgIban { get; set; }
        public string Iban { get; set; }
        public bool IsNewAccount { get; set; }
    }
}
