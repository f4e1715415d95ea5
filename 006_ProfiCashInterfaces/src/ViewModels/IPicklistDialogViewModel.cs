/*
 * Dialog contract filled from a DOC_PICKLIST that reports through PickSuccess whether a pick
 * succeeded.
 */
namespace ProfiCash.Interfaces.ViewModels
{
    using ProfiCash.Common.Datatypes;
    using ProfiCash.Interfaces.ViewModels.Base;

    public interface IPicklistDialogViewModel : IDialogViewModel
    {
        void InitFromPicklist(DOC_PICKLIST picklist);

        bool PickSuccess
        {
            get;
        }
    }
}
