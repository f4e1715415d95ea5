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
        /// <summary>
        /// The user table index opened for these profile kinds is the value itself: 2 for g_user,
        /// 3 for g_city, 4 for g_template.
        /// </summary>
        g_user = 2,
        g_city = 3,
        g_template = 4,
    }
}
