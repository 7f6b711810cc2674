/*
 * Sets a default PassMarkRating of "100" on every value of the CPU option list of the selected Ipc
 * product type that has no rating yet. When1 matches only when a product type is selected, the
 * product definition belongs to the Ipc family, the selected type has a child group named
 * "Prozessor" holding an option list, and at least one value of that list lacks the property.
 * Then1 finds the same list through the shared lookup and fills only the missing ratings. Once
 * every value has a rating, the rule stops matching.
 */
using Cyravex.Business.ProductDefinition.Facts;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Rule;

namespace Cyravex.Business.ProductDefinition.Rules.Auto.Ipc;

/// <summary>
/// AutoRule to set the merkmal PassMarkRating to a default value of 100 of each option value of the 
/// CPU generation option list.
/// </summary>
public class AssignDefaultPassMarkRatingAutoRule : BaseRule
{
    private const string IpcCpuGroupName = "Prozessor";

    public const string DefaultPassMarkValue = "100";

    /// <summary>
    /// Returns null when the selected product type has no group named exactly "Prozessor", or when
    /// that group holds no OptionList. If several match, only the first group and the first option
    /// list are used.
    /// </summary>
    private static OptionList GetCpuOptionListForIpc(IProductDefinitionGraph productDefinitionGraph)
    {
        var selectedProductType = productDefinitionGraph.GetSelectedProductType();
        var cpuGroup = productDefinitionGraph
            .GetGroupsFromParent(selectedProductType)
            .FirstOrDefault(grp => grp.Name == IpcCpuGroupName);

        if (cpuGroup == null)
        {
            return null;
        }

        return productDefinitionGraph
            .GetOptionsFromGroup(cpuGroup)
            .OfType<OptionList>()
            .FirstOrDefault();
    }

    private static bool HasNoPassMarkRating(OptionListValue olv)
    {
        return olv.GetProperty("PassMarkRating") == null;
    }

    /// <summary>
    /// Checks again before writing, so an existing rating is never overwritten even though Then1
    /// passes every value of the list.
    /// </summary>
    private static void SetPassMarkRatingDefault(OptionListValue olv)
    {
        if (olv.GetProperty("PassMarkRating") != null)
        {
            return;
        }

        olv.SetProperty("PassMarkRating", DefaultPassMarkValue, true);
    }

    /// <inheritdoc />
    public override void Then1()
    {
        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        var cpuOptionList = GetCpuOptionListForIpc(productDefinitionGraph);

        if (cpuOptionList == null)
        {
            return;
        }

        productDefinitionGraph
            .GetOptionListValuesFromOption(cpuOptionList)
            .ForEach(SetPassMarkRatingDefault);
    }

    /// <inheritdoc />
    public override bool When1()
    {
        // First() throws if no SelectedProductTypeFact exists; a fact with a null ProductType ends
        // the check with false.
        var selectedProductTypeFact = FactLocator.Resolve<SelectedProductTypeFact>(this).First();

        if (selectedProductTypeFact.ProductType == null)
        {
            return false;
        }

        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        // The null-conditional makes a missing product definition compare unequal to Ipc, so the
        // check ends with false.
        if (productDefinitionGraph.GetProductDefinition()?.ProductFamily != ProductFamilies.Ipc)
        {
            return false;
        }

        var cpuOptionList = GetCpuOptionListForIpc(productDefinitionGraph);

        if (cpuOptionList == null)
        {
            return false;
        }

        return productDefinitionGraph
            .GetOptionListValuesFromOption(cpuOptionList)
            .Any(olv => HasNoPassMarkRating(olv));
    }
}
