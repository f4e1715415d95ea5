/*
 * Builds the dashboard's lists of due domestic payment orders, due foreign orders and due jobs.
 * GetDuePaymentOrders walks a native table with a cursor and splits rows by text key: transfers
 * are accepted or rejected at once by their due date, while debit orders are held back for a
 * second pass. That second pass needs all applicant accounts, loaded in one batch, to work out
 * each latest delivery time, and a last batch call then fills in the customer names. GetDueJobs
 * scans a job table in the same way and adds each account's IBAN, while foreign orders come
 * entirely from the foreign-order services. Both table scans check the cancellation token as they
 * go.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.Dashboard;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Models;
using ProfiCash.Models.Dashboard;
using ProfiCash.Services.Database;

namespace ProfiCash.Services
{
    [IoCRegistration(typeof(IDashboardService))]
    public class DashboardService : Service, IDashboardService
    {
        private readonly IApplicantAccountService applicantAccountService;
        private readonly IPaymentOrderService paymentOrderService;
        private readonly ICustomerService customerService;
        private readonly IForeignOrdersService foreignPaymentOrderService;
        private readonly IForeignCustomerService foreignCustomerService;
        private readonly IJobsService jobsService;

        /// <summary>
        /// The collaborators are stored exactly as passed in and are used only by the three query
        /// methods.
        /// </summary>
        public DashboardService(IApplicantAccountService applicantAccountService, IPaymentOrderService paymentOrderService, ICustomerService customerService, 
            IForeignOrdersService foreignPaymentOrderService, IForeignCustomerService foreignCustomerService, IJobsService jobsService)
        {
            this.applicantAccountService = applicantAccountService;
            this.paymentOrderService = paymentOrderService;
            this.customerService = customerService;
            this.foreignPaymentOrderService = foreignPaymentOrderService;
            this.foreignCustomerService = foreignCustomerService;
            this.jobsService = jobsService;
        }

        /// <summary>
        /// Returns both transfers and debit orders in one list. dueDate counts only by its date
        /// part, so any time of day on it gives the same result.
        /// </summary>
        public IEnumerable<IDashboardPaymentOrder> GetDuePaymentOrders(DateTime dueDate, CancellationToken cancelToken = default)
        {
            var retValue = new List<IDashboardPaymentOrder>();
            var debitOrders = new List<IPaymentOrder>();

            // When the connector or table is missing, table is null and the method returns an
            // empty result. The using blocks dispose both the table and the connection on that
            // early return and also when cancellation throws.
            using (var dc = DatabaseConnector.Get())
            {
                using (var table = dc?.OpenTable(20000))
                {
                    // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                    if (table == null)
                    {
                        return Enumerable.Empty<IDashboardPaymentOrder>();
                    }

                    var cursor = table.OpenCursor(7);

                    // Top must position the cursor before the first read. The do/while reads that
                    // row before Next moves on.
                    if (cursor.Top())
                    {
                        do
                        {
                            var paymentOrder = paymentOrderService.FromCursor(cursor);

                            // Rows whose TxtSchl is not an integer are logged and skipped. Inside
                            // a do/while, continue jumps to the cursor.Next() condition, so the
                            // scan still moves forward.
                            if (!int.TryParse(paymentOrder.TxtSchl, out var textKey))
                            {
                                Log.Warn($"Could not parse TxtSchl for payment order {paymentOrder.LfdNr}: {paymentOrder.TxtSchl}");
                                continue;
                            }

                            // A Turnus starting with 'n' leaves the order out of both the transfer
                            // list and the debit list.
                            if (!string.IsNullOrEmpty(paymentOrder.Turnus) && paymentOrder.Turnus[0] == 'n')
                            {
                                continue;
                            }

                            // Text keys lower than 50 are (SEPA) debit orders
                            if (textKey >= 50)
                            {
                                // A transfer is included if it falls due on or before dueDate's
                                // day, or if bank_vw is set, whatever its date. For example, a
                                // transfer due the day after dueDate is skipped unless bank_vw is
                                // true.
                                if (paymentOrder.faellig.Date <= dueDate.Date || paymentOrder.bank_vw)
                                {
                                    var order = new DashboardPaymentOrder();
                                    order.InitFromPaymentOrder(paymentOrder);
                                    order.DueDate = paymentOrder.faellig.Date;

                                    // The label is scheduled for bank_vw with Turnus 'e',
                                    // recurring for any other bank_vw order, and SEPA payment
                                    // order otherwise.
                                    if (paymentOrder.bank_vw)
                                    {
                                        if (paymentOrder.Turnus[0] == 'e')
                                        {
                                            order.TypeAbbreviation = Common.Resources.Captions.PaymentOrder_TypeAbbreviation_ScheduledPaymentOrder;
                                        }
                                        else
                                        {
                                            order.TypeAbbreviation = Common.Resources.Captions.PaymentOrder_TypeAbbreviation_RecurringPaymentOrder;
                                        }
                                    }
                                    else
                                    {
                                        order.TypeAbbreviation = Common.Resources.Captions.PaymentOrder_TypeAbbreviation_SEPAPaymentOrder;
                                    }

                                    retValue.Add(order);
                                }
                            }
                            else
                            {
                                // A debit order's relevant date depends on its applicant account,
                                // so it is judged only after the table is closed.
                                debitOrders.Add(paymentOrder);
                            }

                            // Cancellation is checked once per accepted or rejected row. The
                            // resulting exception passes through the using blocks, which dispose
                            // the table.
                            cancelToken.ThrowIfCancellationRequested();
                        }

                        while (cursor.Next());
                    }
                }
            }

            // One lookup covers all debit order aliases. Matching to each order happens in memory
            // below.
            var applicantAccounts = applicantAccountService.GetByAliases(debitOrders.Select(x => x.AAlias), cancelToken);
            // Despite its name, this is midnight at the start of the day after dueDate. The check
            // "< today" therefore accepts any latest delivery time on dueDate's day or earlier.
            var today = dueDate.Date.AddDays(1);

            foreach (var debitOrder in debitOrders)
            {
                var applicantAccount = applicantAccounts.FirstOrDefault(x => x.Alias == debitOrder.AAlias);

                if (applicantAccount == null)
                {
                    Log.Warn($"Could not find applicant account for payment order {debitOrder.LfdNr}: AAlias = {debitOrder.AAlias}");
                    continue;
                }

                // The date comes back as a number, with hour and minute as separate out values.
                // Only these three are used to build the timestamp.
                var latestDeliveryDate = paymentOrderService.GetLatestDeliveryDate(debitOrder.TxtSchl, debitOrder.bank_vw, debitOrder.ABLZ, applicantAccount,
                    debitOrder.faellig, debitOrder.LS_Art, out var hour, out var minute, out var endOfDay);

                // Builds a yyyyMMddHHmm string. The date is padded to 8 digits, and hour and
                // minute to 2 each, so hour 9 and minute 5 add "0905".
                var dueDateTime = $"{latestDeliveryDate:d8}" + $"{hour:d2}" + $"{minute:d2}";
                // If parsing fails, latestDeliveryDateTime stays DateTime.MinValue. That value is
                // earlier than today, so the order is then included with that DueDate.
                DateTime.TryParseExact(dueDateTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out var latestDeliveryDateTime);

                // A debit order is included when its latest delivery falls before the day after
                // dueDate, or when bank_vw is set.
                if (latestDeliveryDateTime < today || debitOrder.bank_vw)
                {
                    var order = new DashboardPaymentOrder();
                    order.InitFromPaymentOrder(debitOrder);
                    order.DueDate = latestDeliveryDateTime;

                    // bank_vw with a Turnus other than 'e' is labelled a recurring debit.
                    // Everything else, including non-bank_vw orders, is labelled a SEPA debit
                    // order.
                    if (debitOrder.bank_vw && debitOrder.Turnus[0] != 'e')
                    {
                        order.TypeAbbreviation = Common.Resources.Captions.PaymentOrder_TypeAbbreviation_RecurringDebitOrder;
                    }
                    else
                    {
                        order.TypeAbbreviation = Common.Resources.Captions.PaymentOrder_TypeAbbreviation_SEPADebitOrder;
                    }

                    retValue.Add(order);
                }

                cancelToken.ThrowIfCancellationRequested();
            }

            // Retrieve names for temporary debitor accounts
            var names = customerService.GetCustomerNames(retValue.GroupBy(x => x.PaymentOrder.EAlias).Select(x => x.Key), cancelToken);

            // Grouping by EAlias means each alias is requested only once. Each result then reads
            // its name from the returned map by its own EAlias.
            foreach (var payment in retValue)
            {
                payment.EName = names[payment.PaymentOrder.EAlias];
            }

            return retValue;
        }

        /// <summary>
        /// This is an iterator, so nothing runs until the caller enumerates it, and each
        /// enumeration runs both service calls again. The token is only passed on to those calls.
        /// </summary>
        public IEnumerable<IDashboardForeignPaymentOrder> GetDueForeignPaymentOrders(DateTime dueDate, CancellationToken cancelToken = default)
        {
            var aufList = foreignPaymentOrderService.GetAllDueOrders(dueDate, cancelToken);
            var customerNames = foreignCustomerService.GetCustomerNames(aufList.GroupBy(x => x.AufEmpId).Select(x => x.Key), cancelToken);

            foreach (var order in aufList)
            {
                var foreignOrder = new DashboardForeignPaymentOrder();
                foreignOrder.InitFromPaymentOrder(order);
                foreignOrder.EName = customerNames[order.AufEmpId];
                foreignOrder.TypeAbbreviation = foreignPaymentOrderService.GetTypeAbbreviationFromOrder(order);
                yield return foreignOrder;
            }
        }

        /// <summary>
        /// Jobs are selected against the current system date, not against a parameter. Each
        /// selected job also needs a matching applicant account.
        /// </summary>
        public IEnumerable<IDashboardJob> GetDueJobs(DateTime dueDate, CancellationToken cancelToken = default)
        {
            var retValue = new List<IDashboardJob>();
            var jobsDueToday = new List<IJobs>();


            using (var dc = DatabaseConnector.Get())
            {
                // A missing connector or table gives an empty result, just as for payment orders.
                using (var table = dc?.OpenTable(33000))
                {
                    if (table == null)
                    {
                        return Enumerable.Empty<IDashboardJob>();
                    }

                    var cursor = table.OpenCursor(1);
                    // This native helper decides, per row, whether the job's Art counts as a
                    // payment job.
                    var databaseNative = new DatabaseNative.CDatabaseNative();

                    if (cursor.Top())
                    {
                        do
                        {
                            var job = jobsService.FromCursor(cursor);

                            // Stop at job numbers above 999
                            if (job.JobNr > 999)
                            {
                                // break ends the whole scan at the first job number above 999.
                                // Rows that follow it in cursor order are never read.
                                break;
                            }

                            // Only a return value of exactly 1 keeps the job.
                            if (databaseNative.is_zv_job(((uint)job.Art)) != 1)
                            {
                                // No CT job
                                continue;
                            }

                            // For DfueVerf 3, a job is dropped once ODatum is set, meaning Ticks
                            // is above zero. For 7, it is dropped if EUSTAT is 3, or if EUSTAT is
                            // 0 with ODatum set. Any other DfueVerf value passes straight on to
                            // the date check.
                            switch (job.DfueVerf)
                            {
                                case 3: // Once, jobFlag = EUSTAT = 0 if approved, 3 if declined
                                    if (job.ODatum.Ticks > 0)
                                    {
                                        // Job already processed
                                        continue;
                                    }

                                    break;
                                case 7: // Recurring
                                    if (job.EUSTAT == 3)
                                    {
                                        // Job was declined
                                        continue;
                                    }

                                    if (job.EUSTAT == 0 && job.ODatum.Ticks > 0)
                                    {
                                        // Job pos data not yet completed
                                        continue;
                                    }

                                    break;
                            }

                            // Jobs due today or earlier are kept. Their account data is fetched
                            // after the table is closed.
                            if (job.Faellig.Date <= DateTime.Today) // == due date
                            {
                                jobsDueToday.Add(job);
                            }

                            cancelToken.ThrowIfCancellationRequested();
                        }
                        while (cursor.Next());
                    }
                }
            }

            // Retrieve additional data
            var applicantAccounts = applicantAccountService.GetByAliases(jobsDueToday.Select(x => x.Alias), cancelToken);

            // Jobs without a matching applicant account are logged and left out. The rest copy
            // that account's IBAN.
            foreach (var job in jobsDueToday)
            {
                var applicantAccount = applicantAccounts.FirstOrDefault(x => x.Alias == job.Alias);

                if (applicantAccount == null)
                {
                    Log.Warn($"Could not find applicant account for job {job.JobNr}: Alias = {job.Alias}");
                    continue;
                }

                var dashboardJob = new DashboardJob();
                dashboardJob.InitFromJob(job);
                dashboardJob.IBAN = applicantAccount.IBAN;
                retValue.Add(dashboardJob);
                cancelToken.ThrowIfCancellationRequested();
            }

            return retValue;
        }
    }
}
