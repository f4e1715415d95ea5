/*
 * Dialog holding preset IDuePaymentPeriodItem choices, the selected one, an own integer value and
 * a preselected-mode flag; Initialize takes a target view string.
 */
using System.Collections.ObjectModel;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels.Dashboard
{
    public interface IDuePaymentPeriodPreferenceViewModel : IDialogViewModel
    {
        bool PreselectedModeChecked { get; set; }

        ObservableCollection<IDuePaymentPeriodItem> PreselectionItems { get; }

        IDuePaymentPeriodItem SelectedPreselectionItem { get; set; }

        int OwnSelectionValue { get; set; }

        void Initialize(string targetView);
    }
}
