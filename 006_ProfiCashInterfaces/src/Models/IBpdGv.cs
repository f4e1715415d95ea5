/*
 * Holds an ID, a ParentID and Info text, so records can form a tree; this is not an IModel.
 */
namespace ProfiCash.Interfaces.Models
{
    public interface IBpdGv
    {
        int ID { get; set; }
        int ParentID { get; set; }
        string Info { get; set; }
    }
}
