/*
 * Holds one applicant account model for a view and raises a property-change notification each time
 * it is replaced; the class is registered for multi-instance resolution and can be moved by drag
 * and drop.
 */
namespace ProfiCash.ViewModels
{
  using Common.Attributes;
  using Interfaces.DragAndDrop;
  using Interfaces.Models;
  using Interfaces.ViewModels;
  using Base;

  [IoCRegistration(typeof(IApplicantAccountViewModel), IoCInstantiationType.MultiInstance)]
  public class ApplicantAccountViewModel : ViewModelBase, IApplicantAccountViewModel, IDragableItem
  {
    #region Fields

    private IApplicantAccount applicantAccount;

    #endregion

    #region Properties

    public IApplicantAccount ApplicantAccount
    {
      get => this.applicantAccount;

      set
      {
        this.applicantAccount = value;
        this.RaisePropertyChanged(() => this.ApplicantAccount);
      }
    }

    #endregion
  }
}
