namespace Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects
{
	using Cyravex.PropertyGrid;

	/// <summary>
	/// Interface for property items for the property grid. Can be used to update texts or highlighing.
	/// </summary>
	public interface IPropertyItem
	{
		/// <summary>
		/// Gets the internal property of type <see cref="PropertyGridItem"/> that will be displayed in the grid.
		/// </summary>
		PropertyGridItem PropertyInternal { get; }

		/// <summary>
		/// Gets or sets the state of the property value.
		/// </summary>
		PropertyStates PropertyState { get; set; }

		/// <summary>
		/// Gets or sets the warning text, used for displaying the warning icon.
		/// </summary>
		string WarningText { get; set; }

		/// <summary>
		/// Refreshes the property items texts from the catalog and then the previously assigned states.
		/// </summary>
		void Refresh();

		/// <summary>
		/// Refreshes the property items texts from the catalog.
		/// </summary>
		void Reset();
	}
}
