/*
 * Extends the dialog contract for panels in a docking layout: where and how the panel sits,
 * whether it is selected, modal-like or persisted, how it is identified, which ribbon categories
 * and context menu entries it brings, and the events it raises when its selection changes or it
 * closes.
 */
namespace ProfiCash.Interfaces.ViewModels.Base
{
  using System;
  using System.Collections.ObjectModel;
  using System.Windows.Controls;
  using ProfiCash.Interfaces.ViewModels.Ribbon;

  public interface IDockingViewModel : IDialogViewModel
  {
    #region Properties

    // ViewOptions
    DevExpress.Xpf.LayoutControl.Dock Position { get; set; }
    Orientation Orientation { get; set; }
    bool IsModalLike { get; set; }
    bool IsSelected { get; set; }
    bool IsPersistable { get; set; }

    // Identification
    Guid Id { get; }
    string UniqueName { get; set; }

    // RibbonBehavior
    ObservableCollection<IRibbonPageCategoryViewModel> ContextSensitiveCategories { get; }
    ObservableCollection<IContextMenuBaseViewModel> ContextMenuViewModels { get; }

    string CurrentStatus { get; set; }
    #endregion Properties

    #region Events

    event EventHandler SelectedChanged;
    event EventHandler Closed;
    #endregion Events

    #region Methods

    void UpdateContent(IDockingViewModel newContent);
    void InitializeContextMenu();
    #endregion Methods
  }
}
