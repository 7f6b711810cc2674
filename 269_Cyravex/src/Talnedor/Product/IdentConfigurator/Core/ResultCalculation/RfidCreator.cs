/*
 * Builds the plant devices for an RFID result from the RFID model and then wires them together. It
 * creates one transponder device, one reader device for each configured reader, an optional
 * handheld device and the communication devices. Each device gets its own user-selection core.
 * Chosen pages of the RFID model are copied into that core's model before the core is reset.
 * Connections follow a fixed order: the transponder to every reader, then ident communication for
 * fixed readers, then IO-Link links when the IO-Link master connection type is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core.ResultCalculation
{
	internal class RfidCreator : IdentDeviceCreator
	{
		private readonly Cyravex.Talnedor.Product.IdentConfigurator.Core.ResultCalculation.ResultCalculator _resultCalculator;
		private readonly Cyravex.Base.Locale.ILocaleAppComponent _localeAppComponent;

		/// <summary>
		/// Option names copied into a reader's CommunicationPage, but only when the connection type
		/// is Other.
		/// </summary>
		private static readonly List<string> CommunicationPageOptions = new List<string>()
		{
			"ConnectionType",
			"NonModuleConnection",
			"NonModuleCableGroup",
			"CommunicationCableGroup",
			"ProfibusCableGroup",
			"PowerCableGroup"
		};

		public RfidCreator(Cyravex.Talnedor.Product.IdentConfigurator.Core.ResultCalculation.ResultCalculator resultCalculator, ILocaleAppComponent localeAppComponent) : base(resultCalculator)
		{
			_resultCalculator = resultCalculator;
			_localeAppComponent = localeAppComponent;
		}

		/// <summary>
		/// Transponder and IO-Link wiring use fixed and handheld readers together, while ident
		/// communication gets only the fixed readers. When the readers-per-module option is unset,
		/// each module takes one reader.
		/// </summary>
		private void CreateAllConnections(ICollection<Device> rfidReaders, ICollection<Device> handheldReaders, Device transponder, IReadOnlyList<Identifiable> communicationIdentifiables)
		{
			var readers = rfidReaders.Concat(handheldReaders).ToList();
			CreateTransponderConnections(readers, transponder);

			var readersPerModuleOption = CommonStructureHelper.GetReaderCountPerCommunicationModuleOption(ResultCalculator.RfidModel);
			var readerCountPerModule = readersPerModuleOption.HasValue ? readersPerModuleOption.Value : 1;
			CreateIdentCommunicationConnections(ResultCalculator.RfidModel, rfidReaders.ToList(), communicationIdentifiables, readerCountPerModule);
			CreateIoLinkConnections(readers, communicationIdentifiables, readerCountPerModule);
		}

		/// <summary>
		/// This is an iterator, so nothing is created until it is enumerated. It yields at most one
		/// device, and none when handhelds are disabled.
		/// </summary>
		private IEnumerable<Device> CreateHandHeldDevices()
		{
			if (!RfidStructureHelper.IsHandheldReaderEnabled(ResultCalculator.RfidModel))
			{
				yield break;
			}

			var deviceFactory = ResultCalculator.DeviceFactoryService.GetFactory("HandheldSystems", _resultCalculator.ResultSolutionGraph);
			var device = CreateDevice(deviceFactory, "HandheldSystems");
			var core = CreateCore(device);
			var graph = core.Model;

			CopyPage("PropertiesPage", RfidStructureNames.PropertiesPage.All, ResultCalculator.RfidModel, graph);
			CopyPage("TransponderAndReaderPage",
				RfidStructureHelper.GetTransponderAndReaderOptionsForHandHeldReaders(),
				ResultCalculator.RfidModel,
				graph);

			core.Reset();
			yield return device;
		}

		/// <summary>
		/// Assigns readers to modules in list order, giving each module up to readerCountPerModule
		/// readers. For example, with 5 readers, 2 per module and 3 modules, module 1 gets readers
		/// 1–2 on ports "0" and "1", module 2 gets readers 3–4, and module 3 gets reader 5. Readers
		/// left over after the last module stay unconnected.
		/// </summary>
		private void CreateIoLinkConnections(IReadOnlyList<Device> readers, IReadOnlyList<Identifiable> communicationIdentifiables, int readerCountPerModule)
		{
			if (!CommonStructureHelper.GetConnectionTypeOption(ResultCalculator.RfidModel).ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.SiemensIoLinkMaster"))
			{
				return;
			}

			// Keeps only devices of type RfidSystems, so the handheld device created with
			// HandheldSystems is dropped here.
			var ioLinkReaders = readers.Where(device => device.DeviceTypeId == "RfidSystems").ToList();
			if (!ioLinkReaders.Any())
			{
				return;
			}

			var queue = ioLinkReaders.ToQueue();
			foreach (var communicationIdentifiable in communicationIdentifiables)
			{
				for (var i = 0; i < readerCountPerModule; i++)
				{
					if (!queue.Any())
					{
						return;
					}

					var device = queue.Dequeue();
					// Null when none of the device's articles belongs to the IoLink device type.
					var ioLinkArticle = ResultCalculator.ResultSolutionGraph.GetArticles(device).FirstOrDefault(article => ResultCalculator.ServiceWrapper.ProductService.IsMemberOfDeviceType(article.Mlfb, "IoLink"));
					// Null when the identifiable is not a Module.
					var module = communicationIdentifiable as Module;
					var portName = i.ToString(System.Globalization.CultureInfo.InvariantCulture);
					ActionsHelper.CreateIoLinkSlaveMasterConnection(ResultCalculator.ResultSolutionGraph,
						device,
						portName,
						ResultCalculator.ServiceWrapper.ProductService,
						module,
						ioLinkArticle,
						_localeAppComponent.CurrentCulture);

					// The stored port is one-based while the connection port name is zero-based:
					// for i = 0 the connection uses "0" and the user selection records "1".
					var changedUserSelections = GetIoLinkChangedUserSelections(device, (i + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
					UserSelectionPersistenceHelper.SetUserSelectionsProperty(device, changedUserSelections);
				}
			}
		}

		/// <summary>
		/// Removes every existing entry whose key ends with IoLinkPort, so only the new port entry
		/// remains after the append.
		/// </summary>
		private static string GetIoLinkChangedUserSelections(Device rfidSystem, string portName)
		{
			var userSelections = UserSelectionPersistenceHelper.GetUserSelections(rfidSystem, d => Enumerable.Empty<KeyValuePair<string, string>>(), "UserSelections").ToList();
			userSelections.RemoveAll(item => item.Key.EndsWith("IoLinkPort"));
			userSelections.Add(new KeyValuePair<string, string>(CommonConstants.IoLinkPortOptionFullName, portName));
			return UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
		}

		/// <summary>
		/// Readers and the transponder must exist before CreateAllConnections runs. The ToList
		/// calls force the lazy handheld iterator to run.
		/// </summary>
		public override void CreatePlantDevices()
		{
			var transponder = CreateTransponder();
			var readers = CreateReaders().ToList();
			var handheldReaders = CreateHandHeldDevices().ToList();
			var communicationIdentifiables = CreateCommunicationDevices(ResultCalculator.RfidModel).ToList();
			CreateAllConnections(readers, handheldReaders, transponder, communicationIdentifiables);
		}

		private IEnumerable<Device> CreateReaders()
		{
			var rfidSystemMlfbOption = RfidStructureHelper.GetReaderMlfbOption(ResultCalculator.RfidModel);
			var readerCountOption = RfidStructureHelper.GetReaderCountOption(ResultCalculator.RfidModel);

			// If either the article option or the count option is unset, no readers are created.
			if (!AreOptionSet(rfidSystemMlfbOption, readerCountOption))
			{
				return Enumerable.Empty<Device>();
			}

			var devices = new List<Device>();
			// Creates one device per counted reader. A count of 3 gives 3 devices, and each
			// receives the same copied pages.
			for (var i = 0; i < readerCountOption.Value; i++)
			{
				var deviceFactory = ResultCalculator.DeviceFactoryService.GetFactory("RfidSystems", _resultCalculator.ResultSolutionGraph);
				var device = CreateDevice(deviceFactory, "RfidSystems");
				var core = CreateCore(device);
				var graph = core.Model;
				CopyPage("PropertiesPage", RfidStructureNames.PropertiesPage.All, ResultCalculator.RfidModel, graph);
				CopyPage("TransponderAndReaderPage",
					RfidStructureHelper.GetTransponderAndReaderOptionsForReaders(),
					ResultCalculator.RfidModel,
					graph);
				((UserSelectionConfiguratorBusinessObject)CopyPage("ConnectionPage", CommonStructureNames.ConnectionPage.All, ResultCalculator.RfidModel, graph, CommonStructureNames.CableGroup.All)).Visible = true;

				// The copied reader count is overwritten with 1, because each device stands for a
				// single reader.
				RfidStructureHelper.GetReaderCountOption(graph).Value = 1;

				UserSelectionConfiguratorOptionalString connectionOption = CommonStructureHelper.GetNonModuleConnectionOption(ResultCalculator.RfidModel);
				UserSelectionConfiguratorOptionalString connectionTypeOption = CommonStructureHelper.GetConnectionTypeOption(ResultCalculator.RfidModel);
				// The communication page is copied only when a non-module connection is set and
				// the connection type is Other.
				if (connectionOption.HasValue && connectionTypeOption.HasValue && connectionTypeOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.Other"))
				{
					CommonStructureHelper.GetReaderCommunicationTypeOption(graph).Value = "RfidConfigurator.CommunicationPage.ReaderCommunicationType.Other";
					CopyPage("CommunicationPage", CommunicationPageOptions, ResultCalculator.RfidModel, graph, CommonStructureNames.CableGroup.All);
				}

				core.Reset();

				devices.Add(device);
			}

			return devices;
		}

		private Device CreateTransponder()
		{
			var identTransponderMlfbOption = RfidStructureHelper.GetTransponderMlfbOption(ResultCalculator.RfidModel);
			var transponderCountOption = RfidStructureHelper.GetTransponderCountOption(ResultCalculator.RfidModel);

			if (!AreOptionSet(identTransponderMlfbOption, transponderCountOption))
			{
				// A null transponder makes CreateTransponderConnections skip all transponder
				// wiring.
				return null;
			}

			var deviceFactory = ResultCalculator.DeviceFactoryService.GetFactory("IdentTransponder", ResultCalculator.ResultSolutionGraph);
			var device = CreateDevice(deviceFactory, "IdentTransponder");
			var core = CreateCore(device);
			var graph = core.Model;
			((UserSelectionConfiguratorBusinessObject)CopyPage("PropertiesPage", RfidStructureNames.PropertiesPage.All, ResultCalculator.RfidModel, graph)).Visible = false;
			CopyPage("TransponderAndReaderPage",
				RfidStructureHelper.GetTransponderAndReaderOptionsForTransponder(),
				ResultCalculator.RfidModel,
				graph);

			core.Reset();

			return device;
		}

		private void CreateTransponderConnections(IEnumerable<Device> readers, Device transponder)
		{
			if (transponder == null)
			{
				return;
			}

			// The single transponder is shared by all readers. Each reader's own model records the
			// transponder's id, and the reader's core is reset after that change.
			foreach (var reader in readers)
			{
				CreateConnection("IdentTransponder", transponder, reader);

				var core = CreateCore(reader);
				var graph = core.Model;
				RfidStructureHelper.GetIdentTransponderDeviceOption(graph).Value = transponder.Id;
				core.Reset();
			}
		}
	}
}
