/*
 * Declares IDataReporting lookup by a four-part key made of two longs, a long timestamp and
 * izv0_azv1. It also lists entries for a payment order, a historical order or a foreign historical
 * order, each passed together with an IApplicantAccount.
 */
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services.Base;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services
{
    public interface IDataReportingService : IService<IDataReporting>
    {
        IDataReporting GetByPK(long lfdnrauf, long lfdnrhis, long timestamp, int izv0_azv1);
        IEnumerable<IDataReporting> GetByPaymentOrder(IPaymentOrder paymentOrder, IApplicantAccount applicantAccount);
        IEnumerable<IDataReporting> GetByHistOrder(IHistory historicalOrder, IApplicantAccount applicantAccount);
        IEnumerable<IDataReporting> GetByAzvHistOrder(IForeignHistory historicalOrder, IApplicantAccount applicantAccount);
    }
}
