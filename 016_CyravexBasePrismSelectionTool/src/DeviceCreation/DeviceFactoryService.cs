/*
 * Picks and builds the factory that creates or edits a device of a given device type id, and wraps
 * factories for existing devices in a modifier. GetFactory and GetDeviceModifier both go through
 * GetFactoryInternal, which differ only in the existDevice flag passed on. That method checks, in
 * fixed order: the registered plugins, the IPC types, the Scalance, panel and software type sets,
 * then a switch on literal ids, and finally a default factory. The service wrapper either comes
 * from the constructor or is looked up in the service locator on each use.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.DeviceCreation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Microsoft.Practices.Unity;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
	public class DeviceFactoryService : IDeviceFactoryService
	{
		/// <summary>
		/// Plugins are asked before any built-in rule, so a plugin that lists a type id overrides
		/// the built-in factory for it.
		/// </summary>
		private readonly ICollection<IDeviceFactoryPlugin> _factoryPlugins;
		/// <summary>
		/// Stays null when the parameterless constructor is used; TstServiceWrapper then resolves
		/// the wrapper from the service locator instead.
		/// </summary>
		private readonly ITstServiceWrapper _tstServiceWrapper;

		/// <summary>
		/// Unity uses this constructor. ToList takes a snapshot of the plugins registered at
		/// construction, so plugins registered afterwards are never asked.
		/// </summary>
		[InjectionConstructor]
		public DeviceFactoryService()
		{
			_factoryPlugins = ServiceLocator.Current.GetAllInstances<IDeviceFactoryPlugin>().ToList();
		}

		public DeviceFactoryService(ICollection<IDeviceFactoryPlugin> factoryPlugins, ITstServiceWrapper tstServiceWrapper)
		{
			_factoryPlugins = factoryPlugins;
			_tstServiceWrapper = tstServiceWrapper;
		}

		/// <summary>
		/// Without an injected wrapper, every access goes to the service locator again, so repeated
		/// reads inside one call each do a lookup.
		/// </summary>
		public ITstServiceWrapper TstServiceWrapper => _tstServiceWrapper ?? ServiceLocator.Current.GetInstance<ITstServiceWrapper>();

		/// <summary>
		/// Builds a factory in existing-device mode (existDevice true), binds it to the given
		/// device and exposes it through a DeviceModifier that forwards every call to it.
		/// </summary>
		public IDeviceModifier GetDeviceModifier(ISolutionGraph solutionGraph, Device device)
		{
			// The as-cast yields null when the chosen factory, for example one from a plugin, is
			// not a DeviceFactoryBase. The method then falls back to a default factory below.
			var deviceFactory = GetFactoryInternal(solutionGraph, device.DeviceTypeId, true) as DeviceFactoryBase;
			if (deviceFactory is null)
			{
				// The fallback keeps the device's own type id, so a modifier is still returned for
				// a type that only a plugin knows.
				deviceFactory = new DefaultDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, device.DeviceTypeId, true);
			}
			((IDeviceFactoryModifier)deviceFactory).SetDevice(device);
			// SetDevice has already run by this point, so every forwarded call acts on the given
			// device and not on a new one.
			return new DeviceModifier(deviceFactory);
		}

		/// <summary>
		/// New-device mode: existDevice is false, so the returned factory is not bound to any
		/// device.
		/// </summary>
		public IDeviceFactory GetFactory(string deviceTypeId, ISolutionGraph solutionGraph)
		{
			return GetFactoryInternal(solutionGraph, deviceTypeId, false);
		}

		/// <summary>
		/// Returns the first match in this order: plugin, IPC, Scalance set, panel set, software
		/// set, literal switch, default. Never returns null, because the switch's default case
		/// always builds a factory. An id that appears in an earlier set never reaches the switch.
		/// </summary>
		private IDeviceFactory GetFactoryInternal(ISolutionGraph solutionGraph, string deviceTypeId, bool existDevice)
		{
			foreach (var plugin in _factoryPlugins)
			{
				// Exact membership test on the id; the first plugin in collection order that lists
				// it wins, even when later plugins also list it.
				if (plugin.SupportedDeviceTypes.Contains(deviceTypeId))
				{
					return plugin.GetDeviceFactory(solutionGraph, deviceTypeId);
				}
			}
			// IPC types come from the product service, plus the literal id
			// "IndustrialThinClients", which is sent to the IPC factory whatever the product
			// service answers.
			if (TstServiceWrapper.ProductService.IsConfigurableIpcDeviceType(deviceTypeId) || deviceTypeId == "IndustrialThinClients")
			{
				// The IPC service is resolved from the locator on each call, not held by this
				// service.
				var ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
				return new IpcDeviceFactory(TstServiceWrapper, solutionGraph, deviceTypeId, ipcService, existDevice);
			}

			// These factories receive the type id itself, because one factory class serves every
			// id in its set.
			if (DeviceTypes.IndustrialCommunication.GetAllScalance().Contains(deviceTypeId))
			{
				return new ScalanceDeviceFactory(TstServiceWrapper, solutionGraph, deviceTypeId, existDevice);
			}

			// Panel ids are checked only after the Scalance set, so an id in both sets gets the
			// Scalance factory.
			if (DeviceTypes.Panel.All.Contains(deviceTypeId))
			{
				return new PanelDeviceFactory(TstServiceWrapper, solutionGraph, deviceTypeId, existDevice);
			}

			// Unlike the factories above, the software factory takes the three services separately
			// rather than the whole wrapper.
			if (DeviceTypes.Software.All.Contains(deviceTypeId))
			{
				return new SoftwareDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, deviceTypeId, existDevice);
			}

			// Example: for "SitopSmart", if no plugin and no earlier set claims it, the case below
			// builds a SitopDeviceFactory and passes "SitopSmart" on, so the shared factory knows
			// which variant it serves.
			switch (deviceTypeId)
			{
				case "ET200_S":
					return new Et200SDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "ET200_AL":
					return new Et200AlDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "ET200_ECOPN":
					return new Et200EcoPnDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "ET200_CLEAN":
					return new Et200CleanDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "ET200_PRO":
					return new Et200ProDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "ET200_SP":
					return new Et200SpDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "ET200_BL":
					return new Et200BlDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "ET200_SP_HA":
					return new Et200SpHaDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "ET200_M":
					return new Et200MDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "S7_300":
					return new S7300DeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "S7_400":
					return new S7400DeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "S7_1200":
					return new S71200DeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "S7_1200_G2":
					return new S71200G2DeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "S7_1500":
					return new S71500DeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "S7_1500_Drive_Controller":
					return new S71500DriveControllerDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "ET200_MP":
					return new Et200MpDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "ET200_ISP":
					return new Et200IspDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "AsInterface":
					return new AsInterfaceDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "NetworkTransitions":
					return new NetworkTransitionsDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "IoLink":
					return new IoLinkDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "SimaticNetSoftware":
					return new SimaticNetSoftwareDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "NetworkSecurity":
					return new NetworkSecurityDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "TelecontrolDevice":
					return new TelecontrolDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "CompactRtu":
					return new CompactRtuDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "RemoteNetworksDevice":
					return new RemoteNetworksDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "BraridexRemoteConnect":
					return new BraridexRemoteConnectDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "IdentTransponder":
					return new TransponderIdentDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "HandheldSystems":
					return new HandheldSystemsDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "MoldedCaseCircuitBreakers3Va":
					return new MoldedCaseCircuitBreakers3VaDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "Sentron":
					return new SentronDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "SizerDriveSystem":
					return new SizerDriveSystemDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "SitopPsu8600":
					return new SitopPsu8600DeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				// Four Sitop ids share one factory class and differ only by the id passed in.
				case "SitopLite":
				case "SitopSmart":
				case "SitopCompact":
				case "SitopModular":
					return new SitopDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, deviceTypeId, existDevice);
				case "SitopSpecialDesign":
					return new SitopSpecialDesignDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, deviceTypeId, existDevice);

				case "DalrilinActConfigurator":
					return new DalrilinActDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "DALRILIN_3RB2":
					return new Dalrilin3RB2DeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "Contactor":
					return new ContactorDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "MotorStarterProtector":
					return new MotorStarterProtectorDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "ElectronicOverloadRelay":
					return new ElectronicOverloadRelayDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "ThermalOverloadRelay":
					return new ThermalOverloadRelayDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				case "CMS1200":
					return new Cms1200DeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				// CMS1000 and CMS2000 share one factory and pass the id along. CMS1200 above has
				// its own factory.
				case "CMS1000":
				case "CMS2000":
					return new CmsDeviceFactory(TstServiceWrapper, solutionGraph, existDevice, deviceTypeId);
				// The three Simocode ids share one factory, which receives the id as its last
				// argument.
				case "SimocodeMCP":
				case "SimocodeProS":
				case "SimocodeProV":
					return new SimocodeDeviceFactory(TstServiceWrapper, solutionGraph, existDevice, deviceTypeId);
				case "Sidoor":
					return new SidoorDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "OtherDevice":
					return new OtherDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, existDevice);
				// Reuses the Scalance factory with this id. It is reached only when the id is not
				// in the Scalance set checked above.
				case "Industrial_IoT_Gateways_Devices":
					return new ScalanceDeviceFactory(TstServiceWrapper, solutionGraph, deviceTypeId, existDevice);
				case "DalrilinRelais":
					return new DalrilinRelayDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "LOGO8":
					return new Logo8DeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				case "SIMATIC_CFU":
					return new SimaticCfuDeviceFactory(TstServiceWrapper, solutionGraph, existDevice);
				// Drives and motors share one factory that takes the id before the existDevice
				// flag.
				case "Drives":
				case "Motors":
					return new DriveTechnologyDeviceFactory(TstServiceWrapper, solutionGraph, deviceTypeId, existDevice);
				// These ids all go to one external-configurator factory, which receives the
				// specific id.
				case "Dalrilin3SK":
				case "MS_M200D":
				case "SwitchConnector3KF":
				case "OpenPowerSwitches3Wl":
				case "MotorStarter3RM1":
				case "AirCircuitBreakers3WA":
				case "SwitchDisconnector3LD":
				case "3NP1FuseSwitch":
				case "OpenPowerSwitches3Wl10":
					return new ExternalConfiguratorDeviceFactory(TstServiceWrapper, solutionGraph, deviceTypeId, existDevice);
				// Any id not matched above gets a default factory keyed by that id, so an unknown
				// or misspelt id silently produces a generic factory rather than an error.
				default:
					return new DefaultDeviceFactory(TstServiceWrapper.LocaleAppComponent, TstServiceWrapper.AccessoryTypeService, TstServiceWrapper.ProductService, solutionGraph, deviceTypeId, existDevice);
			}
		}
	}
}
