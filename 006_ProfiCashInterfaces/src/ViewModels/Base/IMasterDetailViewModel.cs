/*
 * Master/detail state, where detail visibility is a nullable bool and so allows null.
 */
namespace ProfiCash.Interfaces.ViewModels.Base
{

    public interface IMasterDetailViewModel
    {
        bool? IsDetailVisible { get; set; }

        bool IsRestrictedInEditMode { get; set; }
    }
}
