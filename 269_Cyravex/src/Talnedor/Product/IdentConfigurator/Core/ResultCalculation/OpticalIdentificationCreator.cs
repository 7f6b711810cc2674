/*
 * Builds code-reading system devices in the calculator's result solution graph from the code
 * reader configuration model, with one device per configured reader. CreatePlantDevices picks the
 * stationary or mobile path from the model's option. Each path creates one device per counted
 * reader, copies the relevant pages of the source model into that device's own model, sets the
 * device's reader count to 1 and resets its core. The communication devices are then created and
 * connected to the systems, and the connection page is copied into every system once more. All
 * reads come from ResultCalculator.CodeReaderModel, and ResultSolutionGraph must already exist
 * before these methods run.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using static Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.CodeReaderStructureNames;
using static Cyravex.Talnedor.Product.IdentConfigurator.Helper.CodeReaderStructureHelper;
using static Cyravex.Talnedor.Product.IdentConfigurator.Helper.CommonStructureHelper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core.ResultCalculation
{
	public class OpticalIdentificationCreator : IdentDeviceCreator
	{
		/// <summary>
		/// Same calculator instance as the one passed to the base; used here to reach
		/// ResultSolutionGraph when fetching device factories.
		/// </summary>
		private readonly ResultCalculator _resultCalculator;

		public OpticalIdentificationCreator(ResultCalculator resultCalculator) : base(resultCalculator)
		{
			_resultCalculator = resultCalculator;
		}

		/// <summary>
		/// Copies the communication page into a target model, then handles only two connection type
		/// values: NonIoLinkModule sets the reader communication type to CommunicationModule, and
		/// Other sets it to Other. If the connection type is unset or has any other value, the
		/// target keeps only what CopyPage wrote.
		/// </summary>
		private void CopyNonModuleCommunicationPage(Graph.IGraph targetModel)
		{
			CopyPage("CommunicationPage", new List<string> {"ConnectionType", "NonModuleConnection", "NonModuleCableGroup", "CommunicationCableGroup", "ProfibusCableGroup", "PowerCableGroup"}, ResultCalculator.CodeReaderModel, targetModel, Common.CommonStructureNames.CableGroup.All);
			var connectionTypeOption = GetConnectionTypeOption(ResultCalculator.CodeReaderModel);
			if (!connectionTypeOption.HasValue)
			{
				return;
			}

			if (connectionTypeOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.NonIoLinkModule"))
			{
				GetReaderCommunicationTypeOption(targetModel).Value = "RfidConfigurator.CommunicationPage.ReaderCommunicationType.CommunicationModule";
			    GetConnectionTypeOption(targetModel).Value = connectionTypeOption.Value;
				
				// The non-module connection is copied from the source, or cleared on the target
				// when the source has none.
				var indOption = CommonStructureHelper.GetNonModuleConnectionOption(ResultCalculator.CodeReaderModel);
				var idOption = CommonStructureHelper.GetNonModuleConnectionOption(targetModel);

				if (indOption.HasValue)
				{
					idOption.Value = indOption.Value;
				}
				else
				{
					idOption.ClearValue();
				}
			}
			else if (connectionTypeOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.Other"))
			{
				GetReaderCommunicationTypeOption(targetModel).Value = "RfidConfigurator.CommunicationPage.ReaderCommunicationType.Other";
			    GetConnectionTypeOption(targetModel).Value = connectionTypeOption.Value;
				
				var indOption = CommonStructureHelper.GetNonModuleConnectionOption(ResultCalculator.CodeReaderModel);
				var idOption = CommonStructureHelper.GetNonModuleConnectionOption(targetModel);

                if (indOption.HasValue)
                {
                    idOption.Value = indOption.Value;
                }
                else
                {
                    idOption.ClearValue();
                }
            }
		}

		/// <summary>
		/// Only the exact stationary value selects the stationary path; every other value,
		/// including the mobile one, creates mobile systems.
		/// </summary>
		private IEnumerable<Device> CreateCodeReadersSystems(UserSelectionConfiguratorOptionalString stationaryOrMobile)
		{
			if (stationaryOrMobile.ValueIsEqualTo("CodeReaderConfigurator.System.StationaryOrMobile.Stationary"))
			{
				return CreateStationaryCodeReadersSystems();
			}
			else
			{
				return CreateMobileCodeReadersSystems();
			}
		}

		private IEnumerable<Device> CreateMobileCodeReadersSystems()
		{
			var mlfbOption = GetMobileReaderMlfbOption(ResultCalculator.CodeReaderModel);
			var countOption = GetMobileReaderCountOption(ResultCalculator.CodeReaderModel);
            
			// If either the order number or the count is unset, no devices are created.
			if (!AreOptionSet(mlfbOption, countOption))
			{
				return Enumerable.Empty<Device>();
			}

			var systems = new List<Device>();
			// For example, a source count of 3 yields three devices, and each device later gets a
			// count of 1.
			for (var i = 0; i < countOption.Value; i++)
			{
				// The factory is fetched anew on each iteration, always against the current
				// ResultSolutionGraph.
				var factory = ResultCalculator.DeviceFactoryService.GetFactory("CodeReadingSystems", _resultCalculator.ResultSolutionGraph);
				var device = CreateDevice(factory, "CodeReadingSystems");
                var core = CreateCore(device);
                var target = core.Model;

                CopyPage("SystemPage", SystemPage.All, ResultCalculator.CodeReaderModel, target);
				CopyPage("ConnectionPage", Common.CommonStructureNames.ConnectionPage.All, ResultCalculator.CodeReaderModel, target, Common.CommonStructureNames.CableGroup.All);
				CopyPage("AccessoryPage", AccessoryPage.All, ResultCalculator.CodeReaderModel, target);

                // Each device represents one reader, so the count copied from the source is
                // overwritten with 1.
                GetMobileReaderCountOption(target).Value = 1;
				CopyNonModuleCommunicationPage(target);
				core.Reset();

				systems.Add(device);
			}

			return systems;
		}

		/// <summary>
		/// Creates no devices when the stationary/mobile choice is unset.
		/// </summary>
		public override void CreatePlantDevices()
		{
			var stationaryOrMobileOption = GetStationaryOrMobileOption(ResultCalculator.CodeReaderModel);
			if (!stationaryOrMobileOption.HasValue)
			{
				return;
			}

			var systems = CreateCodeReadersSystems(stationaryOrMobileOption).ToList();
			var communications = CreateCommunicationDevices(ResultCalculator.CodeReaderModel).ToList();

			var readerCountPerModuleOption = GetReaderCountPerCommunicationModuleOption(ResultCalculator.CodeReaderModel);
			// Falls back to one reader per communication module when the option is unset.
			var readerCountPerModule = readerCountPerModuleOption.HasValue ? readerCountPerModuleOption.Value : 1;

			CreateIdentCommunicationConnections(ResultCalculator.CodeReaderModel, systems, communications, readerCountPerModule);

			// Runs after the connections are created and covers every system. Stationary systems
			// get the connection page only here, while mobile ones receive it a second time.
			foreach (var system in systems)
			{
				var target = CreateCore(system).Model;
				CopyPage("ConnectionPage", Common.CommonStructureNames.ConnectionPage.All, ResultCalculator.CodeReaderModel, target, Common.CommonStructureNames.CableGroup.All);
			}
		}

		/// <summary>
		/// Unlike the mobile path, this copies the camera/lens and lights/filters pages instead of
		/// the connection page. Each device is added to the list before it is configured.
		/// </summary>
		private IEnumerable<Device> CreateStationaryCodeReadersSystems()
		{
			var mlfbOption = GetStationaryReaderMlfbOption(ResultCalculator.CodeReaderModel);
			var countOption = GetStationaryReaderCountOption(ResultCalculator.CodeReaderModel);
			if (!AreOptionSet(mlfbOption, countOption))
			{
				return Enumerable.Empty<Device>();
			}

			var systems = new List<Device>();
			for (var i = 0; i < countOption.Value; i++)
			{
				var factory = ResultCalculator.DeviceFactoryService.GetFactory("CodeReadingSystems", _resultCalculator.ResultSolutionGraph);
				var device = CreateDevice(factory, "CodeReadingSystems");
				systems.Add(device);

                var core = CreateCore(device);
                var target = core.Model;

                CopyPage("SystemPage", SystemPage.All, ResultCalculator.CodeReaderModel, target);
				CopyPage("CameraAndLensPage", CameraAndLensPage.All, ResultCalculator.CodeReaderModel, target);
				CopyPage("LightsAndFiltersPage", LightsAndFiltersPage.All, ResultCalculator.CodeReaderModel, target);
				CopyPage("AccessoryPage", AccessoryPage.All, ResultCalculator.CodeReaderModel, target);

				CopyNonModuleCommunicationPage(target);
				// Here the count is forced to 1 after the communication page is copied; the mobile
				// path does it before.
				GetStationaryReaderCountOption(target).Value = 1;

				core.Reset();
			}

			return systems;
		}
	}
}
