using System;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Models.TransactionVolume;
using ProfiCash.Interfaces.Services.PaymentOrder;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.PaymentOrder
{
    /// <summary>
    /// Editor for a single payment order; also takes drag-and-drop and can be refreshed.
    /// </summary>
    public interface IPaymentOrderEditorViewModel : IBaseOrderManagementViewModel, IDropable, IRefreshableViewModel
    {
        #region Zahler

        [Required]
        [MaxLength(35)]
        String AAlias { get; set; }

        #endregion

        #region Empfänger

        [Required]
        [MaxLength(35)]
        String EName { get; set; }

        [Required]
        [MaxLength(35)]
        String EAlias { get; set; }

        [Required]
        [MaxLength(35)]
        String EIBAN { get; set; }

        #endregion

        #region Zahlungsdaten

        [Required]
        [MaxLength(3)]
        String WKZ { get; set; }

        /// <summary>
        /// MaxLength on a decimal caps the digit count as checked by this project's validation
        /// attribute.
        /// </summary>
        [Required]
        [MaxLength(15)]
        decimal Betrag { get; set; }

        [Required]
        [MaxLength(15)]
        decimal Brutto { get; set; }

        #endregion

        #region Zweck

        [MaxLength(35)]
        String Zweck1 { get; set; }

        [MaxLength(35)]
        String Zweck2 { get; set; }

        [MaxLength(35)]
        String Zweck3 { get; set; }

        [MaxLength(35)]
        String Zweck4 { get; set; }

        #endregion

        /// <summary>
        /// Read-only flags telling which channel the order was last saved for, HBCI or EBICS.
        /// </summary>
        bool SavedHbci { get; }
        bool SavedEbics { get; }

        //is turned to true if this PaymentOrderEditor is open with a imputed order from mt940import. 
        bool IsImputedOrderViewModel { get; set; }

        //The Service for Paymentorders
        IPaymentOrderService PaymentOrderService { get; set; }

        /// <summary>
        /// Pre-fills the editor from a transaction volume entry instead of a blank order.
        /// </summary>
        void InitFromTransactionVolume(ITransactionVolume vm);
        /// <summary>
        /// Pre-fills the editor from a request-to-pay item.
        /// </summary>
        void InitFromRequestToPay(IRequestToPayRequestItemViewModel requestToPay);

        /// <summary>
        /// Command, um die Checkbox zu ändern. 
        /// Wird von der PurposeCode-Notification in PaymentOrderEditorView aufgerufen
        /// </summary>
        DelegateCommand ChangeCheckboxCommand { get; }
        /// <summary>
        /// Command, um den Focus auf ein Element zu setzen.
        /// Wird von der PurposeCode-Notification in PaymentOrderEditorView aufgerufen
        /// </summary>
        DelegateCommand<String> SetFocusCommand { get; }
    }


}
