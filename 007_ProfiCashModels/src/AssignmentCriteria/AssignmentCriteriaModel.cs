using System.Collections.Generic;
using ProfiCash.Interfaces.Models.AssignmentCriteria;

namespace ProfiCash.Models.AssignmentCriteria
{
    /// <summary>
    /// A numbered assignment rule: its criteria and the category, subcategory and info it assigns.
    /// </summary>
    public class AssignmentCriteriaModel : Model, IAssignmentCriteriaModel
    {
        public string Nr { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public string Info { get; set; }
        /// <summary>
        /// Starts empty, so a new rule's editor can add criteria to it before the first save.
        /// </summary>
        public List<IAssignmentProperty> CriteriaList { get; set; } = new List<IAssignmentProperty>();
    }
}
