using ProfiCash.Common.Attributes;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels
{
    /// <summary>
    /// Interface for the CategoryItemViewModel.
    /// Represents a category item view model.
    /// </summary>
    public interface ICategoryItemViewModel : IBaseItemViewModel<ICategory>
    {
        #region Properties
        /// <summary>
        /// Kategorie is Required, while UKategorie is optional.
        /// </summary>
        [Required]
        [MaxLength(15)]
        string Kategorie { get; set; }

        [MaxLength(15)]
        string UKategorie { get; set; }
        // Property for keeping track of original category value
        [MaxLength(15)]
        string OriginalKategorie { get; set; }
        // Property for keeping track of original UKategorie value
        [MaxLength(15)]
        string OriginalUKategorie { get; set; }

        // Property for keeping track of mass change mode
        bool IsMassChangeMode { get; set; }

        #endregion
    }
}
