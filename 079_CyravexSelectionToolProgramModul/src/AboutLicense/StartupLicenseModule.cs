/*
 * Creates the startup license view model from the injected service wrapper when the module is
 * built. Once Prism calls Initialize, it registers that same instance with the navigation manager
 * under the view model's module name.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.SelectionTool.Program.Modules.AboutLicense.ViewModels;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.AboutLicense
{
	public class StartupLicenseModule:IModule
	{
		private readonly INavigationManager _navigationManager;

		public StartupLicenseModule(AboutLicenseServiceWrapper serviceWrapper,
			INavigationManager navigationManager)
		{
			_navigationManager = navigationManager;
			StartupLicenseViewModel = new StartupLicenseViewModel(serviceWrapper);
		}

		public StartupLicenseViewModel StartupLicenseViewModel { get; }

		public void Initialize()
		{
			_navigationManager.RegisterModule(StartupLicenseViewModel.ApplikationModuleName,StartupLicenseViewModel);
		}
	}
}
