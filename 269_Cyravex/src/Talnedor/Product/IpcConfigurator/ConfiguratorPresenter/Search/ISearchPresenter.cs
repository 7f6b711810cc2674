namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Search
{
	using System;
	using Core;

	/// <summary>
	/// Mlfb search presenter interface.
	/// </summary>
	/// <typeparam name="T">Generic object that will be returned as result of this search.</typeparam>
	internal interface ISearchPresenter<T> : IDisposable
	{
		/// <summary>
		/// Occurs when an item has been found that provides the requested search object to the rest of the UI.
		/// </summary>
		event Action<T> SearchObjectChanged;

		/// <summary>
		/// Occurs when a search parsing finished, but no item has been found from the requested search object.
		/// </summary>
		event Action SearchObjectCleared;

		/// <summary>
		/// Gets the search and filter box meta information which holds all required data.
		/// </summary>
		SearchMetaInfo SearchMetaInfo { get; }
	}
}
