/// <summary>
/// Table idents a dialog's record context is opened on.
/// </summary>
public static class DatabaseModes {
	/// <summary>The import/export descriptions (the text layouts of dialog 157).</summary>
	public const int Text = 39000;
}
