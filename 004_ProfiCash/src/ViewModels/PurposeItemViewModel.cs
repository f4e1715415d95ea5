/*
 * Binds an IPurpose model's Art and Zweck to the UI through DataStore and saves it through the
 * purpose service. Save needs a parent that implements IPurposeEditorViewModel. It sets Art from
 * that parent's PurposeType, calls the matching update and runs the base save only after that
 * update succeeds. A failed update shows the main window's database error and returns false.
 */
using Caliburn.Micro;
using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.ViewModels.Base;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;

namespace ProfiCash.ViewModels
{
	[IoCRegistration(typeof(IPurposeItemViewModel), IoCInstantiationType.InstancePerDependency)]
	public class PurposeItemViewModel : BaseItemViewModel<ProfiCash.Interfaces.Models.IPurpose>,
		ProfiCash.Interfaces.ViewModels.IPurposeItemViewModel
	{
        public PurposeItemViewModel()
		{
		}


        /// <summary>
        /// With no model loaded the getter yields null and the setter drops the write. The setter
        /// also skips SetData when Equals finds no change, as when Art 1 is set to 1.
        /// </summary>
        public int? Art
        {
	        get => DataStore.Model?.Art;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Art, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Art, value);
		        }
	        }
        }

        public string Zweck
        {
	        get => DataStore.Model?.Zweck;
	        set
	        {
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.Zweck, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.Zweck, value);
		            }
		        }
	        }
        }

		public override bool Save(bool closeAfterSave)
		{
			var vm = Parent as IPurposeEditorViewModel;
			var service = IoC.Get<IPurposeService>();
			if (vm == null)
			{
				return false;
			}

			// Purpose maps to Art 0 and UpdatePurpose, End2End to Art 1 and UpdateEnd2End. Art is
			// written straight onto the model, bypassing the Art property and SetData.
			if (vm.PurposeType == PurposeType.Purpose)
			{
				DataStore.Model.Art = 0;
				if (service.UpdatePurpose(DataStore.Model))
				{
					return base.Save(closeAfterSave);
				}
				else
				{
					IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
					return false;
				}
			} else if (vm.PurposeType == PurposeType.End2End)
			{
				DataStore.Model.Art = 1;
				if (service.UpdateEnd2End(DataStore.Model))
				{
					return base.Save(closeAfterSave);
				}
				else
				{
					IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
					return false;
				}
			}

			// Any other PurposeType returns false without changing Art or calling the service.
			return false;
		}
    }
}
