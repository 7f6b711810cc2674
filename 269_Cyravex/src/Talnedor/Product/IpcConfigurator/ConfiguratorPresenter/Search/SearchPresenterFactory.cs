/*
 * Creates a string search view model when T is string. For any other T it returns null, so callers
 * must check the result.
 */
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Search.ViewModels;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Search
{
	internal static class SearchPresenterFactory
	{
		public static ISearchPresenter<T> GetStringSearchPresenter<T>(SearchMetaInfo metaInfo)
		{
			if (typeof(T) == typeof(string))
			{
				return new StringSearchViewModel(metaInfo) as ISearchPresenter<T>;
			}

			return null;
		}
	}
}
