/*
 * Imports a key panel, with the device type id fixed to "KeyPanel", from the first device item
 * under the device's first element. The MLFB of the item's existing article is replaced by the
 * first catalog MLFB that TstStructureHelper.FilterMlfbs keeps for it. A new article with that
 * MLFB is then created, and the item's communication interfaces are built onto it. A missing
 * element, item, existing article, matching catalog MLFB or created article ends the import of
 * items silently.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
	internal class KeyPanelImportConverter(
		ISolutionGraph localSolutionGraph,
		IProductService productService,
		IFailsafeService failsafeService,
		IAccessoryTypeService accessoryTypeService,
		IDeviceFactoryService deviceFactoryService,
		IAutomationProject automationProject)
		: DeviceImportConverterBase(localSolutionGraph, productService, failsafeService, accessoryTypeService,
			deviceFactoryService,
			automationProject, "KeyPanel")
	{
		protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
		{
			IModelBase? subDeviceOfDevice = automationDevice.Elements.FirstOrDefault();

			if (subDeviceOfDevice is null)
			{
				return;
			}

			List<IDeviceItem> deviceItems = subDeviceOfDevice.Elements.OfType<IDeviceItem>().ToList();

			CreateAndPlugDeviceItems(deviceItems, tstDevice);
		}

		private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
		{
			IDeviceItem? keyPanel = deviceItems.FirstOrDefault();
			if (null == keyPanel!)
			{
				return;
			}

			Article? existingArticle = TstStructureHelper.GetDeviceItemArticle(keyPanel);
			if (null == existingArticle!)
			{
				return;
			}

			// The existing article only serves as the filter input. The plugged article takes the
			// MLFB found in the catalog.
			Article? firstPossibleArticle = SearchFirstPossibleMlfb(existingArticle);
			if (null == firstPossibleArticle!)
			{
				return;
			}

			Article? newArticle = CreateArticle(keyPanel, firstPossibleArticle.Mlfb);
			if (null == newArticle!)
			{
				return;
			}

			IEnumerable<ICommunicationInterface> communicationInterfaces =
				TstStructureHelper.GetDeviceItemInterfaces(keyPanel);
			BuildNetworkInterfacesAndPorts(device, communicationInterfaces, newArticle);
		}

		/// <summary>
		/// Picks the first filtered entry, so the order in which ProductService.GetAllMlfb returns
		/// MLFBs decides which article is chosen. Returns null when the filter keeps none.
		/// </summary>
		private Article? SearchFirstPossibleMlfb(IArticle article)
		{
			IEnumerable<string> allMlfb = ProductService.GetAllMlfb();
			List<string> filteredMlfbs = TstStructureHelper.FilterMlfbs(article.Mlfb, allMlfb).ToList();

			if (filteredMlfbs.Any())
			{
				return new Article(filteredMlfbs.First());
			}

			return null;
		}
	}
}
