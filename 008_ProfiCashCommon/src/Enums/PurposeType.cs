namespace ProfiCash.Common.Enums
{
    /// <summary>
    /// defines '22b purpose or '100 EndToEnd
    /// </summary>
    public enum PurposeType
    {
        /// <summary>
        /// 22b purpose
        /// </summary>
        Purpose,
        /// <summary>
        /// 100 EndToEnd
        /// </summary>
        End2End
    }
}
