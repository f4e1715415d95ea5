/*
 * Declares a cloneable model that groups assignment criteria: the string members Nr, Category,
 * SubCategory and Info, plus a settable list of key/value criteria.
 */
using ProfiCash.Interfaces.Models.Base;
using System;
using System.Collections.Generic;

namespace ProfiCash.Interfaces.Models.AssignmentCriteria
{
    public interface IAssignmentCriteriaModel : IModel, ICloneable
    {
        string Nr { get; set; }
        string Category { get; set; }
        string SubCategory { get; set; }
        string Info { get; set; }
        List<IAssignmentProperty> CriteriaList { get; set; }
    }
}
