/*
 * Shared contract for transaction list views: main and detail column sets, an item list and a
 * separately held sorted list, and the selected account and bank. IBAN and WKZ are read-only. It
 * also holds the lists of applicant accounts and account categories to pick from, and has a
 * parameterless Init. ITransactionVolumeMainBaseViewModel builds on it.
 */
using System.Collections.ObjectModel;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.TransactionVolume
{
    public interface ITransactionVolumeBaseViewModel
    {
        double LabelMinWidth { get; set; }
        double ActualMaxWidth { get; set; }

        ObservableCollection<IColumnInfo> Columns { get; }
        ObservableCollection<IColumnInfo> DetailColumns { get; }

        ObservableRangeCollection<ITransactionVolumeItemViewModel> ItemViewModels { get; }
        ObservableRangeCollection<ITransactionVolumeItemViewModel> SortedItemViewModels { get; }

        IApplicantAccount Account { get; set; }
        IBank Bank { get; set; }
        string IBAN { get; }
        string WKZ { get; }
        string AccountCategory { get; set; }
        ObservableCollection<IApplicantAccount> ApplicantAccounts { get; }
        ObservableCollection<string> ApplicantAccountCategories { get; }
        void Init();
    }
}
