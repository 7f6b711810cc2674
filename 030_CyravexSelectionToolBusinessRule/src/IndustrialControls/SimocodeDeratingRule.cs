/*
 * Checks a Simocode device's plugged modules against restriction groups from a configuration
 * table, each capping how many modules of that group may be plugged. The table is built once per
 * rule instance and reused. Groups are looked up for the base module's order number paired with
 * each plugged module's order number, with hyphens removed from both. A group whose count exceeds
 * its limit is tolerated when every module in it also belongs to some group that stays within its
 * own limit. The first group that is not covered this way, taken from the highest limit down,
 * raises an error and retracts the device.
 */
using Products = Cyravex.Business.SelectionTool.Model.DeviceTypes.IndustrialControls;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;
using Cyravex.Business.SelectionTool.Specific.SimocodeDerating;
using Cyravex.Business.SelectionTool.Specific.SimocodeDerating.Factory;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls;

/// <summary>
/// Rule to check if the solution is affected by any derating.
/// </summary>
public class SimocodeDeratingRule : IndustrialControlsBaseDeviceRule
{
    private readonly ISimocodeDataProvider _dataProvider;
    private SimocodeConfigurationTable _simocodeConfigurationTable;

    public SimocodeDeratingRule(ISimocodeDataProvider dataProvider, IIndustrialControlAnalyzer deviceAnalyzer) : base(deviceAnalyzer)
    {
        RuleType = RuleTypes.Error;
        _dataProvider = dataProvider;
    }

    protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.Device device)
    {
        EnsureConfigTableIsLoaded();
        
        // Without a base module there is no table key, so the device is skipped without any
        // conformity or violation.
        var simocodeMlfb = DeviceAnalyzer.GetBaseModule(device, SolutionGraph, ProductService)?.Mlfb;
        if (simocodeMlfb == null)
        {
            return;
        }
        
        simocodeMlfb = ParseMlfb(simocodeMlfb);
        
        var plugedModulesInRacks = DeviceAnalyzer.GetModulesPluggedInRacks(device, SolutionGraph).ToList();
        // Groups are collected across all plugged modules, and Distinct drops repeated entries so
        // each group is evaluated once.
        var allowedPluggedModuleCounts = plugedModulesInRacks.SelectMany(m => _simocodeConfigurationTable.RelationsGroupsFor(simocodeMlfb, ParseMlfb(m.Mlfb))).Distinct().ToList();

        var groupsWithTooManyModules = DetermineInvalidGroups(allowedPluggedModuleCounts, plugedModulesInRacks);
        // Example: group A allows 2 and holds 3 modules, so it is invalid. If each of those 3
        // modules also belongs to group B, which allows 4 and holds 3, then B is valid and covers
        // A, so no violation is raised.
        var validGroups = allowedPluggedModuleCounts.Except(groupsWithTooManyModules).ToList();

        // Only the first uncovered group is reported; the return ends the check after one
        // violation.
        foreach (var restrictionGroup in groupsWithTooManyModules.OrderByDescending(g => g.AmountOfAllowedModules))
        {
            if (!IsInvalidGroupCoveredByOtherValidGroup(plugedModulesInRacks, validGroups, restrictionGroup))
            {
                ThrowViolation(device, restrictionGroup, plugedModulesInRacks);
                return;
            }
        }
    }
    
    private string ParseMlfb(string mlfb)
    {
        // Order numbers are compared without hyphens, e.g. "AB-12" becomes "AB12", for both the
        // base module and the plugged modules.
        return mlfb.Replace("-", "");
    }
    
    private List<SimocodeMaxPluggedModuleRestrictionGroup> DetermineInvalidGroups(
        IEnumerable<SimocodeMaxPluggedModuleRestrictionGroup> restrictionGroups,
        List<Article> pluggedModules)
    {
        return restrictionGroups.Where(g => HasTooManyPluggedModules(g, pluggedModules)).ToList();
    }
    
    private bool HasTooManyPluggedModules(SimocodeMaxPluggedModuleRestrictionGroup restrictionGroup, List<Article> pluggedModules)
    {
        // The comparison is strict, so a count equal to the limit is still allowed.
        return PluggedModulesOfGroup(pluggedModules, restrictionGroup).Count() > restrictionGroup.AmountOfAllowedModules;
    }
    
    private bool IsInvalidGroupCoveredByOtherValidGroup(
        IList<Article> allPluggedModules,
        IList<SimocodeMaxPluggedModuleRestrictionGroup> validGroups,
        SimocodeMaxPluggedModuleRestrictionGroup restrictionGroup)
    {
        // Coverage only asks whether a module belongs to some valid group; the valid group's own
        // count was already checked when it was classified.
        return PluggedModulesOfGroup(allPluggedModules, restrictionGroup)
            .All(pluggedModule => validGroups.Any(g => g.IsForArticle(ParseMlfb(pluggedModule.Mlfb))));
    }

    private IEnumerable<Article> PluggedModulesOfGroup(IEnumerable<Article> allPluggedModules, SimocodeMaxPluggedModuleRestrictionGroup restrictionGroup)
    {
        return allPluggedModules.Where(m => restrictionGroup.IsForArticle(ParseMlfb(m.Mlfb)));
    }

    private void EnsureConfigTableIsLoaded()
    {
        // The table is cached in the field, so later devices reuse it without asking the data
        // provider again.
        if (_simocodeConfigurationTable != null)
        {
            return;
        }
        
        var simocodeConfigurationTableFactory = new SimocodeConfigurationTableFactory( FactLocator.ResolveGlobal<IProductService>() );
        var unprocessedTable = _dataProvider.GetDataAsDataTable();
        _simocodeConfigurationTable = simocodeConfigurationTableFactory.CreateFrom(unprocessedTable);
    }
    
    private void ThrowViolation(Cyravex.Business.SelectionTool.Model.Device forDevice, SimocodeMaxPluggedModuleRestrictionGroup invalidGroup, IEnumerable<Article> allPluggedModules)
    {
        // First relies on the invalid group having at least one matching module, which holds
        // whenever its limit is zero or more. If the module has no incoming slot, an empty name is
        // reported together with the group's limit.
        var involvedObject = PluggedModulesOfGroup(allPluggedModules, invalidGroup).First().GetSlotsIncoming(SolutionGraph).FirstOrDefault()?.Name ?? string.Empty;
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = forDevice,
            Rule = this,
            InvolvedObjects = [involvedObject, invalidGroup.AmountOfAllowedModules]
        });
        
        FactLocator.Retract(forDevice);
    }
    
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        
        return IterateDevices(d => d.DeviceTypeId.Equals(Products.SimocodeProV) || d.DeviceTypeId.Equals(Products.SimocodeProS));
    }
}
