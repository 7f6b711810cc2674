/*
 * Builds the modules of the imported device's first rack into the first rack returned by
 * GetArticlesUnplugged on the target device. AddRackWithItems finds both racks and passes the
 * imported rack's device items to CreateAndPlugDeviceItems. For each item, that method picks a
 * slot name from the item's position number and creates the article through the base class. It
 * then builds the article's network interfaces and ports, and plugs one nested board, chosen by
 * GetSignalBoardArticle, into the module's first outgoing slot through PlugSignalBoard. Items with
 * no article are skipped.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices
{
	/// <inheritdoc />
	internal class S71200DeviceImportConverter : DeviceImportConverterBase
	{
		/// <summary>
		/// Slot names that position numbers 0, 1000 and 2000 are mapped to.
		/// </summary>
		private const string PositionA = "0-A";

		private const string PositionB = "0-B";

		/// <inheritdoc />
		public S71200DeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
		{
		}

		/// <inheritdoc />
		protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
		{
			var firstRack = automationDevice.Elements.FirstOrDefault();
			if (null == firstRack)
			{
				return;
			}

			// Without a target rack nothing is imported, even when the imported rack has modules.
			var rack = tstDevice
				.GetArticlesUnplugged<Rack>(LocalSolutionGraph)
				.FirstOrDefault();

			if (null == rack)
			{
				return;
			}

			var modules = firstRack.Elements.OfType<IDeviceItem>();
			CreateAndPlugDeviceItems(modules, tstDevice, rack);
		}

		private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
		{
			foreach (var deviceItem in deviceItems)
			{
				var deviceItemArticle = deviceItem.GetDeviceItemArticle();
				if (null == deviceItemArticle)
				{
					continue;
				}

				// Position 0 goes to "0-A", or to "0-B" if "0-A" already holds a module. Position
				// 1000 goes to "0-A" and 2000 to "0-B". Any other number is used as text, so 4
				// becomes slot "4". First throws if the rack has no slot named "0-A".
				var slotProperty = deviceItem.PositionNumber switch
				{
					0 => rack
						.GetSlots(LocalSolutionGraph, false)
						.First(slot => slot.Name == PositionA)
						.PluggedModule(LocalSolutionGraph) != null
							? PositionB
							: PositionA,
					1000 => PositionA,
					2000 => PositionB,
					_ => deviceItem.PositionNumber.ToString()
				};

				var module = CreateArticle(rack, slotProperty, deviceItem, deviceItemArticle.Mlfb);

				var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();
				BuildNetworkInterfacesAndPorts(device, communicationInterfaces, module);

				// Nested device items are candidates for a board plugged into this module.
				var communicationBoardModelBases = deviceItem.Elements.OfType<IDeviceItem>().ToList();
				if (!communicationBoardModelBases.Any())
				{
					continue;
				}

				var signalBoardArticle = GetSignalBoardArticle(communicationBoardModelBases);
				if (null == signalBoardArticle)
				{
					continue;
				}

				PlugSignalBoard(module, signalBoardArticle);
			}
		}

		/// <summary>
		/// Returns the first nested article that belongs to the Signalboard, BatteryBoard or
		/// Communicationboard group, or null if none does, so at most one board is plugged per
		/// module.
		/// </summary>
		private Article? GetSignalBoardArticle(IEnumerable<IDeviceItem> deviceItems)
		{
			return AutomationMlStructureHelper
				.GetDeviceItemArticles(ProductService, deviceItems)
				.Where(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "Signalboard") ||
				              ProductService.IsMemberOfArticleGroup(art.Mlfb, "BatteryBoard") ||
				              ProductService.IsMemberOfArticleGroup(art.Mlfb, "Communicationboard"))
				.FirstOrDefault();
		}

		private void PlugSignalBoard(Article module, Article signalBoard)
		{
			var outgoingSlot = (module as Module)
				.GetSlotsOutgoing(LocalSolutionGraph)
				.FirstOrDefault();

			// A module with no outgoing slot gets no board.
			if (null == outgoingSlot)
			{
				return;
			}

			outgoingSlot.Add(signalBoard, LocalSolutionGraph);

			// Network interfaces and ports are set on the board after it is added to the slot.
			SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(signalBoard, LocalSolutionGraph,
				ProductService);
		}
	}
}
