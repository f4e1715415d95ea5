/*
 * Declares one assignment criterion as a cloneable dialog view model over
 * IAssignmentCriteriaModel, with its conditions in CriteriaList, a link to its editor, and a way
 * to seed itself from a transaction volume entry.
 */
namespace ProfiCash.Interfaces.ViewModels.AssignmentCriteria
{
  using System;
  using System.Collections.ObjectModel;
  using ProfiCash.Interfaces.Models.AssignmentCriteria;
  using ProfiCash.Interfaces.ViewModels.Base;
  using ProfiCash.Interfaces.ViewModels.TransactionVolume;

  public interface IAssignmentCriteriaItemViewModel : IDialogViewModel<IAssignmentCriteriaModel>, ICloneable
  {
    #region Properties

    IAssignmentCriteriaEditorViewModel Parent { get; set; }
    string Nr { get; set; }
    /// <summary>
    /// Category and SubCategory have no setter, unlike Nr and Info, so only implementations decide
    /// them.
    /// </summary>
    string Category { get; }
    string SubCategory { get; }
    string Info { get; set; }
    ObservableCollection<IAssignmentPropertyViewModel> CriteriaList { get; }
    string CriteriaAsString { get; }

    IAssignmentCriteriaItemViewModel OriginalItemViewModel { get; set; }
    #endregion Properties

    #region Methods

    void InitFromTransactionVolume(ITransactionVolumeItemViewModel vm);
    #endregion Methods
  }
}
