/*
 * Builds the devices of a generated plant solution from the user's selections in the configurator
 * model. The static Create method picks a concrete subclass by device-type key, and that
 * subclass's CreateDevices drives the shared protected helpers here. The helpers build devices,
 * modules and accessories in the solution graph, then register each result in the shared
 * DeviceCollector. Runtime options are read from the model and turned into ordered accessories or
 * graph path values on the device. Every helper reads the model, services and solution graph that
 * the constructor captures once from the result calculator.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core;
	using Cyravex.Base.Prism.SelectionTool.Commands.Business;
	using Cyravex.Base.Services;
	using Cyravex.Base.ValueObjects.ModuleAccessories;
	using Cyravex.Business.Model;
	using Cyravex.Business.Services;
	using Cyravex.Business.SelectionTool.Helper;
	using Cyravex.Business.SelectionTool.Model;
	using Cyravex.Business.SelectionTool.Model.Extensions;
	using Cyravex.Collections;
	using Cyravex.Collections.Generic;
	using Cyravex.Graph;
	using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
	using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
	using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
	using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
	using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
	using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
	using Cyravex.XGraph;

	using Constants = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.Constants;
	using ResultCalculatorBase = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.ResultCalculatorBase;
	using MlfbHelper = SelectionTool.Product.PlantConfigurator.Helper.MlfbHelper;
	using StructureHelper = SelectionTool.Product.PlantConfigurator.Helper.StructureHelper;
	using UserSelectionPlantConfiguratorHelper = SelectionTool.Product.PlantConfigurator.Helper.UserSelectionPlantConfiguratorHelper;

	internal abstract class DeviceCreator
	{
		/// <summary>
		/// Maps each concrete creator type to the device-type keys it handles. There are ten
		/// entries and no key appears twice, so the Single lookup in Create finds at most one type.
		/// Only one creator type lists several keys (seven).
		/// </summary>
		private static readonly Dictionary<Type, IEnumerable<string>> SupportedDeviceTypes = new Dictionary<Type, IEnumerable<string>>
		{
			{ typeof(S71200DeviceCreator), new[] { "S7_1200" } },
			{ typeof(S71500DeviceCreator), new[] { "S7_1500" } },
			{ typeof(S71500SoftwareControllerDeviceCreator), new[] { "S7_1500_Software_Controller" } },
			{ typeof(Et200SpDeviceCreator), new[] { "ET200_SP" } },
			{ typeof(Et200MpDeviceCreator), new[] { "ET200_MP" } },
			{ typeof(Et200AlDeviceCreator), new[] { "ET200_AL" } },
			{ typeof(Et200ProDeviceCreator), new[] { "ET200_PRO" } },
			{ typeof(WinCcDeviceCreator), new[] { "WinCCV20" } },
			{ typeof(Step7DeviceCreator), new[] { "STEP7V20" } },
			{ typeof(PowerSupplyDeviceCreator), new[] { "SitopCompact", "LogoPower", "SitopLite", "SitopSmart", "SitopPsu6200", "SitopModular", "SitopPsu8600" } }
		};

		/// <summary>
		/// Supplied by the caller, so mappings added through AddCompositionToProjectMapping go into
		/// that object rather than into one owned by this creator.
		/// </summary>
		private readonly CompositionToProjectMapping _compositionToProjectMapping;
		private readonly IConfigurationWizardService _configurationWizardService;
		private readonly ResultCalculatorBase _resultCalculator;

		/// <summary>
		/// Copies the model, service wrapper, solution graph and wizard service from the result
		/// calculator once. Later reads therefore use these captured references, not whatever the
		/// calculator's properties return afterwards.
		/// </summary>
		protected DeviceCreator(
			ResultCalculatorBase resultCalculator,
			CompositionToProjectMapping compositionToProjectMapping,
			DeviceCollector deviceCollector)
		{
			_resultCalculator = resultCalculator;
			_compositionToProjectMapping = compositionToProjectMapping;
			Model = resultCalculator.Model;
			ServiceWrapper = resultCalculator.ServiceWrapper;
			SolutionGraph = resultCalculator.SolutionGraph;
			_configurationWizardService = _resultCalculator.ConfigurationWizardService;
			DeviceCollector = deviceCollector;
		}

		/// <summary>
		/// Shared store for everything this creator builds; the public device, panel, IPC and
		/// software properties below only read from it.
		/// </summary>
		protected DeviceCollector DeviceCollector { get; }

		public IEnumerable<Device> Devices
		{
			get { return DeviceCollector.Devices; }
		}

		public IEnumerable<Device> Ipcs
		{
			get { return DeviceCollector.Ipcs; }
		}

		protected IGraph Model { get; }

		public IEnumerable<Device> Panels
		{
			get { return DeviceCollector.Panels; }
		}

		protected ServiceWrapper ServiceWrapper { get; }

		public Device SoftwareControllerDevice
		{
			get { return DeviceCollector.SoftwareControllerDevice; }
		}

		protected ISolutionGraph SolutionGraph { get; }

		public Device Step7SoftwareDevice
		{
			get { return DeviceCollector.Step7SoftwareDevice; }
		}

		public Device WinCcSoftwareDevice
		{
			get { return DeviceCollector.WinCcSoftwareDevice; }
		}

		/// <summary>
		/// Each subclass builds its devices here, using the protected helpers and registering
		/// results in DeviceCollector.
		/// </summary>
		public abstract void CreateDevices(IResultWorker worker);

		protected void AddCompositionToProjectMapping(UserSelectionConfiguratorListElement unit, int copyNumber, Project project)
		{
			_compositionToProjectMapping.Add(unit, copyNumber, project);
		}

		protected void AddErrorMessage(string errorId)
		{
			// Errors are collected as ids on the result calculator instead of being thrown, so
			// device creation can continue past them.
			_resultCalculator.ErrorMessages.Add(errorId);
		}

		/// <summary>
		/// Creates the device and attaches it under the parent project in one step; callers still
		/// have to add articles and register the device with the collector.
		/// </summary>
		protected Device AddNewDevice(string deviceType, string deviceName, Project parent)
		{
			Device device = SolutionFactory.CreateDevice(deviceName, deviceType);
			ProjectHelper.AddDevice(SolutionGraph, parent, device);
			return device;
		}

		/// <summary>
		/// Returns null when no creator handles the key, when more than one would match (Single
		/// throws), or when construction throws. The chosen type needs a constructor taking the
		/// result calculator, mapping and collector in that order, because Activator.CreateInstance
		/// matches on these three arguments. Example: "ET200_MP" maps to Et200MpDeviceCreator; an
		/// unknown key gives null.
		/// </summary>
		public static DeviceCreator Create(string deviceType, ResultCalculatorBase resultCalculator, CompositionToProjectMapping compositionToProjectMapping, DeviceCollector deviceCollector)
		{
			try
			{
				return (DeviceCreator)Activator.CreateInstance(
					SupportedDeviceTypes
						.Where(item => item.Value.Contains(deviceType))
						.Select(i => i.Key)
						.Single(),
					resultCalculator,
					compositionToProjectMapping,
					deviceCollector);
			}
			catch (Exception)
			{
				// ignored, if no device creator for this device type
				return null;
			}
		}

		/// <summary>
		/// Assembles a runtime-option configurator core for a panel device. Its persistence manager
		/// stores selections under the "RuntimeOptions" key and keeps the given article number from
		/// the catalog. SetRuntimeOptionsInPanel reads only the resulting Model from it.
		/// </summary>
		private UserSelectionConfiguratorCore CreateCore(Device panelDevice, string mlfb)
		{
			ModelInitializer modelInitializer = new ModelInitializer();
			RuntimeOptionFactory userSelectionConfiguratorFactory = new RuntimeOptionFactory(modelInitializer, mlfb, panelDevice, ServiceWrapper.AccessoryTypeService, ServiceWrapper.ConfigurationWizardService, ServiceWrapper.ProductService, ServiceWrapper.SolutionGraph, ServiceWrapper.LocaleAppComponent);
			LocalGraphUserSelectionService userSelectionService = new LocalGraphUserSelectionService(SolutionGraph, ServiceWrapper.ProductService, panelDevice);
			IUserSelectionPersistenceManager userSelectionPersistenceManager = Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager.UserSelectionPersistenceManager.CreateManagerWithPersistence(panelDevice, userSelectionService);
			userSelectionPersistenceManager.UserSelectionsKey = "RuntimeOptions";
			userSelectionPersistenceManager.SetMlfbsToKeepFromCatalog(ServiceWrapper.ProductService, SolutionGraph, ServiceWrapper.LocaleAppComponent.CurrentCulture, mlfb);
			return new UserSelectionConfiguratorCore(
				userSelectionPersistenceManager,
				ServiceWrapper.ChangeTrackingService,
				userSelectionConfiguratorFactory,
				modelInitializer,
				ServiceWrapper.TextAppComponent,
				ServiceWrapper.CommercialService,
				ServiceWrapper.InfoWaitingPopUpService,
				ServiceWrapper.LocaleAppComponent,
				ServiceWrapper.DialogService,
				ServiceWrapper.UserSelectionService);
		}

		/// <summary>
		/// Reads the network type and failsafe flag from the model on each call, so a DeviceInfo
		/// reflects the selections at the moment it is built.
		/// </summary>
		private DeviceInfo CreateDeviceInfo(string name, int maxWidth, DeviceType deviceType)
		{
			string selectedNetworkType = StructureHelper.GetSelectedNetworkType(Model);
			bool isFailsafeSelected = StructureHelper.IsFailsafeSelected(Model);
			return new DeviceInfo(name, maxWidth, isFailsafeSelected, selectedNetworkType, deviceType);
		}

		/// <summary>
		/// Same as the private overload, but it passes 0.0 as the width for callers that have no
		/// width limit to give.
		/// </summary>
		protected DeviceInfo CreateDeviceInfo(string name, DeviceType deviceType)
		{
			string selectedNetworkType = StructureHelper.GetSelectedNetworkType(Model);
			bool isFailsafeSelected = StructureHelper.IsFailsafeSelected(Model);
			return new DeviceInfo(name, 0.0, isFailsafeSelected, selectedNetworkType, deviceType);
		}

		/// <summary>
		/// Naming is delegated to the business command helper, which gets the parent project and
		/// type id so it can build the name for that project.
		/// </summary>
		protected string CreateDeviceName(Project parent, string deviceTypeId)
		{
			return BusinessCommandHelper.CreateDeviceName(ServiceWrapper.ProductService, SolutionGraph, parent, deviceTypeId, ServiceWrapper.CurrentCulture);
		}

		/// <summary>
		/// Uses int.MaxValue as the width, so this device gets no width limit. If the interface
		/// module cannot be plugged, this throws before registration, so the collector never holds
		/// a device without its interface module.
		/// </summary>
		private Et200AlBuilder CreateEt200AlBuilder(string name, string imMlfb, string cableLength, Project parent)
		{
			DeviceInfo deviceInfo = CreateDeviceInfo(name, int.MaxValue, Constants.DeviceTypeInstances.Et200Al);
			Et200AlBuilder result = new Et200AlBuilder(ServiceWrapper, SolutionGraph, deviceInfo, cableLength, parent);
			if (!result.AddModule(imMlfb))
			{
				throw new PlantConfiguratorException("Could not plug IM into ET 200AL: " + imMlfb);
			}
			DeviceCollector.AddDevice(result.Device);
			return result;
		}

		/// <summary>
		/// Takes the first interface-module article from the group that matches the selected
		/// network type; First throws if none match. The unit's module-distance option value is
		/// passed on as the cable length.
		/// </summary>
		protected Et200AlBuilder CreateEt200AlBuilderWithIm(UserSelectionConfiguratorListElement unit, Project parent)
		{
			var interfaceModuleMembers = ServiceWrapper.GetArticleGroupMembers("ET200_AL", "Interfacemodule");
			string networkType = StructureHelper.GetSelectedNetworkType(Model);
			string im = MlfbHelper.FilterByNetworkType(ServiceWrapper, interfaceModuleMembers, networkType).First();

			string name = CreateDeviceName(parent, "ET200_AL");
			var option = StructureHelper.GetUnitModuleDistanceOption(Model, unit);
			return CreateEt200AlBuilder(name, im, option.Value, parent);
		}

		/// <summary>
		/// Builds onto an existing device and reuses its name and the type-instance constant from
		/// the other builder. Unlike the other builders, this one plugs no interface module and
		/// does not register the device, because the device already exists.
		/// </summary>
		protected Et200AlBuilder CreateEt200AlInEt200SpBuilder(string cableLength, Device device)
		{
			DeviceInfo deviceInfo = CreateDeviceInfo(device.Name, int.MaxValue, Constants.DeviceTypeInstances.Et200Sp);
			return new Et200AlBuilder(ServiceWrapper, SolutionGraph, deviceInfo, cableLength, device);
		}

		/// <summary>
		/// The unit's maximum width limits the device. Registration happens only after the
		/// interface module is plugged.
		/// </summary>
		protected BuilderBase CreateEt200MpBuilder(string name, string imMlfb, int unitMaxWidth, Project target)
		{
			DeviceInfo deviceInfo = CreateDeviceInfo(name, unitMaxWidth, Constants.DeviceTypeInstances.Et200Mp);
			Et200MpBuilder result = new Et200MpBuilder(ServiceWrapper, SolutionGraph, deviceInfo, target);
			if (!result.AddModule(imMlfb))
			{
				throw new PlantConfiguratorException("Could not plug IM into ET 200MP: " + imMlfb);
			}
			DeviceCollector.AddDevice(result.Device);
			return result;
		}

		/// <summary>
		/// Runtime options are applied right after the interface module is plugged, because
		/// SetRuntimeOptionsInDevice reads the builder's current slot and device.
		/// </summary>
		private Et200ProBuilder CreateEt200ProBuilder(string name, string imMlfb, int maxWidth, Project parent, UserSelectionConfiguratorListElement unit)
		{
			var deviceInfo = CreateDeviceInfo(name, maxWidth, Constants.DeviceTypeInstances.Et200Pro);
			Et200ProBuilder result = new Et200ProBuilder(ServiceWrapper, SolutionGraph, deviceInfo, parent);
			if (!result.AddModule(imMlfb))
			{
				throw new PlantConfiguratorException("Could not plug IM into ET 200Pro: " + imMlfb);
			}
			SetRuntimeOptionsInDevice(imMlfb, unit, result);
			DeviceCollector.AddDevice(result.Device);
			return result;
		}

		/// <summary>
		/// Finds the unit's pair among those the helper returns as outside pairs; First throws if
		/// the unit has none. The pair's Im composition, not the unit, is then passed on as the
		/// source of runtime options.
		/// </summary>
		protected Et200ProBuilder CreateEt200ProBuilderWithIm(UserSelectionConfiguratorListElement unit, Project parent)
		{
			UnitImPair unitImPair = StructureHelper.GetUnitImPairsOutside(Model).First(pair => pair.Unit == unit);
			UserSelectionConfiguratorOptionalString im = StructureHelper.GetImMlfbOption(Model, unitImPair.Im);
			string name = CreateDeviceName(parent, "ET200_PRO");
			UserSelectionConfiguratorOptionalInt maxWidth = StructureHelper.GetUnitMaxWidthOption(Model, unit);
			return CreateEt200ProBuilder(name, im.Value, maxWidth.Value, parent, unitImPair.Im);
		}

		/// <summary>
		/// The steps run in this order: plug the interface module, apply runtime options, add the
		/// optional license accessory, add a bus adapter, set the base-unit flag and register. The
		/// bus adapter step looks for the plugged module among the device's ordered articles, so it
		/// has to run after AddModule.
		/// </summary>
		protected Et200SpBuilder CreateEt200SpBuilder(string name, string imMlfb, int unitMaxWidth, Project parent, UnitImPair unitImPair)
		{
			DeviceInfo deviceInfo = CreateDeviceInfo(name, unitMaxWidth, Constants.DeviceTypeInstances.Et200Sp);
			Et200SpBuilder result = new Et200SpBuilder(ServiceWrapper, SolutionGraph, deviceInfo, imMlfb, parent);
			if (!result.AddModule(imMlfb))
			{
				throw new PlantConfiguratorException("Could not plug IM into ET 200SP: " + imMlfb);
			}
			SetRuntimeOptionsInDevice(imMlfb, unitImPair.Im, result);

			var singleRuntimeLicenseOption = UserSelectionStructureHelper.GetChildString(Model, unitImPair.Im, "SingleRuntimeLicenseOption");
			AddSimaticSafeKinematicLicense(singleRuntimeLicenseOption, result);

			AddBusAdapterIfNecessary(imMlfb, result);

			// The optimization value is read from the result calculator's model, which is the same
			// object that Model captured at construction.
			if (StructureHelper.GetBaseUnitOptimizationOption(_resultCalculator.Model).ValueIsEqualTo("BaseUnitOptimization.TwoSlot"))
			{
				result.Device["BaseUnitOptimization"] = "TwoSlot";
			}

			DeviceCollector.AddDevice(result.Device);
			return result;
		}

		/// <summary>
		/// Adds the license article only when the option exists, is visible and has a value; a
		/// hidden option with a stale value is ignored.
		/// </summary>
		private static void AddSimaticSafeKinematicLicense(UserSelectionConfiguratorOptionalString singleRuntimeLicenseOption, BuilderBase builder)
		{
			if (singleRuntimeLicenseOption != null && singleRuntimeLicenseOption.Visible && singleRuntimeLicenseOption.HasValue)
			{
				builder.AddAccessory(singleRuntimeLicenseOption.Value);
			}
		}

		/// <summary>
		/// Does nothing unless the device has an ordered module with this article number, the
		/// number has an accessory-type reader, and that reader offers an article in the
		/// "BusAdapter" group. When several qualify, only the first is added.
		/// </summary>
		private void AddBusAdapterIfNecessary(string imMlfb, Et200SpBuilder builder)
		{
			var module = builder.Device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph).FirstOrDefault(p => p.Mlfb == imMlfb);
			if (null == module)
			{
				return;
			}

			var accessoryTypeReader = ServiceWrapper.AccessoryTypeService.GetAccessoryTypeReader(imMlfb);
			if (accessoryTypeReader == null)
			{
				return;
			}

			var busAdapterAccessory = accessoryTypeReader.GetArticles().Where(p => ServiceWrapper.ProductService.IsMemberOfArticleGroup(p.Mlfb, "BusAdapter")).FirstOrDefault();
			if (busAdapterAccessory == null)
			{
				return;
			}

			Accessory accessory = new Accessory(busAdapterAccessory.Mlfb);
			module.Add(accessory, SolutionGraph);
			// Network interfaces and ports are set after the accessory is added to the module.
			SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, SolutionGraph, ServiceWrapper.ProductService);
		}

		/// <summary>
		/// Registers the device as an IPC rather than a general device.
		/// CreateS71500SoftwareControllerDevice later takes the first registered IPC, so this has
		/// to run first for the two to be linked.
		/// </summary>
		protected void CreateIpc(string deviceType, string mlfb, Project parent)
		{
			string name = CreateDeviceName(parent, deviceType);
			Device device = AddNewDevice(deviceType, name, parent);
			Article article = SolutionProductHelper.CreateArticle(mlfb, ServiceWrapper.ProductService, deviceType);
			article.IsOrder = true;
			device.Add(article, SolutionGraph);
			ServiceWrapper.IpcService.UpdateNetworkInterfaces(SolutionGraph, article);
			DeviceCollector.AddIpc(device);
		}

		/// <summary>
		/// Applies only to the one device type id checked below. If the service returns a null or
		/// empty article number, no connection box is created. The new box is registered against
		/// the panel it belongs to.
		/// </summary>
		private void CreateMobilePanel2NdConnectionBoxDevice(Project parent, Device panelDevice)
		{
			if (panelDevice.DeviceTypeId != "MobilePanel2nd")
			{
				return;
			}
			string mlfb = ServiceWrapper.GetMobilePanel2NdConnectionBoxArticle();
			if (string.IsNullOrEmpty(mlfb))
			{
				return;
			}
			string name = CreateDeviceName(parent, "ConnectionBox");
			Device device = AddNewDevice("ConnectionBox", name, parent);
			Article article = SolutionProductHelper.CreateArticle(mlfb, ServiceWrapper.ProductService, "ConnectionBox");
			article.IsOrder = true;
			device.Add(article, SolutionGraph);
			SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ServiceWrapper.ProductService);
			DeviceCollector.AddConnectionBox(panelDevice, device);
		}

		/// <summary>
		/// Runs lazily, one row at a time. The accessory is looked up once per row and repeated for
		/// each copy, so a row with ModuleCount 3 yields three entries sharing one accessory, and a
		/// count of 0 yields none. The accessory is null when neither article group matches.
		/// </summary>
		protected IEnumerable<ModuleWithAccessories> CreateModulesWithOneAccessory(IEnumerable<ModuleRowData> moduleRows, string articleGroup, string fallbackArticleGroup)
		{
			foreach (var row in moduleRows)
			{
				var accessory = GetFirstAccessory(row.Mlfb, articleGroup, fallbackArticleGroup);
				for (var i = 0; i < row.ModuleCount; i++)
				{
					yield return new ModuleWithAccessories(row.Mlfb, accessory);
				}
			}
		}

		/// <summary>
		/// Creates nothing when the panel option is hidden or empty, or when the article number has
		/// no device type. Runtime options are copied from the CPU composition only for the two
		/// product types listed.
		/// </summary>
		protected void CreatePanel(UserSelectionConfiguratorComposition panelComposition, Project parent, UserSelectionConfiguratorComposition cpuComposition)
		{
			UserSelectionConfiguratorOptionalString panelMlfb = PanelStructureHelper.GetPanelMlfbOption(Model, panelComposition);
			if (!panelMlfb.Visible || !panelMlfb.HasValue)
			{
				return;
			}
			string mlfb = panelMlfb.Value;
			string deviceType = ServiceWrapper.GetArticleDeviceTypes(mlfb).FirstOrDefault();
			if (deviceType == null)
			{
				return;
			}
			IEnumerable<string> accessories = GetPanelAccessories(mlfb);
			Device device = CreatePanel(deviceType, mlfb, accessories, parent);
			CreateMobilePanel2NdConnectionBoxDevice(parent, device);
			if (new[] { "MobilePanel2nd", "ComfortPanel" }.Contains(device.ProductType))
			{
				SetRuntimeOptionsInPanel(cpuComposition, mlfb, device);
			}
		}

		/// <summary>
		/// Each accessory gets its interfaces and ports before the panel article does, and the
		/// panel is registered only after all of them are attached.
		/// </summary>
		protected Device CreatePanel(string deviceType, string mlfb, IEnumerable<string> accessories, Project parent)
		{
			var name = CreateDeviceName(parent, deviceType);
			var device = AddNewDevice(deviceType, name, parent);
			var article = SolutionProductHelper.CreateArticle(mlfb, ServiceWrapper.ProductService, deviceType);
			article.IsOrder = true;
			device.Add(article, SolutionGraph);
			foreach (var accessoryMlfb in accessories)
			{
				var accessory = SolutionFactory.CreateAccessory(accessoryMlfb);
				accessory.IsOrder = true;
				article.Add(accessory, SolutionGraph);
				SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, SolutionGraph, ServiceWrapper.ProductService);
			}
			SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ServiceWrapper.ProductService);
			DeviceCollector.AddPanel(device);
			return device;
		}

		/// <summary>
		/// The new project goes under the first project of the solution (GetProjectForControl) and
		/// is recorded in the mapping under unit and copy number. Other code can use that mapping
		/// to find the project for a unit copy.
		/// </summary>
		protected Project CreateProjectForUnit(UserSelectionConfiguratorListElement unit, int copyNumber, int totalCopies)
		{
			string unitName = StructureHelper.GetSelectedUnitName(Model, unit);
			Project project = SolutionFactory.CreateProject(CreateUnitProjectName(unitName, copyNumber, totalCopies));
			Project control = GetProjectForControl();
			ProjectHelper.AddProject(SolutionGraph, control, project);
			AddCompositionToProjectMapping(unit, copyNumber, project);
			return project;
		}

		/// <summary>
		/// The device is named from the type text plus "_1". A memory card option with a value
		/// becomes an accessory of the CPU after the CPU is plugged.
		/// </summary>
		protected BuilderBase CreateS71200Builder(int systemMaxWidth, string cpuMlfb, Project parent)
		{
			var deviceTypeText = ServiceWrapper.GetDeviceTypeText("S7_1200");
			DeviceInfo deviceInfo = CreateDeviceInfo(deviceTypeText + "_1", systemMaxWidth, Constants.DeviceTypeInstances.S71200);
			S71200Builder result = new S71200Builder(ServiceWrapper, SolutionGraph, deviceInfo, parent);
			if (!result.AddModule(cpuMlfb))
			{
				throw new PlantConfiguratorException("Could not plug CPU into Controller 1200: " + cpuMlfb);
			}

			var controlMemoryCardIm = StructureHelper.GetControlMemoryCardMlfbOption(Model);
			if (controlMemoryCardIm.HasValue)
			{
				result.AddAccessory(controlMemoryCardIm.Value);
			}

			DeviceCollector.AddDevice(result.Device);
			return result;
		}

		/// <summary>
		/// Runtime options and the license come from the "CpuIm" page, not from a unit, because
		/// there is a single controller.
		/// </summary>
		protected BuilderBase CreateS71500Builder(int systemMaxWidth, string cpuMlfb, Project parent)
		{
			var deviceTypeText = ServiceWrapper.GetDeviceTypeText("S7_1500");
			DeviceInfo deviceInfo = CreateDeviceInfo(deviceTypeText + "_1", systemMaxWidth, Constants.DeviceTypeInstances.S71500);
			S71500Builder result = new S71500Builder(ServiceWrapper, SolutionGraph, deviceInfo, parent);
			if (!result.AddModule(cpuMlfb))
			{
				throw new PlantConfiguratorException("Could not plug CPU into Controller 1500: " + cpuMlfb);
			}

			var page = UserSelectionStructureHelper.GetPage(Model, "CpuIm");
			SetRuntimeOptionsInDevice(cpuMlfb, page, result);

			var singleRuntimeLicenseOption = UserSelectionStructureHelper.GetStringOnPage(Model, "CpuIm", "SingleRuntimeLicenseOption");
			AddSimaticSafeKinematicLicense(singleRuntimeLicenseOption, result);

			DeviceCollector.AddDevice(result.Device);
			return result;
		}

		/// <summary>
		/// The device is named with the plain type text. It is linked to the first registered IPC,
		/// or to null when none has been created. The module takes its order flag from the device.
		/// </summary>
		protected void CreateS71500SoftwareControllerDevice(string deviceType, string mlfb, Project parent)
		{
			var deviceTypeText = ServiceWrapper.GetDeviceTypeText(deviceType);
			Device device = AddNewDevice(deviceType, deviceTypeText, parent);

			var ipc = DeviceCollector.Ipcs.FirstOrDefault();
			var uaValues = Helper.UserSelectionPlantConfiguratorHelper.CreateUserSelectionValuesS71500SoftwareController(device, ipc);
			Helper.UserSelectionPlantConfiguratorHelper.SetUserSelectionValues(SolutionGraph, uaValues, device);
			Module module = SolutionFactory.CreateModule(mlfb);
			module.IsOrder = device.IsOrder;

			var page = UserSelectionStructureHelper.GetPage(Model, "CpuIm");
			var softwareControllerComposition = UserSelectionStructureHelper.GetComposition(Model, page, "SoftwareControllerRT");
			// The module is added to the device before runtime options, because those options
			// attach accessories to this module in the graph.
			device.Add(module, SolutionGraph);
			SetRuntimeOptionsInSoftwareController(module, softwareControllerComposition);
			DeviceCollector.SetSoftwareController(device);
		}

		/// <summary>
		/// Adds OPC UA and ProDiag accessories, then the single-runtime license only when the
		/// safe-kinematics option has a value of true.
		/// </summary>
		private void SetRuntimeOptionsInSoftwareController(Module module, UserSelectionConfiguratorComposition softwareControllerComposition)
		{
			GetRuntimeOptions(softwareControllerComposition, out var opcUaOption, out var simaticSafeKinematicsOption, out var singleRuntimeLicenseOption, out var proDiagOption, out var numberTagsOption, out var energySuiteOption, out var numberEnergyObjectsOption, out var selectedDeliverFormOption);

			var typeOfSoftwareControllerOption = StructureHelper.GetTypeOfSoftwareControllerOption(Model);
			AddOpcUa(module, opcUaOption, typeOfSoftwareControllerOption, selectedDeliverFormOption);
			AddProDiag(module, proDiagOption, numberTagsOption, selectedDeliverFormOption);

			if (!simaticSafeKinematicsOption.HasValue || !simaticSafeKinematicsOption.Value)
			{
				return;
			}

			Accessory accessory = new Accessory(singleRuntimeLicenseOption.Value);
			SolutionGraph.AddAccessory(module, accessory);
		}

		/// <summary>
		/// For 1 to 1000 tags, one accessory is added per started block of 250. Example: 600 tags
		/// gives ceiling(600 / 250) = ceiling(2.4) = 3. The division uses decimal because integer
		/// division would truncate 2.4 to 2. A count of 0, a negative count or more than 1000 gives
		/// one accessory of a different article number. The delivery-form option picks between the
		/// two numbers in each branch.
		/// </summary>
		private void AddProDiag(
			Module module,
			UserSelectionConfiguratorOptionalBool proDiagOption,
			UserSelectionConfiguratorOptionalInt numberTagsOption,
			UserSelectionConfiguratorOptionalString selectedDeliverFormOption)
		{
			if (!proDiagOption.HasValue || !proDiagOption.Value)
			{
				return;
			}
			string mlfb;
			int accessoryCount;
			int numberTags = numberTagsOption.Value;
			if (numberTags > 0 && numberTags <= 1000)
			{
				accessoryCount = (int)Math.Ceiling((decimal)numberTagsOption.Value / 250);
				mlfb = selectedDeliverFormOption.Value.Equals("RuntimeOption_LieferformColStandard") ? "6ES7823-0AA00-1AA0" : "6ES7823-0AE00-1AA0";
			}
			else
			{
				accessoryCount = 1;
				mlfb = selectedDeliverFormOption.Value.Equals("RuntimeOption_LieferformColStandard") ? "6ES7823-0AA00-1DA0" : "6ES7823-0AE00-1DA0";
			}
			for (int i = 0; i < accessoryCount; i++)
			{
				SolutionGraph.CreateAccessory(module, mlfb);
			}
		}

		/// <summary>
		/// Maps the software-controller type to one of two article-number pairs, and the
		/// delivery-form option then picks one number from that pair.
		/// </summary>
		private void AddOpcUa(
			Module module,
			UserSelectionConfiguratorOptionalBool opcUaOption,
			UserSelectionConfiguratorOptionalString typeOfSoftwareControllerOption,
			UserSelectionConfiguratorOptionalString selectedDeliverFormOption)
		{
			if (!opcUaOption.HasValue || !opcUaOption.Value)
			{
				return;
			}
			string mlfb = string.Empty;
			switch (typeOfSoftwareControllerOption.Value)
			{
				case "SoftwareController.S71507.Standard":
				case "SoftwareController.S71507.Failsafe":
					mlfb = selectedDeliverFormOption.Value.Equals("RuntimeOption_LieferformColStandard") ? "6ES7823-0BA00-1CA0" : "6ES7823-0BE00-1CA0";
					break;
				case "SoftwareController.S71508.Standard":
				case "SoftwareController.S71508.Failsafe":
				case "SoftwareController.S71508T.Standard":
				case "SoftwareController.S71508T.Failsafe":
					mlfb = selectedDeliverFormOption.Value.Equals("RuntimeOption_LieferformColStandard") ? "6ES7823-0BA00-1DA0" : "6ES7823-0BE00-1DA0";
					break;
			}
			SolutionGraph.CreateAccessory(module, mlfb);
		}

		/// <summary>
		/// Each article the wizard service lists for the product graph becomes an article on the
		/// device and inherits the device's order flag.
		/// </summary>
		private void CreateSoftwareArticles(IXGraph graph, Device device)
		{
			foreach (string mlfb in _configurationWizardService.GetArticles(graph).Select(article => article.Mlfb))
			{
				Article article = SolutionFactory.CreateArticle(mlfb);
				article.IsOrder = device.IsOrder;
				device.Add(article, SolutionGraph);
				SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ServiceWrapper.ProductService);
			}
		}

		/// <summary>
		/// LoadGraph has to run first, because it attaches the graph path association and produces
		/// the graph that both the completeness check and the article list read. The incomplete
		/// flag is stored on the device. Only the two software type ids checked below are
		/// registered with the collector.
		/// </summary>
		protected void CreateSoftwareDevice(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, string deviceType, Project parent)
		{
			var deviceTypeText = ServiceWrapper.GetDeviceTypeText(deviceType);
			Device device = AddNewDevice(deviceType, deviceTypeText, parent);
			IXGraph product = LoadGraph(graphPathValues, device);
			bool isConfigurationIncomplete = _configurationWizardService.IsConfigurationIncomplete(product, device);
			device.SetProperty("ConfigurationIncomplete", isConfigurationIncomplete, true);
			CreateSoftwareArticles(product, device);
			if (device.DeviceTypeId == "STEP7V20")
			{
				DeviceCollector.SetStep7Software(device);
			}
			if (device.DeviceTypeId == "WinCCV20")
			{
				DeviceCollector.SetWinCcSoftware(device);
			}
		}

		/// <summary>
		/// The copy number is zero-based, so it is shifted by one. Example: unit "Line" with 3
		/// copies and copy 0 gives "Line_1"; with 1 copy it stays "Line".
		/// </summary>
		public string CreateUnitProjectName(string unitName, int copyNumber, int totalCopies)
		{
			return totalCopies == 1
				? unitName
				: $"{unitName}_{copyNumber + 1}";
		}

		/// <summary>
		/// The accessories are put into a list so the two searches do not query the service twice.
		/// The fallback group is tried only when no accessory is in the main group, and the result
		/// is null when neither group matches.
		/// </summary>
		protected string GetFirstAccessory(string mlfb, string articleGroup, string fallbackArticleGroup)
		{
			var accessoriesEnum = ServiceWrapper.GetAvailableAccessories(mlfb);
			var accessories = accessoriesEnum as IList<string> ?? accessoriesEnum.ToList();
			return accessories.FirstOrDefault(acc => ServiceWrapper.IsMemberOfArticleGroup(acc, articleGroup)) ??
				   accessories.FirstOrDefault(acc => ServiceWrapper.IsMemberOfArticleGroup(acc, fallbackArticleGroup));
		}

		/// <summary>
		/// Yields at most one connection box. With Profinet selected and a panel that fails
		/// MeetsCableRequirements, it yields nothing. Otherwise a box matching the selected network
		/// type is preferred. Failing that, a Profibus box is chosen first and a Profinet box
		/// second, so a box is still chosen when the selected type has none.
		/// </summary>
		private IEnumerable<string> GetPanelAccessories(string panelMlfb)
		{
			var selectedNetworkType = StructureHelper.GetSelectedNetworkType(Model);
			if (string.IsNullOrEmpty(panelMlfb) || (!MeetsCableRequirements(panelMlfb) && selectedNetworkType == "Profinet"))
			{
				yield break;
			}
			var allConnectionBoxes = ServiceWrapper.GetArticlesInCatalog(panelMlfb).Where(IsConnectionBoxPlus).ToList();
			var profinetConnectionBoxMlfb = allConnectionBoxes.FirstOrDefault(boxMlfb => ServiceWrapper.IsMemberOfArticleGroup(
				boxMlfb,
				"Profinet"));
			var profibusConnectionBoxMlfb = allConnectionBoxes.FirstOrDefault(boxMlfb => ServiceWrapper.IsMemberOfArticleGroup(
				boxMlfb,
				"Profibus"));
			if (selectedNetworkType == "Profibus" && profibusConnectionBoxMlfb != null)
			{
				yield return profibusConnectionBoxMlfb;
			}
			else if (selectedNetworkType == "Profinet" && profinetConnectionBoxMlfb != null)
			{
				yield return profinetConnectionBoxMlfb;
			}
			else if (profibusConnectionBoxMlfb != null)
			{
				yield return profibusConnectionBoxMlfb;
			}
			else if (profinetConnectionBoxMlfb != null)
			{
				yield return profinetConnectionBoxMlfb;
			}
		}

		/// <summary>
		/// A missing property counts as not meeting the requirement; only a value of exactly 0
		/// passes.
		/// </summary>
		private bool MeetsCableRequirements(string mlfb)
		{
			if (!ServiceWrapper.HasProperty(mlfb, "WirelessInterfaceCount"))
			{
				return false;
			}
			return ServiceWrapper.GetIntPropertyValue(mlfb, "WirelessInterfaceCount") == 0;
		}

		/// <summary>
		/// Takes the first project under the solution; First throws if the solution has none.
		/// </summary>
		protected Project GetProjectForControl()
		{
			return ProjectHelper.GetProjects(SolutionGraph, (Project)SolutionGraph.GetSolution()).First();
		}

		/// <summary>
		/// Convert.ToBoolean returns false for null, so a group without an "UpToDate" property
		/// counts as out of date and still needs a device when visible.
		/// </summary>
		protected bool HaveToCreateDeviceForSoftwareGroup(string groupName)
		{
			UserSelectionConfiguratorComposition group = SoftwareStructureHelper.GetSoftwareOptionGroup(Model, groupName);
			return group.Visible && !Convert.ToBoolean(group.GetProperty("UpToDate"));
		}

		public bool IsBusAdapter(string mlfb)
		{
			return ServiceWrapper.IsMemberOfArticleGroup(mlfb, "BusAdapter");
		}

		private bool IsConnectionBoxPlus(string mlfb)
		{
			return ServiceWrapper.IsMemberOfArticleGroup(mlfb, "ConnectionBoxPlus");
		}

		/// <summary>
		/// Adds an association of the device to itself, loads the product-definition graph from the
		/// given values, then writes the graph's own path values back onto the association.
		/// </summary>
		private IXGraph LoadGraph(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, Device device)
		{
			IdentifiableAssociation identifiableAssociation = SolutionFactory.CreateIdentifiableAssociation(device, device);
			device.Add(identifiableAssociation, SolutionGraph);
			IProcessableGraph softwareGraph = _configurationWizardService.GetProductDefinitionGraph(device, graphPathValues, out var _);
			var newGraphPathValues = _configurationWizardService.GetGraphPathValues(softwareGraph);
			identifiableAssociation.SetGraphPathProperties(newGraphPathValues);
			return softwareGraph.Graph;
		}

		/// <summary>
		/// Devices the collector receives after this call belong to a new networking group.
		/// </summary>
		protected void ResetNetworkingGroupId()
		{
			DeviceCollector.StartNewNetworkingGroup();
		}

		/// <summary>
		/// The module article number is always set. The ProDiag and energy-suite values are written
		/// only while the OPC UA option is visible, and the license only while safe kinematics is
		/// visible. The delivery form is always written last.
		/// </summary>
		private void RestoreRuntimeOptionSelection(UserSelectionConfiguratorComposition page, AccessoryTypeItem accessoryTypeItem, string cpuMlfb)
		{
			GetRuntimeOptions(page, out var opcUaOption, out var simaticSafeKinematicsOption, out var singleRuntimeLicenseOption, out var proDiagOption, out var numberTagsOption, out var energySuiteOption, out var numberEnergyObjectsOption, out var selectedDeliverFormOption);

			accessoryTypeItem.EditOption("ModuleMlfb", cpuMlfb, default(EditOptionMode));
			if (opcUaOption.Visible)
			{
				accessoryTypeItem.EditOption("RuntimeOption_Opc_Ua", opcUaOption.Value, EditOptionMode.UserValue);
				if (proDiagOption.Visible)
				{
					accessoryTypeItem.EditOption("RuntimeOption_Simatic_ProDiag", proDiagOption.Value, EditOptionMode.UserValue);
					accessoryTypeItem.EditOption("RuntimeOption_SimaticProDiag_AnzahlTags", numberTagsOption.Value, EditOptionMode.UserValue);
				}
				if (energySuiteOption.Visible)
				{
					accessoryTypeItem.EditOption("RuntimeOption_Simatic_EnergySuiteRt", energySuiteOption.Value, EditOptionMode.UserValue);
					accessoryTypeItem.EditOption("RuntimeOption_SimaticEnergySuiteRt_verbundeneEnergyObjects", numberEnergyObjectsOption.Value, EditOptionMode.UserValue);
				}
			}
			if (simaticSafeKinematicsOption.Visible)
			{
				accessoryTypeItem.EditOption("RuntimeOption_SafeKinematics", simaticSafeKinematicsOption.Value, EditOptionMode.UserValue);

				if (singleRuntimeLicenseOption.Visible)
				{
					accessoryTypeItem.EditOption("RuntimeOption_SafeKinematicsSoftware", singleRuntimeLicenseOption.Value, EditOptionMode.UserValue);
				}
			}
			accessoryTypeItem.EditOption("RuntimeOption_Lieferform", selectedDeliverFormOption.Value, EditOptionMode.UserValue);
		}

		/// <summary>
		/// All eight options are looked up by name under the given composition and cast to their
		/// expected option types; the casts assume each option has that type.
		/// </summary>
		private void GetRuntimeOptions(
			UserSelectionConfiguratorComposition page,
			out UserSelectionConfiguratorOptionalBool opcUaOption,
			out UserSelectionConfiguratorOptionalBool simaticSafeKinematicsOption,
			out UserSelectionConfiguratorOptionalString singleRuntimeLicenseOption,
			out UserSelectionConfiguratorOptionalBool proDiagOption,
			out UserSelectionConfiguratorOptionalInt numberTagsOption,
			out UserSelectionConfiguratorOptionalBool energySuiteOption,
			out UserSelectionConfiguratorOptionalInt numberEnergyObjectsOption,
			out UserSelectionConfiguratorOptionalString selectedDeliverFormOption)
		{
			opcUaOption = (UserSelectionConfiguratorOptionalBool)StructureHelper.GetRuntimeOptionOptionOfParent(Model, page, "OpcUaOption");
			simaticSafeKinematicsOption = (UserSelectionConfiguratorOptionalBool)StructureHelper.GetRuntimeOptionOptionOfParent(Model, page, "SimaticSafeKinematicsOption");
			singleRuntimeLicenseOption = (UserSelectionConfiguratorOptionalString)StructureHelper.GetRuntimeOptionOptionOfParent(Model, page, "SingleRuntimeLicenseOption");
			proDiagOption = (UserSelectionConfiguratorOptionalBool)StructureHelper.GetRuntimeOptionOptionOfParent(Model, page, "ProDiagOption");
			numberTagsOption = (UserSelectionConfiguratorOptionalInt)StructureHelper.GetRuntimeOptionOptionOfParent(Model, page, "NumberTags");
			energySuiteOption = (UserSelectionConfiguratorOptionalBool)StructureHelper.GetRuntimeOptionOptionOfParent(Model, page, "EnergySuiteOption");
			numberEnergyObjectsOption = (UserSelectionConfiguratorOptionalInt)StructureHelper.GetRuntimeOptionOptionOfParent(Model, page, "NumberEnergyObjects");
			selectedDeliverFormOption = (UserSelectionConfiguratorOptionalString)StructureHelper.GetRuntimeOptionOptionOfParent(Model, page, "SelectedDeliveryForm");
		}

		/// <summary>
		/// Returns early unless the article number is in the "RuntimeOptions" group and its
		/// accessory-type reader is valid. Selections are restored before GetArticles is called so
		/// that they appear among the articles added to the builder. The memory card selections
		/// depend on the device type id: the periphery card is restored only for one type and the
		/// control card only for another.
		/// </summary>
		public void SetRuntimeOptionsInDevice(string imMlfb, UserSelectionConfiguratorComposition unit, BuilderBase builder)
		{
			if (!ServiceWrapper.GroupService.GetGroupMembers("RuntimeOptions").Contains(imMlfb))
			{
				return;
			}

			IAccessoryTypeService accessoryTypeService = ServiceWrapper.AccessoryTypeService;
			AccessoryTypeItem accessoryTypeItem = new AccessoryTypeItem(accessoryTypeService, ServiceWrapper.ConfigurationWizardService, ServiceWrapper.ProductService, ServiceWrapper.SolutionGraph, ServiceWrapper.LocaleAppComponent, accessoryTypeService.GetAccessoryTypeReader(imMlfb));
			if (!accessoryTypeItem.AccessoryTypeReader.IsValid)
			{
				return;
			}

			accessoryTypeService.FilterAccessoriesType(accessoryTypeItem.AccessoryTypeReader.AccessoriesTypeGraph, accessoryTypeItem.AccessoryGroups, accessoryTypeItem.AccessoryType, builder.SolutionGraph, imMlfb, builder.CurrentSlot, builder.Device);

			if (ServiceWrapper.GetAvailableAccessories(imMlfb).Any(IsBusAdapter))
			{
				accessoryTypeItem.RestoreSelection("6ES7193-6AR00-0AA0".Yield());
			}

			var peripheryMemoryCardIm = StructureHelper.GetPeripheryMemoryCardMlfbOption(Model, unit);
			if (builder.Device.DeviceTypeId == "ET200_SP" && peripheryMemoryCardIm != null &&
				peripheryMemoryCardIm.HasValue && peripheryMemoryCardIm.Visible)
			{
				accessoryTypeItem.RestoreSelection(peripheryMemoryCardIm.Value.Yield());
			}

			var controlMemoryCardIm = StructureHelper.GetControlMemoryCardMlfbOption(Model);
			if (builder.Device.DeviceTypeId == "S7_1500" && controlMemoryCardIm != null &&
				controlMemoryCardIm.HasValue && controlMemoryCardIm.Visible)
			{
				accessoryTypeItem.RestoreSelection(controlMemoryCardIm.Value.Yield());
			}

			// The unit composition serves as the page, so the options are read from the unit given
			// by the caller.
			var page = unit;
			RestoreRuntimeOptionSelection(page, accessoryTypeItem, imMlfb);

			foreach (var article in accessoryTypeItem.GetArticles())
			{
				builder.AddAccessory(article);
			}
			var graphPathValues = accessoryTypeItem.AccessoryTypeReader.GetGraphPathValues();
			builder.AddGraphPathValues(graphPathValues, accessoryTypeItem);
		}

		/// <summary>
		/// Runs only when the ProDiag option is visible, true and has a tag count above 0. It
		/// builds a runtime-option configurator for the panel, sets its panel article number, and
		/// stores the serialized graph path values of an accessory item in that configurator's
		/// model. It attaches no accessories to the panel directly.
		/// </summary>
		public void SetRuntimeOptionsInPanel(UserSelectionConfiguratorComposition cpuComposition, string mlfb, Device panelDevice)
		{
			var proDiagOption = (UserSelectionConfiguratorOptionalBool)StructureHelper.GetRuntimeOptionOptionOfParent(Model, cpuComposition, "ProDiagOption");
			if (proDiagOption != null && proDiagOption.Visible)
			{
				var numberTagsOption = (UserSelectionConfiguratorOptionalInt)StructureHelper.GetRuntimeOptionOptionOfParent(Model, cpuComposition, "NumberTags");
				var selectedDeliverFormOption = (UserSelectionConfiguratorOptionalString)StructureHelper.GetRuntimeOptionOptionOfParent(Model, cpuComposition, "SelectedDeliveryForm");
				if (proDiagOption.Visible && proDiagOption.Value && numberTagsOption.HasValue && numberTagsOption.Value > 0)
				{
					var configratorGraph = CreateCore(panelDevice, mlfb).Model;
					var moduleMlfbOption = Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core.StructureHelper.GetPanelMlfbOption(configratorGraph);
					var graphPathValuesOption = Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core.StructureHelper.GetGraphPathValues(configratorGraph);
					moduleMlfbOption.Value = mlfb;

					IAccessoryTypeService accessoryTypeService = ServiceWrapper.AccessoryTypeService;
					AccessoryTypeItem accessoryTypeItem = new AccessoryTypeItem(accessoryTypeService, ServiceWrapper.ConfigurationWizardService, ServiceWrapper.ProductService, ServiceWrapper.SolutionGraph, ServiceWrapper.LocaleAppComponent, accessoryTypeService.GetAccessoryTypeReader(mlfb));
					accessoryTypeItem.EditOption("RuntimeOption_ProDiag", true, EditOptionMode.UserValue);
					accessoryTypeItem.EditOption("RuntimeOption_Lieferform", selectedDeliverFormOption.Value, EditOptionMode.UserValue);
					var graphPathValues = accessoryTypeItem.AccessoryTypeReader.GetGraphPathValues();
					var graphPathString = new GraphPathSerializer().Serialize(graphPathValues);
					graphPathValuesOption.Value = graphPathString;
				}
			}
		}
	}
}
