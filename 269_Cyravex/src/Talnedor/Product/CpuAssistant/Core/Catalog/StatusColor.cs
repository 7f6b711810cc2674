namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Catalog
{
	/// <summary>
	/// Values of results for cpu load direct comparison.
	/// </summary>
	internal enum StatusColor
	{
		/// <summary>
		/// Value is somewhere between -1 and 0.
		/// </summary>
		Unspecified,

		/// <summary>
		/// Value is less than zero.
		/// </summary>
		Green,

		/// <summary>
		/// Value is zero or between 0 and 0.7.
		/// </summary>
		Yellow,

		/// <summary>
		/// Value is greater than 0.7.
		/// </summary>
		Red,
	}
}
