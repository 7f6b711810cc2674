/*
 * Reads Et200Sp product data from the product service once, in the constructor: the first member
 * of the IoAdapter and IoSocket article groups, and the members of the BaseCarrierServerAccessory
 * group. The two article numbers are stored as plain strings and are not looked up again later.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Business.SelectionTool.Services;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;

internal class StaticProductDataEt200Sp : IStaticProductDataEt200Sp
{
    public StaticProductDataEt200Sp(IProductService productService)
    {
        // FirstOrDefault leaves the article number null when the group has no members.
        BaseCarrierIoAdapterMlfb = productService
            .GetArticleGroupMembers("ET200_SP", global::Cyravex.Business.EditionsFilterMode.None, "IoAdapter")
            .FirstOrDefault();

        BaseCarrierIoSocketMlfb = productService
            .GetArticleGroupMembers("ET200_SP", global::Cyravex.Business.EditionsFilterMode.None, "IoSocket")
            .FirstOrDefault();

        BaseCarrierServerAccessories = productService
            .GetArticleGroupMembers("ET200_SP", global::Cyravex.Business.EditionsFilterMode.None, "BaseCarrierServerAccessory");
    }

    public string BaseCarrierIoAdapterMlfb { get; }

    public string BaseCarrierIoSocketMlfb { get; }

    public IEnumerable<string> BaseCarrierServerAccessories { get; }
}
