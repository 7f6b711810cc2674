/*
 * Copies the equipment identifiers of each module to its "BusAdapter" sub-articles. Only modules
 * whose unit, location and label are all non-empty are handled. Each bus adapter receives the
 * module's three values and, if it has none yet, a sub-label tag from the identifier service. When
 * iterates every device and sets the rule's done flag.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto;

/// <summary>
/// Diese Rule initiiert, dass die Ausweisung des Moduls in das Sub-Label des Zubehörs übertragen wird, sodass z.B. die Lüfter auch diese Ausweisung haben.
/// </summary>
public class SetAccessoryEquipmentIdentifierAutoRule : PureBaseDeviceRule
{
    /// <summary>
    /// Resolved again from the fact locator on each access.
    /// </summary>
    private IEquipmentIdentifierService IdentifierService => FactLocator.ResolveGlobal<IEquipmentIdentifierService>();

    private const string EquipmentUnit = "EquipmentUnit";
    private const string EquipmentLocation = "EquipmentLocation";
    private const string EquipmentLabel = "EquipmentLabel";

    /// <inheritdoc />
    public SetAccessoryEquipmentIdentifierAutoRule()
    {
        RuleType = "Auto";
    }

    /// <inheritdoc />
    protected override void OnDeviceSelected(Device device)
    {
        foreach (var module in device.GetArticlesAll<Module>(SolutionGraph))
        {
            // A module missing any one of the three identifiers passes nothing to its accessories.
            if (HasEquipmentIdentifier(module))
                SetEquipmentIdentifierSubLabelToAccessories(module);
        }
    }

    private void SetEquipmentIdentifierSubLabelToAccessories(Module module)
    {
        foreach (var accessory in module.GetSubArticles<Article>(SolutionGraph))
        {
            // Every other sub-article, for example a fan, is skipped, so only bus adapters take
            // over the module's identifiers.
            if (!ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BusAdapter"))
            {
                continue;
            }
            InheritEquipmentIdentifiersFromParent(module, accessory);
            // An existing sub-label is kept; a new tag is set only when it is null or empty.
            if (string.IsNullOrEmpty(accessory.GetProperty("EquipmentSubLabel") as string))
                accessory.SetProperty("EquipmentSubLabel", IdentifierService.GetSubLabelTagFor(module), true);
        }
    }

    private static bool HasEquipmentIdentifier(IGraphElement module)
    {
        var unit = module.GetProperty(EquipmentUnit) as string;
        var location = module.GetProperty(EquipmentLocation) as string;
        var label = module.GetProperty(EquipmentLabel) as string;

        // All three must be non-empty strings; a non-string value counts as missing.
        return !string.IsNullOrEmpty(unit)
            && !string.IsNullOrEmpty(location)
            && !string.IsNullOrEmpty(label);
    }

    private static void InheritEquipmentIdentifiersFromParent(IGraphElement module, IGraphElement accessory)
    {
        InheritPropertyFromParent(module, accessory, EquipmentUnit);
        InheritPropertyFromParent(module, accessory, EquipmentLocation);
        InheritPropertyFromParent(module, accessory, EquipmentLabel);
    }

    /// <summary>
    /// Mirrors one property: a null value on the module removes the property from the accessory
    /// instead of leaving an old value behind.
    /// </summary>
    private static void InheritPropertyFromParent(IGraphElement module, IGraphElement accessory, string property)
    {
        var value = module.GetProperty(property);
        if (null != value)
            accessory.SetProperty(property, value, true);
        else
            accessory.RemoveProperty(property);
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
            return false;

        // The filter accepts every device, whatever its type.
        IterateDevices(d => true);
        MarkAsDone<SetAccessoryEquipmentIdentifierAutoRule>();
        return true;
    }
}
