/*
 * Eight named resource groups, valued 0 (Brushes) to 7 (DragAndDropTemplates) in declaration
 * order.
 */
namespace ProfiCash.Helpers
{
    public enum ResourceType
    {
        Brushes,
        Converters,
        PrintDataTemplates,
        GenericStyles,
        Layouts,
        SizeDefinitions,
        TextEditStyles,
        DragAndDropTemplates
    }
}
