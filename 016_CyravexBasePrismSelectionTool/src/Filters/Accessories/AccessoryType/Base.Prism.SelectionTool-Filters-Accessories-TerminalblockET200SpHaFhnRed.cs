/*
 * Extends the ET 200SP HA terminal block filter. After the base filtering, if the group named by
 * the inherited GroupName exists and the redundant-infeed article option has no article visible by
 * default, the RedundantArticlesLeft boolean option defaults to false.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.XGraph;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

internal class TerminalblockEt200SpHaFhnRed : TerminalblockEt200SpHa
{
    private const string RedundantMlfbOptionName = "TerminalBlockArticles_WithInfeed_Redundant";
    private const string RedundantArticlesLeftOptionName = "RedundantArticlesLeft";

    public TerminalblockEt200SpHaFhnRed(IProductService productService) : base(productService)
    {
    }

    public override void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        // Base filtering runs first, so the DefaultVisible check below sees the state the base
        // filtering leaves.
        base.FilterItems(accessoryTypeGraph, catalogMlfb, accessoryGroups, device, slot, solutionGraph);

        var accessoryGroup = accessoryGroups.FirstOrDefault(item => item.Name == GroupName);
        if (null == accessoryGroup)
        {
            return;
        }
        // The option is found by name among all graph nodes, not only inside the group found
        // above.
        var redundantMlfbOption = accessoryTypeGraph.Nodes.OfType<ArticleOption>()
            .FirstOrDefault(ao => ao.Name == RedundantMlfbOptionName);
        if (redundantMlfbOption == null)
        {
            return;
        }
        // All is true for an empty article list, so an option without articles also clears the
        // flag.
        if (accessoryTypeGraph.GetOrderedArticles(redundantMlfbOption).All(a => !a.Item2.DefaultVisible))
        {
            DisableRedundantArticlesLeftFlag(accessoryTypeGraph, accessoryGroup);
        }
    }

    /// <summary>
    /// Changes only the default value, and does nothing when the option is missing or is not an
    /// OptionBool.
    /// </summary>
    private static void DisableRedundantArticlesLeftFlag(IProductDefinitionGraph accessoryTypeGraph, Group accessoryGroup)
    {
        var option = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup)
            .FirstOrDefault(item => item.Name == RedundantArticlesLeftOptionName) as OptionBool;
        if (option == null)
        {
            return;
        }
        option.DefaultValue = false;
    }
}
