namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Date field whose value stays in the backend's text form (dd.MM.yy); the view shows it as a
    /// date.
    /// </summary>
    public class StringStorageDateMember : StringMember
    {
    }
}
