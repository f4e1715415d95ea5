/*
 * Plain data record with Mode, Firma, User, Cname and Zeit; it defines no Equals of its own.
 */
using ProfiCash.Interfaces.Models;
using System;

namespace ProfiCash.Models
{
    public class Dfue : Model, IDfue
    {
        public int Mode { get; set; }
        public int Firma { get; set; }
        public string User { get; set; }
        public string Cname { get; set; }
        public DateTime Zeit { get; set; }
    }
}
