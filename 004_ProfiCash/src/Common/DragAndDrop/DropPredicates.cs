/*
 * Decides whether a dragged item may be dropped on the payment editor or the international payment
 * editor, using only the type and fields of the item's source data context. Any other type of
 * source is refused.
 */
using ProfiCash.Interfaces.DragAndDrop;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.TransactionVolume;

namespace ProfiCash.Common.DragAndDrop
{
    public static class DropPredicates
    {
		public static bool CanDropOnPaymentEditor(IDragDropItem dragDropItem)
		{
            var dataContext = dragDropItem.SourceItemDataContext;

            // The type tests run in order, so a context that implements more than one of these
            // interfaces is judged by the first one it matches.
            if (dataContext is IApplicantAccountViewModel)
            {
                IApplicantAccountViewModel vm = (IApplicantAccountViewModel)dragDropItem.SourceItemDataContext;
                // The check is an exact, case-sensitive comparison of WKZ with "EUR", made after
                // null and OhneZV.
                return vm.ApplicantAccount != null && !vm.ApplicantAccount.OhneZV && vm.ApplicantAccount.WKZ == "EUR";
            }
            else if (dataContext is IRemitteeAndPayer)
            {
                return ((IRemitteeAndPayer) dataContext).HasAccounts;
            }
            else if (dataContext is ITransactionVolumeItemViewModel)
            {
                var vm = dataContext as ITransactionVolumeItemViewModel;
                // Both Alias and AKTO must be non-empty, and null counts as empty.
                return !string.IsNullOrEmpty(vm.Alias) && !string.IsNullOrEmpty(vm.AKTO);
            }

            return false;
		}

        public static bool CanDropOnInternationalPaymentEditor(IDragDropItem dragDropItem)
        {
            if (dragDropItem.SourceItemDataContext is IApplicantAccountViewModel)
            {
                IApplicantAccountViewModel vm = (IApplicantAccountViewModel)dragDropItem.SourceItemDataContext;
                return vm.ApplicantAccount != null && !vm.ApplicantAccount.OhneAZV;
            }
            else if (dragDropItem.SourceItemDataContext is IForeignPayer)
            {
                // Any IForeignPayer is accepted without further checks.
                return true;
            }

            return false;
        }
    }
}
