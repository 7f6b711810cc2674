/*
 * Plugin that hands out software controller device factories for the one device type
 * S7_1500_Software_Controller. The services are injected once and kept. GetDeviceFactory combines
 * them with the solution graph given on each call into a new SoftwareControllerDeviceFactory,
 * passing false for modifyExistingDevice. The deviceType argument is not checked, so every type
 * yields the same kind of factory.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Plugin;
using System.Collections.Generic;
using IDeviceFactory = Cyravex.Business.SelectionTool.Services.IDeviceFactory;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.Factory
{
	/// <summary>
	/// <see cref="IDeviceFactoryPlugin"/> implementation for special device type S7 SoftwareController.
	/// </summary>
   
	public class SoftwareControllerDeviceFactoryPlugin : IDeviceFactoryPlugin
	{
		private readonly IAccessoryTypeService _accessoryTypeService;
		private readonly IChangeTrackingService _changeTrackingService;
		private readonly ICommercialService _commercialService;
		private readonly ILocaleAppComponent _localeAppComponent;
		private readonly IProductService _productService;
		private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
		private readonly ITextAppComponent _textAppComponent;
		private readonly IInfoWaitingPopUpService _waitingPopUpService;
		private readonly IDialogService _dialogService;

		/// <summary>
		/// dialogService is optional, defaults to null, and is passed on to each factory unchanged.
		/// </summary>
		public SoftwareControllerDeviceFactoryPlugin(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService,
			IProductService productService, ITextAppComponent textAppComponent, 
			IStateMachineClientBusiness stateMachineClientBusiness, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, ICommercialService commercialService, IDialogService dialogService = null)
		{
			_localeAppComponent = localeAppComponent;
			_accessoryTypeService = accessoryTypeService;
			_productService = productService;
			_textAppComponent = textAppComponent;
			_stateMachineClientBusiness = stateMachineClientBusiness;
			_changeTrackingService = changeTrackingService;
			_waitingPopUpService = waitingPopUpService;
			_commercialService = commercialService;
			_dialogService = dialogService;
		}

		/// <summary>
		/// The iterator yields exactly one device type.
		/// </summary>
		public IEnumerable<string> SupportedDeviceTypes
		{
			get
			{
				yield return "S7_1500_Software_Controller";
			}
		}

		/// <summary>
		/// A new factory is created on every call, so separate solution graphs share only the
		/// injected services.
		/// </summary>
		public IDeviceFactory GetDeviceFactory(ISolutionGraph solutionGraph, string deviceType)
		{
			return new SoftwareControllerDeviceFactory(_localeAppComponent, _accessoryTypeService, _productService,
				solutionGraph, _textAppComponent, _stateMachineClientBusiness, _changeTrackingService, _waitingPopUpService, _commercialService, _dialogService, false);
		}
	}     
}
