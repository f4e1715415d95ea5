namespace ProfiCash.Interfaces.ViewModels
{
    using ProfiCash.Common.Attributes;
    using ProfiCash.Interfaces.Models;
    using ProfiCash.Interfaces.ViewModels.Base;

    /// <summary>
    /// Editable view model for one note, wrapping INote. Info is Required and limited to 35
    /// characters, so an empty note cannot be validated.
    /// </summary>
    public interface INoteItemViewModel : IBaseItemViewModel<INote>
    {
        /// <summary>
        /// Gets or sets the info.
        /// </summary>
        /// <value>
        /// The info.
        /// </value>
        [Required][MaxLength(35, 0)]
        string Info { get; set; }
   }
}
