using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
///     Converter class for ET200 AL device import.
/// </summary>
internal class Et200AlDeviceImportConverter : DeviceImportConverterBase
{
    public Et200AlDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Racks are indexed by group number below, so their order here decides which rack receives
        // which block of positions.
        List<Rack> rackItems = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph)
            .ToList();

        if (!rackItems.Any())
        {
            return;
        }

        List<IDeviceItem> deviceItems = automationDevice.Elements
            .OfType<IDeviceItem>()
            .ToList();

        Article loopBackToRackConnector = null;
        // The loopback connector stays null when no head module exists or its article can't be
        // resolved, and a null connector means no connection is created below.
        var interfaceModuleItem = GetInterfaceModuleItemFromRacks(deviceItems);
        if (interfaceModuleItem != null)
        {
            loopBackToRackConnector = CreateAndPlugDeviceItems(interfaceModuleItem.Yield(), tstDevice, rackItems[0])
                .FirstOrDefault();
        }

        // Children at position 0 or with a '#' in the type identifier are left out. Integer
        // division by 18 maps positions 1 to 17 to group 0 and 18 to 35 to group 1, so position 20
        // lands in rack 1. Sorting before grouping keeps each group in ascending position order.
        var positions = deviceItems
            .SelectMany(x => x.Elements.OfType<IDeviceItem>()
                .Where(y => y.PositionNumber != 0 && !y.TypeIdentifier.Contains('#')))
            .OrderBy(x => x.PositionNumber)
            .GroupBy(it => it.PositionNumber / 18);

        foreach (var positionGroup in positions)
        {
            Rack rack = rackItems[positionGroup.Key];
            List<Article> connectors = CreateAndPlugDeviceItems(positionGroup, tstDevice, rack);
            // The connection is named by the group number and joins the head module's article to
            // the lowest-positioned created module of this group.
            if (connectors.Any() && loopBackToRackConnector != null)
            {
                var connection = SolutionFactory.CreateEt200AlConnection(positionGroup.Key.ToString(), "0");
                connection.SetBooleanProperty("AutoGenerate", true);
                ConnectionHelper.Add(LocalSolutionGraph, connection, loopBackToRackConnector, connectors.First());
            }
        }
    }

    /// <summary>
    /// Creates one article per item whose catalog article resolves, at the item's own position
    /// number. It returns only the created articles, in input order, and silently skips items
    /// without an article.
    /// </summary>
    private List<Article> CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        List<Article> articleList = [];

        foreach (IDeviceItem deviceItem in deviceItems)
        {
            Article artilce = deviceItem.GetDeviceItemArticle();

            if (null == artilce)
            {
                continue;
            }

            string positionName = deviceItem.PositionNumber.ToString();
            Article newItem = CreateArticle(rack, positionName, deviceItem, artilce.Mlfb);

            IEnumerable<ICommunicationInterface> ci = deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, ci, newItem);
            articleList.Add(newItem);
        }

        return articleList;
    }

    /// <summary>
    /// Looks only at the children of the top-level items, not deeper, and returns the first one
    /// typed as a head module, or null.
    /// </summary>
    private static IDeviceItem GetInterfaceModuleItemFromRacks(IList<IDeviceItem> rackItems)
    {
        return rackItems.SelectMany(it => it.Elements.OfType<IDeviceItem>())
            .FirstOrDefault(IsHeadModule);
    }

    private static bool IsHeadModule(IDeviceItem item)
    {
        return item.DeviceItemType == "HeadModule";
    }
}
