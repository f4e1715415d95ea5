/*
 * Customer IModel with Alias, Name, Zusatz, two address lines, and Kndnr and Fibu strings. It also
 * has StKnd and LS flags, a decimal Skonto, four Zweck strings and an int Gruppe. The Kategorie
 * and UKategorie pair matches ICategory, and ZahlgsZiel and Referenz close the list.
 */
using ProfiCash.Interfaces.Models.Base;

namespace ProfiCash.Interfaces.Models
{
    public interface ICustomer : IModel
    {
        string Alias { get; set; }
        string Name { get; set; }
        string Zusatz { get; set; }
        string Addr1 { get; set; }
        string Addr2 { get; set; }
        string Kndnr { get; set; }
        string Fibu { get; set; }
        bool StKnd { get; set; }
        bool LS { get; set; }
        decimal Skonto { get; set; }
        string Zweck { get; set; }
        string Zweck2 { get; set; }
        string Zweck3 { get; set; }
        string Zweck4 { get; set; }
        int Gruppe { get; set; }
        string Kategorie { get; set; }
        string UKategorie { get; set; }
        int ZahlgsZiel { get; set; }
        string Referenz { get; set; }
    }
}
