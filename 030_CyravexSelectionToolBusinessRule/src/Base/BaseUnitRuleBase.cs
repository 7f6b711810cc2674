/*
 * Shared helpers for device rules about base units: they find a module's accessories in the
 * BaseUnit article group and tell whether one has infeed, whether one has none, and whether the
 * module needs a base unit at all. GetBaseUnits feeds the three Has checks, while NeedsBaseUnit
 * exempts null modules and several article groups and one device type.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseUnitRuleBase : PureBaseDeviceRule
{
    protected bool HasBaseUnit(Module module)
    {
        return GetBaseUnits(module).Any();
    }

    protected bool HasBaseUnitWithInfeed(Module module)
    {
        // Compares the Einspeisung property of each base unit with the string values Mit and Ohne;
        // a base unit with any other value counts for neither check, so both can be false for the
        // same module.
        return GetBaseUnits(module).Any(bu => InfeedProperty(bu) == "Mit".As(Unit.String));
    }

    protected bool HasBaseUnitWithoutInfeed(Module module)
    {
        return GetBaseUnits(module).Any(bu => InfeedProperty(bu) == "Ohne".As(Unit.String));
    }

    private ValueWithUnit InfeedProperty(Accessory bu) => ProductService.GetArticlePropertyValue(bu.Mlfb, "Einspeisung");

    protected bool NeedsBaseUnit(Module module)
    {
        return !IsModuleWithoutBaseUnitEnforcement(module);
    }

    /// <summary>
    /// The checks short-circuit in order, and the null test comes first so the later checks never
    /// read Mlfb of a null module.
    /// </summary>
    private bool IsModuleWithoutBaseUnitEnforcement(Module module)
    {
        return null == module ||
               IsInterfaceModule(module) ||
               IsEt200AlModule(module) ||
               IsEt200CommunicationProcessor(module) ||
               IsPowerModule(module) ||
               IsValveTerminal(module) ||
               IsEStarterModule(module);
    }

    private bool IsInterfaceModule(Module module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") ||
                                                     ProductService.IsMemberOfArticleGroup(module.Mlfb, "DpMasterInterface");

    private bool IsEt200AlModule(Module module) => ProductService.GetDeviceTypeIdsForArticle(module.Mlfb).Contains("ET200_AL");

    private bool IsEt200CommunicationProcessor(Module module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Et200SpCp");

    private bool IsPowerModule(Module module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule");

    private bool IsEStarterModule(Module module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "EStarter");

    /// <summary>
    /// The module must belong to both the ValveTerminal and ForeignProduct groups to be exempt.
    /// </summary>
    private bool IsValveTerminal(Module module) =>
        ProductService.IsMemberOfArticleGroup(module.Mlfb, "ValveTerminal") &&
        ProductService.IsMemberOfArticleGroup(module.Mlfb, "ForeignProduct");

    /// <summary>
    /// Base units are read from the rule's SolutionGraph, not a passed-in graph, as the module's
    /// accessories filtered by the BaseUnit group.
    /// </summary>
    protected IEnumerable<Accessory> GetBaseUnits(Module module) => SolutionGraph
        .GetAccessories(module)
        .Where(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "BaseUnit"));
}
