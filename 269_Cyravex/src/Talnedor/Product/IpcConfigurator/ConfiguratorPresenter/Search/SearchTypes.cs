namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Search
{
	/// <summary>
	/// Represents the list of search behavouir types.
	/// </summary>
	internal enum SearchTypes
	{
		/// <summary>
		/// Behaviour for search box that searches for an element.
		/// </summary>
		Search,

		/// <summary>
		/// Behaviour for selection box that filters the elements in its selection list box.
		/// </summary>
		Filter,

		/// <summary>
		/// Undefined behaviour, if is set by error to the search box presenter a warning should be located.
		/// </summary>
		Undefine = 99,
	}
}
