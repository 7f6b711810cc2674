// DeviceArticles: the order lines of the two WLAN participants (the devices chosen on DevicePage1/DevicePage2), one each.
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.ArticleActions;

internal class DeviceArticles : WlanDistanceArticleActions
{
    private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

    public DeviceArticles(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
    {
        _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
    }

    /// <summary>
    /// Lists nothing while the graphics page is hidden, as AntennaArticles does; each chosen device
    /// is ordered once.
    /// </summary>
    public override IEnumerable<Tuple<string?, int>> GetArticles(Cyravex.Graph.IGraph model)
    {
        var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
        if (!graphicsPage.Visible)
        {
            yield break;
        }

        foreach (var devicePage in new[] { WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2 })
        {
            var deviceMlfbOption = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, devicePage);
            if (deviceMlfbOption.HasValue)
            {
                yield return new Tuple<string?, int>(deviceMlfbOption.Value, 1);
            }
        }
    }
}
