/*
 * Creates S7 software controller devices and fills their options by driving a short-lived user
 * selection configurator core. Each operation builds fresh meta infos and a core bound to the
 * current Device, writes type, delivery type and IPC options into the core's model, and resets the
 * core in a finally block. AddArticle applies options derived from the article number before
 * returning the created article. CreateConnectionInternal re-applies only the IPC options, and
 * only for SoftwareControllerIpc connections. IPC values come from the current Device's first such
 * connection in the solution graph.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;
using System;
using System.Linq;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.Factory
{
	internal class SoftwareControllerDeviceFactory : DeviceFactory
	{
		private readonly IChangeTrackingService _changeTrackingService;
		private readonly ICommercialService _commercialService;
		private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
		private readonly ITextAppComponent _textAppComponent;
		private readonly IInfoWaitingPopUpService _waitingPopUpService;
		private readonly IDialogService _dialogService;

		public SoftwareControllerDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService,
			IProductService productService, ISolutionGraph solutionGraph, ITextAppComponent textAppComponent,
			IStateMachineClientBusiness stateMachineClientBusiness, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, ICommercialService commercialService, IDialogService dialogService,
			bool modifyExistingDevice) :
			base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
		{
			_textAppComponent = textAppComponent;
			_stateMachineClientBusiness = stateMachineClientBusiness;
			_changeTrackingService = changeTrackingService;
			_waitingPopUpService = waitingPopUpService;
			_commercialService = commercialService;
			_dialogService = dialogService;
		}

		/// <summary>
		/// Matches the single type the factory plugin reports as supported.
		/// </summary>
		protected override string DeviceType => "S7_1500_Software_Controller";

		/// <summary>
		/// The type option is set first, then the delivery type, then the IPC options. The created
		/// article is fetched before the reset, and the core is reset even if a step throws.
		/// </summary>
		public override Article AddArticle(string mlfb)
		{
			var metaInfos = CreateMetaInfos();

			var core = CreateCore(metaInfos);
			try
			{
				TrySetTypeOption(core, mlfb);

				TrySetDeliveryTypeOption(core, metaInfos, mlfb);

				TrySetIpcDevice(core.Model);

				return GetCreatedArticle(mlfb);
			}
			finally
			{
				core.Reset();
			}
		}

		private ProductsConfiguratorMetaInfos CreateMetaInfos()
		{
			return new ProductsConfiguratorMetaInfos(SolutionGraph, ProductService, LocaleAppComponent, _textAppComponent, _stateMachineClientBusiness, _changeTrackingService);
		}

		/// <summary>
		/// The core persists user selections against the current Device. The same factory object
		/// fills both factory parameters of the core.
		/// </summary>
		private UserSelectionConfiguratorCore CreateCore(ProductsConfiguratorMetaInfos metaInfos)
		{
			var factory = new SoftwareControllerConfiguratorFactory(metaInfos);
			var userSelectionService = new FactoryUserSelectionService(ProductService, SolutionGraph, Device);

			return new UserSelectionConfiguratorCore(UserSelectionPersistenceManager.CreateManagerWithPersistence(Device, userSelectionService),
				_changeTrackingService, factory, factory, _textAppComponent, _commercialService, _waitingPopUpService, LocaleAppComponent, _dialogService, userSelectionService, false);
		}

		public override Connection CreateConnectionInternal(Device source, Device target, string connectionType)
		{
			var connection = base.CreateConnectionInternal(source, target, connectionType);
			// Connections of any other type are returned unchanged, and no core is created for
			// them.
			if (connectionType != "SoftwareControllerIpc")
			{
				return connection;
			}

			var metaInfos = CreateMetaInfos();
			var core = CreateCore(metaInfos);
			try
			{
				// A fresh core is used just to re-apply the IPC options and is reset afterwards.
				TrySetIpcDevice(core.Model);
			}
			finally
			{
				core.Reset();
			}

			return connection;
		}

		public override Article AddArticle(Rack rack, string slotName, string mlfb)
		{
			// Software controller devices have no racks, so slot placement always throws.
			throw new NotImplementedException("Device has not racks.");
		}

		/// <summary>
		/// Creates the device with this factory's DeviceType, registers it in the project and marks
		/// it as an order.
		/// </summary>
		public override Device CreateDeviceInternal(Project project, string name)
		{
			var device = SolutionFactory.CreateDevice(name, DeviceType);

			ProjectHelper.AddDevice(SolutionGraph, project, device);

			device.IsOrder = true;

			return device;
		}

		private static void SetAssociateWithIpcOption(IGraph model)
		{
			var option = SoftwareControllerConfiguratorStructureHelper.GetAssociateWithIpc(model);
			if (null == option)
			{
				return;
			}

			option.Value = true;
		}

		private static void SetExistingIpcOption(IGraph model, Connection connection)
		{
			var option = SoftwareControllerConfiguratorStructureHelper.GetExistingIpcOption(model);
			if (null == option)
			{
				return;
			}

			// If the target id is not among AvailableValues, FirstOrDefault gives null and the
			// target id is assigned anyway. Either way the option ends up holding
			// connection.Target.Id.
			var ipc = option.AvailableValues.FirstOrDefault(value => value == connection.Target.Id);

			option.Value = ipc ?? connection.Target.Id;
		}

		private static void SetNewIpcOption(IGraph model)
		{
			var option = SoftwareControllerConfiguratorStructureHelper.GetNewIpcOption(model);
			if (null == option)
			{
				return;
			}

			option.Value = false;
		}

		private void TrySetDeliveryTypeOption(UserSelectionConfiguratorCore core, ProductsConfiguratorMetaInfos metaInfo, string mlfb)
		{
			var option = SoftwareControllerConfiguratorStructureHelper.GetDeliveryTypeOption(core.Model);
			// Reads the article's DeliveryType property as a string. A missing option or a blank
			// value leaves the option untouched.
			var deliveryType = metaInfo.ProductService.GetArticlePropertyValue(mlfb, "DeliveryType").AsString(null, false);

			if (option == null || string.IsNullOrWhiteSpace(deliveryType))
			{ 
				return;
			}

			// Maps, for example, "Upgrade Download" to
			// SoftwareController.DeliveryType.UpgradeDownload. Any other text leaves the option
			// unchanged.
			switch (deliveryType)
			{
				case "Download":
					option.Value = "SoftwareController.DeliveryType.Download";
					break;
				case "DVD":
					option.Value = "SoftwareController.DeliveryType.DVD";
					break;
				case "Upgrade Download":
					option.Value = "SoftwareController.DeliveryType.UpgradeDownload";
					break;
			}
		}

		private void TrySetIpcDevice(IGraph model)
		{
			// Only the Device's first SoftwareControllerIpc connection counts. Without one, no IPC
			// option is changed.
			var ipcConnection = SolutionGraph.GetConnections(Device).FirstOrDefault(conn => conn.ConnectionType == "SoftwareControllerIpc");
			if (null == ipcConnection)
			{
				return;
			}

			// The options are set in order: associate-with-IPC to true, new-IPC to false, then the
			// existing IPC taken from the connection target.
			SetAssociateWithIpcOption(model);

			SetNewIpcOption(model);

			SetExistingIpcOption(model, ipcConnection);
		}

		private void TrySetTypeOption(UserSelectionConfiguratorCore core, string mlfb)
		{
			var option = SoftwareControllerConfiguratorStructureHelper.GetTypeOption(core.Model);
			if (null == option)
			{
				return;
			}

			// The helper derives the option id from the article number, and it is assigned without
			// further checks.
			var optionId = InvalidIpcMlfbsForSoftwareControllerHelper.SoftwareControllerOptionIdFromMlfb(mlfb, ProductService);

			option.Value = optionId;
		}
	}
}
