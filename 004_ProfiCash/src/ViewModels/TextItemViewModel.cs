/*
 * Binds an IText model's Nr and TextValue to the UI, reading through DataStore.Model and writing
 * through DataStore.SetData only when a model is loaded and the value differs.
 */
using ProfiCash.Interfaces.ViewModels;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels
{
	public class TextItemViewModel : BaseItemViewModel<ProfiCash.Interfaces.Models.IText>,
		ProfiCash.Interfaces.ViewModels.ITextItemViewModel
	{
        public TextItemViewModel()
		{
		}


        public int? Nr
        {
	        get => DataStore.Model?.Nr;
	        set
	        {
		        if (DataStore.Model != null && !Equals(DataStore.Model.Nr, value))
		        {
			        DataStore.SetData(this, () => DataStore.Model.Nr, value);
		        }
	        }
        }

        public string TextValue
        {
	        get => DataStore.Model?.TextValue;
	        set
	        {
		        // Strings compare by content, so changing TextValue from null to "A" calls
		        // SetData, while setting the same text again does not.
		        if (DataStore.Model != null)
		        {
		            if (!Equals(DataStore.Model?.TextValue, value))
		            {
		                DataStore.SetData(this, () => DataStore.Model.TextValue, value);
		            }
		        }
	        }
        }
    }
}
