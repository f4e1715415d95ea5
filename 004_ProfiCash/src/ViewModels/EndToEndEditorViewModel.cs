using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Enums;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces.Behaviors;
using ProfiCash.Interfaces.ViewModels;
using System.Collections.Generic;
using ProfiCash.Interfaces.Services;

namespace ProfiCash.ViewModels
{
	[IoCRegistration(typeof(IEndToEndEditorViewModel))]
	public class EndToEndEditorViewModel : PurposeEditorViewModel, IEndToEndEditorViewModel
	{
		#region Constructor / Destructor

		/// <summary>
		/// Reuses the purpose editor, restricted to entries of type PurposeType.End2End, and uses
		/// its own ribbon caption.
		/// </summary>
		public EndToEndEditorViewModel(IPurposeService purposeService) : base(Captions.RibbonButton_EditEndToEndCaption, PurposeType.End2End, purposeService)
		{
		}

		#endregion Constructor / Destructor

		#region Protected Methods

		/// <summary>
		/// Will be called after the user did choose this item with a double-click
		/// or pressed RETURN / SPACE and this item isn't already in edit state.
		/// </summary>
		protected override void OnRowDoubleClick()
		{
			//Do noting.
		}

		/// <summary>
		/// Executes the print command.
		/// </summary>
		protected override void ExecutePrintCommand() => ServiceContainer.GetService<IGridControlService>().PrintGrid
				(link => AddPrintTemplate(Captions.Eze_Print_Document_Title,
					new List<DevExpress.Xpf.Printing.TemplatedLink> { link }));

		#endregion Protected Methods
	}
}
