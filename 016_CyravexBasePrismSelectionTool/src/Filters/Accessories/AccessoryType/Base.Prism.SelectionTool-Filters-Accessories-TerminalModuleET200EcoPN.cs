using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

/// <summary>
/// Places no restrictions and keeps accessory order numbers unchanged, because the terminal
/// assembly is optional for this device.
/// </summary>
internal class TerminalModuleEt200EcoPn : IAccessoryTypeFilter
{
    /// <summary>
    /// Filtert Terminalmodule für Et200EcoPn. Die Terminalbaugruppe (Interfacemodule) ist hier optional.
    /// Daher sind hier keine Filterregelungen notwendig.
    /// </summary>
    public void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
    {
    }

    /// <summary>
    /// Always reports that accessories of this type exist, whatever the slot or solution graph
    /// holds.
    /// </summary>
    public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
    {
        return true;
    }

    /// <summary>
    /// Returns the input list unchanged.
    /// </summary>
    public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        return accessoryMlfbs;
    }
}
