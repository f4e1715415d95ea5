/*
 * Data holder carrying a single section string set at construction.
 */
namespace ProfiCash.Helpers { 
public class SimpleData
{
    public string Section {
        get;set;
    }

    public SimpleData(string section)
    {
        Section = section;
    }
}
}
