// CableArticles: the order lines of the antenna cables chosen on AntennaPage1/AntennaPage2; each chosen length maps to its cable article as in the attenuation calculation.
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.ArticleActions;

internal class CableArticles : WlanDistanceArticleActions
{
    private readonly CableHelper _cableHelper;

    public CableArticles(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
    {
        _cableHelper = new CableHelper(wlanDistanceConfiguratorMetaInfos);
    }

    /// <summary>
    /// Lists nothing while the graphics page is hidden. Every cable section with a chosen length
    /// gives one cable; a length the catalogue does not offer for the section gives none.
    /// </summary>
    public override IEnumerable<Tuple<string?, int>> GetArticles(Cyravex.Graph.IGraph model)
    {
        var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
        if (!graphicsPage.Visible)
        {
            yield break;
        }

        foreach (var antennaPage in new[] { WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2 })
        {
            // The helper caches the page's device, antenna and accessory state for GetCableList.
            _cableHelper.SetDependedOnProperties(model, antennaPage);

            foreach (var cableOption in WlanDistanceStructureHelper.GetAllCableOptions(model, antennaPage).Where(option => option.HasValue))
            {
                var cableList = _cableHelper.GetCableList(cableOption);
                if (cableList == null)
                {
                    continue;
                }

                var cableLengths = cableList.Item1.ToList();
                var cables = cableList.Item2.ToList();
                if (!cableLengths.Any() || !cables.Any())
                {
                    continue;
                }

                var index = cableLengths.IndexOf(ValueWithUnit.Create(double.Parse(cableOption.Value), cableLengths.First().Unit));
                if (index != -1)
                {
                    yield return new Tuple<string?, int>(cables[index], 1);
                }
            }
        }
    }
}
