/*
 * Imports modular devices in two passes. AddRackWithItems first calls the inherited
 * AddRackToDevice, which sets the device identifiers and creates the head item's article. It then
 * calls AddModulesToRack, which plugs the head item's nested boards into the first unplugged rack
 * and each remaining item of the first imported rack into the slot named after its position.
 * PlugArticleInArticle walks nested device items recursively and attaches each created article to
 * its parent article. Slot names depend on the parent's article number, through GetSlotNameOption
 * and SetPositionNumber.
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
	internal class ScalanceModularDeviceImportConverter : ScalanceDeviceImportConverter
	{
		/// <inheritdoc />
		public ScalanceModularDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
		{
		}

		private void AddModulesToRack(IDevice automationDevice, Device device)
		{
			var tstRack = device.GetArticlesUnplugged<Rack>(LocalSolutionGraph)
				.FirstOrDefault();

			if (null == tstRack)
			{
				return;
			}

			// The first element of the first rack is the head item. Its nested boards are plugged
			// into the rack itself, and only the remaining elements are treated as modules. Nothing
			// is plugged if the device or its first rack has no elements.
			var firstRack = automationDevice.Elements.FirstOrDefault();
			if (null == firstRack || !firstRack.Elements.Any())
			{
				return;
			}

			// Everything after the head item is treated as a module; an imported rack holding only
			// the head item plugs no modules.
			var moduleModelBases = automationDevice.Elements.First().Elements.Skip(1).ToList();

			// The head item's nested boards are plugged into the rack article itself, not into a
			// module.
			PlugArticleInArticle(automationDevice.Elements.First().Elements.First() as IDeviceItem, tstRack, device);

			if (!moduleModelBases.Any())
			{
				return;
			}

			CreateAndPlugDeviceItems(moduleModelBases.OfType<IDeviceItem>(), device, tstRack);
		}

		/// <inheritdoc />
		protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
		{
			AddRackToDevice(automationDevice, tstDevice);

			AddModulesToRack(automationDevice, tstDevice);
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

				var slotProperty = deviceItem.PositionNumber;

				// A module is created only if the rack has a slot named after the position number
				// and that slot is empty. Otherwise the item and its nested boards are skipped.
				var tstSlot = rack.GetSlots(LocalSolutionGraph, false).FirstOrDefault(r => r.Name == slotProperty.ToString());
				if (tstSlot != null && tstSlot.IsEmpty())
				{
					var module = CreateArticle(rack, slotProperty.ToString(), deviceItem, deviceItemArticle.Mlfb);
					var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();
					BuildNetworkInterfacesAndPorts(device, communicationInterfaces, module);
					// Boards nested in the item are created inside the module just built.
					PlugArticleInArticle(deviceItem, module, device);
				}
			}
		}

		/// <summary>
		/// Prefixes the position with "0.P", so position 2 becomes "0.P2".
		/// </summary>
		private string MapSlotName(int positionNumber)
		{
			var plugPosition = positionNumber;
			var suffix = "0.P";

			return $"{suffix}{plugPosition}";
		}

		private void PlugArticleInArticle(IDeviceItem deviceItem, Article article, Device device)
		{

			var moduleModelBaseList = deviceItem.Elements.ToList();
			var comBoardModelBases = moduleModelBaseList.OfType<IDeviceItem>().ToList();

			foreach (var comBoardModelBase in comBoardModelBases)
			{
				var comBoardArticle = comBoardModelBase.GetDeviceItemArticle();
				// If the nested item has no article, the parent stays the target, so that item's
				// own children are still plugged into the same parent.
				Article comBoardTstArticle = article;
				if (comBoardArticle != null)
				{
					// This must run before the slot name is built, because it rewrites the
					// imported item's PositionNumber in place.
					SetPositionNumber(article, comBoardModelBase);
					// For the three article numbers listed in GetSlotNameOption the plain number
					// is used, for example "2". Every other parent gets the "0.P" form, for
					// example "0.P2".
					var slotProperty = GetSlotNameOption(article) ? MapSlotName(comBoardModelBase.PositionNumber) : comBoardModelBase.PositionNumber.ToString();
					comBoardTstArticle = CreateArticle(article, slotProperty, comBoardModelBase, comBoardArticle.Mlfb);
					// The interfaces come from the board item itself.
					var communicationInterfaces = comBoardModelBase.GetDeviceItemInterfaces();
					BuildNetworkInterfacesAndPorts(device, communicationInterfaces, comBoardTstArticle);
				}

				// Recursion follows the imported hierarchy to any depth and stops at items with no
				// nested device items.
				PlugArticleInArticle(comBoardModelBase, comBoardTstArticle, device);

			}
		}

		/// <summary>
		/// Returns false only for the three listed article numbers and true for any other,
		/// including a null Mlfb.
		/// </summary>
		private bool GetSlotNameOption(IArticle article)
		{
			return !(string.Equals(article.Mlfb, "6GK5204-2AA00-2YF2") ||
					 string.Equals(article.Mlfb, "6GK5204-0BA00-2GF2") ||
					 string.Equals(article.Mlfb, "6GK5204-2AA00-2BD2"));
		}

		private void SetPositionNumber(IArticle article, IDeviceItem element)
		{
			if (string.Equals(article.Mlfb, "6GK5204-2AA00-2BD2"))
			{
				// Only the last article number listed in GetSlotNameOption gets this shift. A
				// board at position 128 becomes 128 - 127 + 1 = 2.
				element.PositionNumber = element.PositionNumber - 127 + 1;
			}
		}
	}
}
