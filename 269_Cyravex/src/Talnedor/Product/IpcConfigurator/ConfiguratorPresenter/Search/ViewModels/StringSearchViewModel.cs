using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Search.ViewModels
{
	/// <summary>
	/// String-typed search view model that also exposes the meta info's character casing.
	/// CharacterCasing reads SearchMetaInfo without a null check, and Dispose sets it to null.
	/// </summary>
	internal class StringSearchViewModel : SearchViewModel<string>
	{
		public CharacterCasing CharacterCasing => SearchMetaInfo.CharacterCasing;


		#region Constructor

		protected internal StringSearchViewModel(SearchMetaInfo searchMetaInfo)
			: base(searchMetaInfo)
		{
		}

		#endregion
	}
}
