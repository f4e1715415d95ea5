namespace ProfiCash.Services.Database
{
    /// <summary>
    /// Index numbers passed where a cursor's index is expected.
    /// </summary>
    public static class CursorType
    {
        public const int Dynamic = 1;
    }
}
