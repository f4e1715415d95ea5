/*
 * Wraps a single Info string that also serves as the identity: Equals compares Info values and
 * GetHashCode hashes them.
 */
using ProfiCash.Interfaces.Models;
using System;

namespace ProfiCash.Models
{
    public class Note : Model, INote
    {
        public string Info { get; set; }
        static string getPK(INote obj)
        {
            return obj.Info;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is INote))
            {
                return false;
            }
            // object.Equals returns true for two null Info values and false when only one is null,
            // so all notes without text compare equal.
            return object.Equals(getPK(this), getPK((INote)obj));
        }
        /// <summary>
        /// A null Info gives a hash code of zero.
        /// </summary>
        public override int GetHashCode()
        {
            return getPK(this) == null ? 0 : getPK(this).GetHashCode();
        }
    }
}
