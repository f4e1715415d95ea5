using ProfiCash.Interfaces.Models.AssignmentCriteria;

namespace ProfiCash.Models.AssignmentCriteria
{
    /// <summary>
    /// One criterion of an assignment rule: a transaction field and the value it must have.
    /// </summary>
    public class AssignmentProperty : Model, IAssignmentProperty
    {
        public ITransactionField Key { get; set; }
        public object Value { get; set; }
    }
}
