using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using System;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Services.PaymentOrder
{
    /// <summary>
    /// Provides an interface for PaymentOrder service operations.
    /// </summary>
    public interface IPaymentOrderService : IService<IPaymentOrder>, IService
	{
		/// <summary>
		/// Retrieves a payment order by its primary key (LfdNr).
		/// </summary>
		/// <param name="lfdnr">The primary key value.</param>
		/// <returns>The payment order with the specified primary key.</returns>
		IPaymentOrder GetByPK(long lfdnr);

        /// <summary>
        /// Retrieves a PaymentOrder by its number.
        /// </summary>
        /// <param name="number">The number of the PaymentOrder.</param>
        /// <returns>The PaymentOrder with the specified number.</returns>
        IPaymentOrder GetPaymentOrderByNumber(int number);

        /// <summary>
        /// Initializes the service with default data.
        /// </summary>
        /// <param name="data">The default data to initialize with.</param>
        void Init(IPaymentOrder data);

        /// <summary>
        /// Gets the identification number for the payment order service.
        /// </summary>
        int Ident { get; }

        /// <summary>
        /// Gets the tag for the payment order.
        /// </summary>
        /// <param name="isNew">Indicates whether the payment order is new.</param>
        /// <returns>The tag for the payment order.</returns>
        string getTag(bool isNew);

        /// <summary>
        /// Gets the latest delivery date for the specified parameters.
        /// </summary>
        /// <param name="txtSchl">The text key.</param>
        /// <param name="bank_vw">The bank value.</param>
        /// <param name="ablz">The ABLZ identification number.</param>
        /// <param name="aAccount">The applicant account.</param>
        /// <param name="faelligDate">The due date.</param>
        /// <param name="ls_art">Check if the user has overwriten the value by manual selection</param>
        /// <param name="hh">The hour of the time.</param>
        /// <param name="mm">The minute of the time.</param>
        /// <param name="pm">The PM indicator.</param>
        /// <returns>The latest delivery date.</returns>
        int GetLatestDeliveryDate(string txtSchl, bool bank_vw, int? ablz, IApplicantAccount aAccount, DateTime faelligDate, int? ls_art, out int hh, out int mm, out bool isSpaetesterVersandVisible, char pm = '-');
		/// <summary>
		/// Calculates the next due date based on the first due date and the number of repetitions.
		/// </summary>
		/// <param name="first">The first due date.</param>
		/// <param name="anzahl">The number of repetitions.</param>
		/// <param name="next">The next due date.</param>
		void IzvFaellig(DateTime first, int anzahl, out DateTime next);

        /// <summary>
        /// Gets or sets the session saldo.
        /// </summary>
        decimal SessionSaldo { get; set; }

        /// <summary>
        /// Opens a collective invoice based on the provided PaymentOrder, DbContext, ident, hlp, and the function to execute.
        /// </summary>
        /// <param name="data">The PaymentOrder to be processed.</param>
        /// <param name="dbContext">The DbContext on which the function should be executed.</param>
        /// <param name="ident">The ident parameter.</param>
        /// <param name="hlp">The hlp parameter.</param>
        /// <param name="func">The function to be executed.</param>
        string[] OpenCollectiveInvoice(IPaymentOrder data, IDbContext dbContext, int ident, object hlp, Func<object, string[]> func);

        /// <summary>
        /// Prints the payment order.
        /// </summary>
        /// <param name="data">The payment order to be printed.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="hlp">Object to be committed to function as Param</param>
        /// <param name="func"> Function after execution</param>
        void PrintPaymentOrder(IPaymentOrder data, IDbContext dbContext, int tableident, long lfdnr, object hlp, Action<object> func);


        /// <summary>
        /// Returns an int rather than a bool, so callers get a count or status code from the
        /// implementation instead of a plain success flag.
        /// </summary>
        int DoUpdate(IPaymentOrder data);

        /// <summary>
        /// All six filters are passed as strings, including the date, so any parsing or format
        /// rules belong to the implementation.
        /// </summary>
        IEnumerable<IPaymentOrder> GetByCustomerAccountPosition(
            string alias, string blz, string konto, string iban, string referenz, string datum);

        #region ctx functions
        /// <summary>
        /// Writes the payment order to the provided database context.
        /// </summary>
        /// <param name="ctx">The database context.</param>
        /// <param name="order">The payment order to write.</param>
        void WriteToContext(IDbContext ctx, IPaymentOrder order);

        /// <summary>
        /// Gets the payment order from the provided database context.
        /// </summary>
        /// <param name="ctx">The database context.</param>
        IPaymentOrder GetFromContext(IDbContext ctx);

        /// <summary>
        /// Opens the cursor for the payment order in the provided database context.
        /// </summary>
        /// <param name="ctx">The database context.</param>
        IPaymentOrder WithCursor(IDbContext ctx, Func<ICursor, IPaymentOrder> fnc);
        #endregion

        /// <summary>
        /// Performs backend validation for a payment order.
        /// </summary>
        /// <param name="dbContext">The input DbContext for the payment order.</param>
        /// <param name="data">The payment order data.</param>
        /// <param name="idx">The index of the payment order (default is 1).</param>
        /// <returns>True if the validation is successful; otherwise, false.</returns>
        bool DoBackendValidation(ref IDbContext dbContext, IPaymentOrder data, int idx = 1);

        /// <summary>
        /// Writes the changes made to the payment order to the database.
        /// </summary>
        /// <param name="dbContext">The database context.</param>
        /// <param name="data">The payment order data.</param>
        /// <param name="idx">The index of the payment order (default is 1).</param>
        /// <returns>True if the changes are successfully written; otherwise, false.</returns>
        bool DoWriteChanges(ref IDbContext dbContext, IPaymentOrder data, int idx = 1);

        /// <summary>
        /// Writes a new payment order to the database.
        /// </summary>
        /// <param name="dbContext">The database context.</param>
        /// <param name="data">The payment order data.</param>
        /// <param name="idx">The index of the payment order (default is 1).</param>
        /// <returns>True if the payment order is successfully written; otherwise, false.</returns>
        bool DoWriteNew(ref IDbContext dbContext, IPaymentOrder data, int idx = 1);
        /// <summary>
        /// Returns a sequence rather than a single order, so a caller that steps forward must
        /// handle an empty result at the end of the table.
        /// </summary>
        IEnumerable<IPaymentOrder> GetNextByPk(long nr);
        /// <summary>
        /// Counterpart of GetNextByPk for stepping backwards; it can likewise yield nothing at the
        /// first key.
        /// </summary>
        IEnumerable<IPaymentOrder> GetPrevByPk(long nr);
        /// <summary>
        /// Receiver IBAN, bank code and account number are passed separately, so a lookup by IBAN
        /// alone cannot be expressed through this call.
        /// </summary>
        IPaymentOrder GetLastPaymentOrder(string eiban, int eblz, long ektonr, string name);
        /// <summary>
        /// The method name carries a lowercase "b"; implementations and callers must match that
        /// spelling exactly.
        /// </summary>
        IEnumerable<IPaymentOrder> GetAllOrdersbyAlias(string alias);
    }

}
