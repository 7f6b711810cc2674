/*
 * Wraps a preconfigured IPC for display as its localized name from the IPC service followed by its
 * Mlfb in parentheses. StockName asks the service on every read, and DisplayName and ToString
 * build on it. Dispose nulls all three fields, so reading any property afterwards throws.
 */
using Cyravex.Base.Services;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Windows.Prism;
using Cyravex.XGraph;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels
{
	internal class StockVariantViewModel : ViewModelBase
	{
		#region Private Members

		private IIpcService _ipcService;
		private IXGraph _ipcStructure;
		private PreConfiguredIpc _preConfiguredIpc;

		#endregion

		#region Constructor

		public StockVariantViewModel(PreConfiguredIpc preConfiguredIpc, IXGraph ipcStructure, IIpcService ipcService)
		{
			_preConfiguredIpc = preConfiguredIpc;
			_ipcStructure = ipcStructure;
			_ipcService = ipcService;
		}

		#endregion

		#region Public Properties

		public string DisplayName => ToString();

		public string Mlfb => _preConfiguredIpc.Mlfb;

		/// <summary>
		/// Nothing is cached, so every read of StockName, DisplayName or ToString calls the
		/// service.
		/// </summary>
		public string StockName => _ipcService.GetLocaleText(_ipcStructure, _preConfiguredIpc, TextTypes.Name);

		#endregion

		#region Public Methods & Functions

		public override void Dispose()
		{
			_preConfiguredIpc = null;
			_ipcService = null;
			_ipcStructure = null;
		}

		/// <summary>
		/// For example, a name "N" and Mlfb "M" give "N (M)".
		/// </summary>
		public override string ToString() => StockName + " (" + Mlfb + ")";

		#endregion
	}
}
