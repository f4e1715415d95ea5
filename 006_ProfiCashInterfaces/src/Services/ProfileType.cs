namespace ProfiCash.Interfaces.Services
{
    /// <summary>
    /// Profile kinds; values start at 1.
    /// </summary>
    public enum ProfileType
    {
        User = 1,
        Menu = 2,
        Account = 3,
        All = 4,
    }
}
