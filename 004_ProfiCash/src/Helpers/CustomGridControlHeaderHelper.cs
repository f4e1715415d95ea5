/*
 * Holds an arbitrary view model and a display text for a grid header; only ViewModel changes raise
 * a property-changed notification, and ToString returns DisplayText.
 */
using ProfiCash.ViewModels.Base;

namespace ProfiCash.Helpers
{
    public class CustomGridControlHeaderHelper : PropertyChangedBase
    {
        private object viewModel;
        public object ViewModel
        {
            get { return this.viewModel; }
            set
            {
                this.viewModel = value;
                this.RaisePropertyChanged(() => this.ViewModel);
            }
        }

        public string DisplayText { get; set; }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
