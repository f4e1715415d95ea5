/*
 * Contract for listing, creating, updating and deleting assignment criteria models. Every call
 * except Create takes the FrmNr value, and GetNextNumber returns the next number as a string
 * rather than an int.
 */
using System.Collections.Generic;
using ProfiCash.Interfaces.Models.AssignmentCriteria;

namespace ProfiCash.Interfaces.Services.AssignmentCriteria
{
    public interface IAssignmentCriteriaService
    {
        List<IAssignmentCriteriaModel> GetAll(int FrmNr);
        bool Delete(int FrmNr, IAssignmentCriteriaModel model);
        bool Update(int FrmNr, IAssignmentCriteriaModel model);
        IAssignmentCriteriaModel Create();
        string GetNextNumber(int frmNr);
    }
}
