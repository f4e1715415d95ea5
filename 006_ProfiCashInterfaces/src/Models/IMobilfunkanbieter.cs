/*
 * Describes one entry by name, number and product name, with fixed amounts and an optional
 * variable amount range bounded by a minimum and a maximum.
 */
namespace ProfiCash.Interfaces.Models
{
  public interface IMobilfunkanbieter
  {
    /// <summary>
    /// The FixBetrag array and FixBetrag1 to FixBetrag3 are separate properties, and nothing here
    /// keeps them in step.
    /// </summary>
    decimal[] FixBetrag { get; set; }

    decimal MaxVariablerBetrag { get; set; }

    decimal MinVariablerBetrag { get; set; }

    string Name { get; set; }

    int Nr { get; set; }

    string Produktname { get; set; }

    bool VariablerBetragErlaubt { get; set; }



    decimal FixBetrag1 { get; set; }
    
    decimal FixBetrag2 { get; set; }
    
    decimal FixBetrag3 { get; set; }
    
  }
}
