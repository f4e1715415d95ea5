/*
 * Declares one key/value condition of an assignment criterion: Key is picked from the AllKeys
 * transaction fields, Value is untyped, both are marked Required, and InitFromModel fills them
 * from an IAssignmentProperty.
 */
namespace ProfiCash.Interfaces.ViewModels.AssignmentCriteria
{
  using System;
  using System.Collections.ObjectModel;
  using ProfiCash.Common.Attributes;
  using ProfiCash.Interfaces.Models.AssignmentCriteria;
  using ProfiCash.Interfaces.ViewModels.Base;

  public interface IAssignmentPropertyViewModel : IPropertyChangedBase, ICloneable
  {
    #region Properties

    ObservableCollection<ITransactionField>  AllKeys{ get; }

    [Required]
    ITransactionField Key { get; set; }

    [Required]
    object Value { get; set; }

    #endregion Properties

    #region Methods

    void InitFromModel(IAssignmentProperty model);
    #endregion Methods
  }
}
