namespace ProfiCash.Common
{
    /// <summary>
    /// Handler for change notifications.
    /// </summary>
    /// <param name="sender">the sender</param>
    /// <param name="e">the change arguments</param>
    public delegate void ChangeHandler(object sender, ChangeArgs e);
}
