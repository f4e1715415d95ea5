using System.Collections.Generic;
using System.Linq;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Services
{
    /// <summary>
    /// Collects the payee names that the verification of payee found to differ from the stored
    /// ones (one entry per IBAN), so that the user can take them over into the payee data.
    /// </summary>
    [IoCRegistration(typeof(IVopNameCollection), IoCInstantiationType.SingleInstance)]
    public class VopNameCollection : IVopNameCollection
    {
        private readonly IMainWindowViewModel mainWindowViewModel;

        private HashSet<VopName> collectedVopNames = new HashSet<VopName>();

        public VopNameCollection(IMainWindowViewModel mainWindowViewModel)
        {
            this.mainWindowViewModel = mainWindowViewModel;
        }

        /// <summary>
        /// Returns a copy, so callers can keep it while the collection changes.
        /// </summary>
        public IEnumerable<VopName> GetList()
        {
            return collectedVopNames.ToList();
        }

        public void Create()
        {
            collectedVopNames.Clear();
        }

        public void Add(VopName vopName)
        {
            collectedVopNames.Add(vopName);
        }

        /// <summary>
        /// Opens the payee update view with the collected names; without names nothing is shown.
        /// </summary>
        public async void Show()
        {
            if (!collectedVopNames.Any())
            {
                return;
            }

            // The view reads its rows from this collection while it is set up, which happens
            // before the call returns; only then is the collection emptied for the next run.
            var showTask = mainWindowViewModel.SelectAndAddViewModelIfNotExists<IVoPCustomerUpdateViewModel>(
                vm => vm.InitFromModel(GetList().ToList()));
            Create();
            await showTask;
        }
    }
}
