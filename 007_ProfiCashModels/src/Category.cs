/*
 * Holds a Kategorie with its UKategorie and a Children list of names. Identity uses Kategorie and
 * UKategorie joined, and Children takes no part in equality.
 */
using System;
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class Category : Model, ICategory
    {
        public List<string> Children { get; }

        public string Kategorie { get; set; }

        public string UKategorie { get; set; }

        private static string getPK(ICategory obj)
        {
            return obj.Kategorie + obj.UKategorie;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is ICategory)
            {
                return Object.Equals(getPK(this), getPK((ICategory)obj));
            }
            return false;
        }

        public override int GetHashCode()
        {
            return getPK(this).GetHashCode();
        }

        public Category()
        {
            Children = new List<string>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so Children exists before Add. ukategorie
        /// must not be null because Trim is called on it, and a blank or all-space value adds no
        /// child. UKategorie itself is left unset, so the key is Kategorie alone.
        /// </summary>
        public Category(string kategorie, string ukategorie) : this()
        {
            Kategorie = kategorie;

            if (ukategorie.Trim().Length > 0)
            {
                Children.Add(ukategorie);
            }
        }

        public override string ToString()
        {
            return Kategorie;
        }
    }
}
