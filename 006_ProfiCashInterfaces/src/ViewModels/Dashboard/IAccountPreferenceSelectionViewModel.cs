/*
 * Account-choice view models that can be docked or shown as dialogs, since both interfaces extend
 * IDockingViewModel and IDialogViewModel. Each holds two account collections plus two further
 * collections, four commands for moving accounts and two balance flags, and Initialize takes a
 * targetView string. The chart variant has the same members plus two Y-axis display flags.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using ProfiCash.Common.Collections;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    /// <summary>
    /// The values are set explicitly, so a stored or cast integer always maps to the same member:
    /// for example, (DuePaymentPeriod)2 is OneWeek, and reordering the lines would not change that.
    /// </summary>
    public enum DuePaymentPeriod
    {
        Today = 0,
        OneDay = 1,
        OneWeek = 2,
        TwoWeeks = 3,
        OneMonth = 4
    }

    public interface IAccountPreferenceSelectionViewModel : IDockingViewModel, IDialogViewModel
    {
        ObservableCollection<IApplicantAccount> SelectedAccounts { get; }
        ObservableCollection<IApplicantAccount> UnselectedAccounts { get; }

        ObservableCollection<IApplicantAccount> SelectedSelectedAccounts { get; }
        ObservableCollection<IApplicantAccount> SelectedUnselectedAccounts { get; }

        bool BuchBalanceSelected { get; set; }
        bool ValutenBalanceSelected { get; set; }

        ICommand AddCommand { get; }
        ICommand AddAllCommand { get; }
        ICommand RemoveCommand { get; }
        ICommand RemoveAllCommand { get; }

        void Initialize(string targetView);
    }


    /// <summary>
    /// Repeats the plain interface's members instead of inheriting it, so a change to one interface
    /// must be copied to the other by hand.
    /// </summary>
    public interface IAccountPreferenceSelectionWithChartOptionsViewModel : IDockingViewModel, IDialogViewModel
    {
        ObservableCollection<IApplicantAccount> SelectedAccounts { get; }
        ObservableCollection<IApplicantAccount> UnselectedAccounts { get; }
        ObservableCollection<IApplicantAccount> SelectedSelectedAccounts { get; }
        ObservableCollection<IApplicantAccount> SelectedUnselectedAccounts { get; }
        bool BuchBalanceSelected { get; set; }
        bool ValutenBalanceSelected { get; set; }

        bool IsLogarithmicScaledY { get; set; }
        bool IsDisplayYMinorLines { get; set; }
        ICommand AddCommand { get; }
        ICommand AddAllCommand { get; }
                    
        ICommand RemoveCommand { get; }
        ICommand RemoveAllCommand { get; }

        void Initialize(string targetView);
    }
}
