/*
 * Names two comparison kinds, equality and greater-or-equal, with fixed numeric values.
 */
namespace ProfiCash.Services.Database {

	public enum QueryOperator {
		/// <summary>
		/// Explicit values keep each member's number stable if members are reordered.
		/// </summary>
		Equal = 0,
		GreaterOrEqual = 1,
	}
}
