/*
 * Holds one Mobilfunkanbieter entry: number, name, product name, whether a variable amount is
 * allowed with its minimum and maximum, and fixed amounts as an array and three single values.
 */
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
	public class Mobilfunkanbieter : IMobilfunkanbieter
	{
		public int Nr { get; set; }
		public string Name { get; set; }
		public string Produktname { get; set; }
		public bool VariablerBetragErlaubt { get; set; }
		public decimal MinVariablerBetrag { get; set; }
		public decimal MaxVariablerBetrag { get; set; }
		public decimal[] FixBetrag { get; set; }
		public decimal FixBetrag1 { get; set; }
		public decimal FixBetrag2 { get; set; }
		public decimal FixBetrag3 { get; set; }
	}
}
