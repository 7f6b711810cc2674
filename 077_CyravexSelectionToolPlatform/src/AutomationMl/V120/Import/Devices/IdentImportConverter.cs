/*
 * Imports an ident device without a rack, using only the first child device item of the first
 * element of the automation device. That item's order number is matched against every order number
 * the product service knows. The first match becomes the created article, and the item's network
 * interfaces are then built on it. If the element, item, article, match or created article is
 * missing, the method returns without adding anything.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
	internal class IdentImportConverter : DeviceImportConverterBase
	{
		public IdentImportConverter(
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
			var deviceItem = automationDevice.Elements.FirstOrDefault();
			if (deviceItem == null)
			{
				return;
			}

			var deviceItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();

			CreateAndPlugDeviceItems(deviceItems, tstDevice);
		}

		private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
		{
			var deviceItem = deviceItems.FirstOrDefault();
			if (deviceItem == null)
			{
				return;
			}
			var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);

			if (null == article)
			{
				return;
			}

			var firstPossibleMlfbArticle = SearchFirstPossibleMlfb(article);

			if (null == firstPossibleMlfbArticle)
			{
				return;
			}

			// Creates the article from the matched order number rather than the one read from the
			// device item.
			var createdArticle = CreateArticle(deviceItem, firstPossibleMlfbArticle.Mlfb);

			if (null == createdArticle)
			{
				return;
			}

			var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

			BuildNetworkInterfacesAndPorts(device, interfaces, createdArticle);
		}

		private Article SearchFirstPossibleMlfb(IArticle article)
		{
			// All order numbers are loaded without edition filtering; the first one FilterMlfbs
			// returns is used, and null is returned when nothing matches.
			var allMlfbs = ProductService.GetAllMlfb(EditionsFilterMode.None);
			var filteredMlfbs = TstStructureHelper.FilterMlfbs(article.Mlfb, allMlfbs).ToList();

			return filteredMlfbs.Any() ? new Article(filteredMlfbs.First()) : null;
		}
	}
}
