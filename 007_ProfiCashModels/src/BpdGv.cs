/*
 * Plain data holder pairing an ID and a ParentID with an Info string.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class BpdGv : IBpdGv
    {
        public int ID { get; set; }
        public int ParentID { get; set; }
        public string Info { get; set; }
        public BpdGv()
        { }
    }
}
