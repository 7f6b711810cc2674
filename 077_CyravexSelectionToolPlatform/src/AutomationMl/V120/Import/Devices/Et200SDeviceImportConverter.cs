/*
 * Builds the modules of a device from an AutomationML device, adding them to the device's first
 * unplugged rack. AddRackWithItems takes the first element of the automation device and passes its
 * child device items to CreateAndPlugDeviceItems. That method decides once whether the set
 * contains a CPU, which shifts every slot position. For each item with an article it creates the
 * article, then builds its non-DP interfaces. For a CPU item it also creates the nested DP
 * interface as its own article in a re-inserted slot.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.S;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
	internal class Et200SDeviceImportConverter : DeviceImportConverterBase
	{
		public Et200SDeviceImportConverter(
			ISolutionGraph localSolutionGraph,
			IProductService productService,
			IFailsafeService failsafeService,
			IAccessoryTypeService accessoryTypeService,
			IDeviceFactoryService deviceFactoryService,
			IAutomationProject automationProject,
			string deviceTypeId)
			: base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
		{
		}

		protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
		{
			// Only the first element of the automation device is read, and its child device items
			// are the modules; an empty device imports nothing.
			var deviceItem = automationDevice.Elements.FirstOrDefault();
			if (deviceItem == null)
			{
				return;
			}

			// The modules go into the first unplugged rack of the target device; without one the
			// import stops before any article is created.
			var originRack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
			if (null == originRack)
			{
				return;
			}

			var deviceItems = deviceItem.Elements.OfType<IDeviceItem>();
			CreateAndPlugDeviceItems(deviceItems, tstDevice, originRack);
		}

		private bool CheckArticlesForCpu(IEnumerable<Article> articles)
		{
			return articles.Any(art => Helper.IsCpuModule(ProductService, art.Mlfb));
		}

		private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
		{
			// The sequence is enumerated three times (article lookup, CPU test, loop), so it is
			// materialized once unless it already is a list.
			var deviceItemsList = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();

			var articles = AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, deviceItemsList);

			// A CPU is found either through the product service check on the articles or by an
			// item whose DeviceItemType is "CPU"; the flag applies to every item in the set.
			var containsCpu = CheckArticlesForCpu(articles) || deviceItemsList.Any(p => p.DeviceItemType == "CPU");

			foreach (var deviceItem in deviceItemsList)
			{
				var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
				if (null == article)
				{
					continue;
				}

				var correctSlotPosition = GetCorrectSlotPosition(deviceItem, containsCpu);

				var createdArticle = CreateArticle(rack, correctSlotPosition.ToString(), deviceItem, article.Mlfb);

				var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
				// DP interfaces are left out here; for a CPU item its DP interface becomes a
				// separate article in TryPlugDpDeviceItem.
				BuildNetworkInterfacesAndPorts(device, interfaces.Where(commInterface => commInterface.TypeName != "DP"), createdArticle);

				TryPlugDpDeviceItem(device, rack, deviceItem, containsCpu);
			}
		}

		/// <summary>
		/// A DP interface always maps to slot 1. With a CPU present the position drops by two, then
		/// by one more unless that gives 0: position 5 gives 3 then 2, and position 2 gives 0 and
		/// stays 0. Without a CPU the position is kept unchanged.
		/// </summary>
		private static int GetCorrectSlotPosition(IDeviceItem deviceItem, bool containsCpu)
		{
			if (deviceItem.TypeName == "DP")
			{
				return 1;
			}

			var correctSlotPosition = System.Convert.ToInt32(deviceItem.PositionNumber);
			correctSlotPosition = containsCpu ? correctSlotPosition - 2 : correctSlotPosition;

			if (containsCpu && correctSlotPosition != 0)
			{
				--correctSlotPosition;
			}

			return correctSlotPosition;
		}

		/// <summary>
		/// Inserts a new slot at the rack position of the given slot and replugs the article into
		/// that new slot.
		/// </summary>
		private void ReAddSlot(Rack rack, Slot slot, Article article)
		{
			var newSlot = new Slot();
			rack.InsertSlot(newSlot, slot.SlotPositionInRack, LocalSolutionGraph);
			newSlot.RePlug(article, LocalSolutionGraph);
		}

		private void TryPlugDpDeviceItem(Device device, Rack rack, IDeviceItem deviceItem, bool containsCpu)
		{
			if (!IsCpuDeviceItem(deviceItem))
			{
				return;
			}

			// Only the first communication interface named "DP" directly under the CPU item is
			// used.
			var headDeviceItem = deviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault(p => p.TypeName == "DP");
			if (null == headDeviceItem)
			{
				return;
			}

			var article = TstStructureHelper.GetDeviceItemArticle(headDeviceItem);
			if (null == article)
			{
				return;
			}

			var correctSlotPosition = GetCorrectSlotPosition(headDeviceItem, containsCpu);

			var createdArticle = CreateArticle(rack, correctSlotPosition.ToString(), headDeviceItem, article.Mlfb);
			// The slot the article was just created in supplies the position at which ReAddSlot
			// inserts the replacement slot.
			var incomingSlot = createdArticle.GetSlotIncoming(LocalSolutionGraph);
			ReAddSlot(rack, incomingSlot, createdArticle);
			var interfaces = TstStructureHelper.GetDeviceItemInterfaces(headDeviceItem);
			BuildNetworkInterfacesAndPorts(device, interfaces, createdArticle);
		}
	}
}
