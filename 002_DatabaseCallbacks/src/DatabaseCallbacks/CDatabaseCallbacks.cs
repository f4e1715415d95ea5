namespace DatabaseCallbacks {
	/// <summary>
	/// Empty class.
	/// </summary>
	public class CDatabaseCallbacks	{
		public CDatabaseCallbacks() {
		}
	}
}
