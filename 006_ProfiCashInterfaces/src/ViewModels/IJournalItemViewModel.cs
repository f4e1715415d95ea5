namespace ProfiCash.Interfaces.ViewModels
{
    using ProfiCash.Common.Attributes;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.ViewModels.Base;

    /// <summary>
    /// Editable view model for one journal entry, wrapping IJournal. Datum and Zeit are stored as
    /// integers, not as DateTime. With MaxLength 8 and 6 they hold up to eight and six digits, so a
    /// maintainer who changes the type must keep that integer form. Both are Required, so a null
    /// value fails validation. User is limited to 20 characters, Datei to 15, Titel to 40 and Alias
    /// to 35.
    /// </summary>
    public interface IJournalItemViewModel : IBaseItemViewModel<IJournal>
    {
        /// <summary>
        /// Gets or sets the datum.
        /// </summary>
        /// <value>
        /// The datum.
        /// </value>
        [Required][MaxLength(8, 0)]
        int? Datum { get; set; }

        /// <summary>
        /// Gets or sets the zeit.
        /// </summary>
        /// <value>
        /// The zeit.
        /// </value>
        [Required][MaxLength(6, 0)]
        int? Zeit { get; set; }

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>
        /// The user.
        /// </value>
        [MaxLength(20, 0)]
        string User { get; set; }

        /// <summary>
        /// Gets or sets the datei.
        /// </summary>
        /// <value>
        /// The datei.
        /// </value>
        [MaxLength(15, 0)]
        string Datei { get; set; }

        /// <summary>
        /// Gets or sets the titel.
        /// </summary>
        /// <value>
        /// The titel.
        /// </value>
        [MaxLength(40, 0)]
        string Titel { get; set; }

        /// <summary>
        /// Gets or sets the alias.
        /// </summary>
        /// <value>
        /// The alias.
        /// </value>
        [MaxLength(35, 0)]
        string Alias { get; set; }
    }
}
