namespace ProfiCash.Interfaces.ViewModels.Base
{
  /// <summary>A ViewModel of a MasterDetail ViewModel shall implement this Interface
  /// in order to tell the MasterDetail ViewModel which Property to display in the details field</summary>
  public interface IDetailContents
  {
    #region Properties

    /// <summary>This is the Property that will be displayed in the right part of a masterdetail view.</summary>
    string DetailContentsPropertyName { get; }
    #endregion Properties
  }
}
