namespace Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects
{
	/// <summary>
	/// Interface for data for chart
	/// </summary>
	public interface ILoadData
	{
		/// <summary>
		/// Gets the end of the load
		/// </summary>
		double End { get; }

		/// <summary>
		/// Gets the start of the load.
		/// </summary>
		double Start { get; }

		/// <summary>
		/// Gets the type of the load.
		/// </summary>
		string LoadType { get; }

		/// <summary>
		/// Gets the header text.
		/// </summary>
		string HeaderText { get; }

		/// <summary>
		/// Gets the index of the element in a collection.
		/// </summary>
		int Index { get; }
	}
}
