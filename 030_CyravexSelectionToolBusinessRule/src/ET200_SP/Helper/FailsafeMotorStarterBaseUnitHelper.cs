/*
 * Extends MotorStarterBaseUnitHelper with failsafe filters and a module limit per load group.
 * HasTooManyModulesInMs2LoadGroup walks the motor-starter load groups from the fact and keeps the
 * failsafe motor starters of each. The base unit of the first one decides whether the group is an
 * MS2 group. Only then is the count compared with the limit.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

internal class FailsafeMotorStarterBaseUnitHelper : MotorStarterBaseUnitHelper
{
    /// <summary>
    /// Holds the same service that is also passed to the base constructor, so the filters here can
    /// query it.
    /// </summary>
    private readonly IProductService _productService;

    /// <summary>
    /// Upper bound per MS2 load group: 20 modules pass, 21 fail.
    /// </summary>
    public const int MaxLoadGroupFailsafeMotorStarterModulesCount = 20;
    
    public FailsafeMotorStarterBaseUnitHelper(IProductService productService): base(productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// A module qualifies only if it is in group "MotorStarter" and has "IsFailsafe" true. The
    /// filter is deferred until the result is enumerated.
    /// </summary>
    public IEnumerable<Module> GetFailsafeMotorStarterModules(IEnumerable<Module> modules)
    {
        return modules.Where(m => _productService.IsMemberOfArticleGroup(m.Mlfb, "MotorStarter")
                                  && _productService.GetArticlePropertyValue(m.Mlfb, "IsFailsafe").AsBool());
    }

    protected IEnumerable<Module> GetFailsafePowerModules(IEnumerable<Module> modules)
    {
        return modules.Where(m => _productService.IsMemberOfArticleGroup(m.Mlfb, "Powermodule")
                                  && _productService.GetArticlePropertyValue(m.Mlfb, "IsFailsafe").AsBool());
    }

    public bool HasTooManyModulesInMs2LoadGroup(ISolutionGraph graph, ILoadGroupsEt200SpFact loadGroups)
    {
        // filter load groups that have too many "VL-Lastgruppe MS2" modules
        var loadGroupsMotorStarterList = loadGroups.LoadGroupsMotorStarter.ToList();
        foreach (var lg in loadGroupsMotorStarterList)
        {
            var loadGroupAccessoryModules = lg.Modules;

            var fsMotorStarterModules = GetFailsafeMotorStarterModules(loadGroupAccessoryModules).ToList();
            if (fsMotorStarterModules.Any())
            {
                // Only the first failsafe starter's base unit is inspected, and the whole group
                // counts as MS2 when that one is.
                var firstFsModule = fsMotorStarterModules.First();
                var baseUnit = GetModuleBaseUnit(graph, firstFsModule);
                // A group whose first starter has no base unit is skipped rather than reported.
                if (null == baseUnit)
                {
                    continue;
                }

                var correctBaseUnit = CheckBaseUnitType(baseUnit, "MS2");
                if (correctBaseUnit && fsMotorStarterModules.Count > MaxLoadGroupFailsafeMotorStarterModulesCount)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
