/*
 * Groups the creators used to build report objects: each is created once in the constructor and
 * exposed through a get-only property.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
	internal class ReportObjectCreator : IReportObjectCreator
	{
		public IElectricalLoadObjectCreator ElectricalLoad { get; }
		public IFeederObjectCreator Feeder { get; }
		public IDevicesObjectCreator Devices { get; }
		public ICpdServiceContainer Service { get; }

		public IInfeedCreator Infeed { get; }

		public IMainSwitchCreator MainSwitch { get; }

		public ILoadgroupProtectorCreator LoadgroupProtector { get; }

		public ReportObjectCreator(
			ICpdServiceContainer service,
			ICpdService cpdService
			, IAccessoriesCreators accessoriesCreators,
			IMainSwitchIecRepository mainSwitchIecRepository,
			IMainSwitchUlRepository mainSwitchUlRepository,
			IInfeedIecHelper infeedIecHelper,
			IHybridStarterHelper hybridStarterHelper)
		{
			// All creators share the service container and CpdService; the IEC infeed helper goes
			// to both Infeed and LoadgroupProtector, the main switch repositories only to
			// MainSwitch, the hybrid starter helper only to LoadgroupProtector, and the
			// accessories creators only to Devices.
			ElectricalLoad = new ElectricalLoadObjectCreator(service, cpdService);
			Feeder = new FeederObjectCreator(service, cpdService);
			Devices = new DevicesObjectCreator(service, accessoriesCreators, cpdService);
			Service = service;
			Infeed = new InfeedCreator(service, cpdService, infeedIecHelper);
			MainSwitch = new MainSwitchCreator(service, cpdService, mainSwitchIecRepository, mainSwitchUlRepository);
			LoadgroupProtector = new LoadgroupProtectorReportCreator(service, cpdService, infeedIecHelper, hybridStarterHelper);
		}
	}
}
