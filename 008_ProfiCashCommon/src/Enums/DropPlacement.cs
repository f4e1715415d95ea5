namespace ProfiCash.Common.Enums
{
    /// <summary>
    /// define the DropPlacement Values
    /// </summary>
    public enum DropPlacement
    {
        /// <summary>
        /// No Drop location identified
        /// </summary>
        None = 0,

        /// <summary>
        /// Drop Task Top 
        /// </summary>
        Top = 1,

        /// <summary>
        /// Drop Task Bottom
        /// </summary>
        Bottom = 2,

        /// <summary>
        /// Drop on the Task itself
        /// </summary>
        Inside = 3
    }
}
