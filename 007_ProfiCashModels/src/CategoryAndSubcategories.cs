/*
 * Holds a category, the subcategory chosen within it and the subcategories offered for it.
 */
using System;
using System.Collections.Generic;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class CategoryAndSubcategories : Model, ICategoryAndSubcategories
	{
		public CategoryAndSubcategories()
		{
			// Starts empty rather than null, so callers can add entries at once.
			this.Subcategories = new List<string>();
		}

		public String Category { get; set; }
		public String SelectedSubcategory { get; set; }
		public List<String> Subcategories { get; set; }
	}
}
