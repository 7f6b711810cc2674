/*
 * Fact that maps each device to its power supply article and to whether that supply covers all
 * potential groups. The entries are structs, so changing a value read from the dictionary does not
 * update the stored entry.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

public class PlugArticlesIntoPowerSupplyPotentialGroupResultFact : Dictionary<Device, PlugArticlesIntoPowerSupplyPotentialGroupResultStruct>, IFact
{}

public struct PlugArticlesIntoPowerSupplyPotentialGroupResultStruct
{
    public PlugArticlesIntoPowerSupplyPotentialGroupResultStruct(Article powerSupply, bool suppliesAllPotentialGroups)
    {
        PowerSupply = powerSupply;
        SuppliesAllPotentialGroups = suppliesAllPotentialGroups;
    }

    public Article PowerSupply { get; set; }

    public  bool SuppliesAllPotentialGroups { get; set; }
}
