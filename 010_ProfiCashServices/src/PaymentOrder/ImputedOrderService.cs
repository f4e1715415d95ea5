/*
 * Specializes payment-order handling for one order kind. It sets the identifier that the base
 * class uses, picks a tag by whether the order is new, and draws each order number from the
 * current company's counter.
 */
namespace ProfiCash.Services.PaymentOrder
{
    using ProfiCash.Common.Attributes;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.Models.PaymentOrder;
    using ProfiCash.Interfaces.Services;
    using ProfiCash.Interfaces.Services.Database;
    using ProfiCash.Interfaces.Services.PaymentOrder;
    using ProfiCash.Services.Database;

    [IoCRegistration(typeof(IImputedOrderService))]
    public class ImputedOrderService : PaymentOrderService, IImputedOrderService
    {
        public ImputedOrderService(ICompanyService companyService, IUserService userService) : base(companyService, userService)
        {
            this.ident = 19000;
        }

        public override string getTag(bool isNew)
        {
            return isNew ? "1261" : "1262";
        }

        protected override long nextNumber(ICompanyService companyService, IUserService userService)
        {
            // The cast requires the injected company service to be the concrete CompanyService;
            // any other implementation throws InvalidCastException here.
            var company = ((CompanyService)companyService).GetCurrentCompany(userService.GetCurrentUser());
            // The counter is increased and saved before returning, so the next call gets the next
            // value; for example, a KalkNr of 41 yields 42 and saves 42.
            var kalkNr = ++company.KalkNr;
            companyService.Update(company);
            return kalkNr;
        }
    }
}
