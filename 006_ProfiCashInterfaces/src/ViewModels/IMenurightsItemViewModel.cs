namespace ProfiCash.Interfaces.ViewModels
{
    using ProfiCash.Common.Attributes;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.ViewModels.Base;

    /// <summary>
    /// Editable view model for one menu right, wrapping IMenurights. User, Art and Menue are all
    /// Required, so a null value fails validation. Art holds one digit, User up to 20 characters
    /// and Menue up to 64.
    /// </summary>
    public interface IMenurightsItemViewModel : IBaseItemViewModel<IMenurights>
    {
        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>
        /// The user.
        /// </value>
        [Required][MaxLength(20, 0)]
        string User { get; set; }

        /// <summary>
        /// Gets or sets the art.
        /// </summary>
        /// <value>
        /// The art.
        /// </value>
        [Required][MaxLength(1, 0)]
        int? Art { get; set; }

        /// <summary>
        /// Gets or sets the menu name.
        /// </summary>
        /// <value>
        /// The menu name.
        /// </value>
        [Required][MaxLength(64, 0)]
        string Menue { get; set; }
    }
}
