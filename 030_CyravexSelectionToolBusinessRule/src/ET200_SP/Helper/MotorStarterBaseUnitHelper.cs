using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

/// <summary>
/// Helper class for accessing data of motor starter base units.
/// </summary>
internal class MotorStarterBaseUnitHelper
{
    private readonly IProductService _productService;

    /// <summary>
    /// Initializes a new instance of the <see cref="MotorStarterBaseUnitHelper"/> class.
    /// </summary>
    /// <param name="productService">The product service to be used for retrieving article info.</param>
    public MotorStarterBaseUnitHelper(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Checks whether the given base unit fulfills the given type.
    /// </summary>
    /// <param name="baseUnit">The base unit to be checked.</param>
    /// <param name="baseUnitType">The base unit type the base unit should be checked against.</param>
    /// <returns>
    /// <c>true</c> if the base unit type of the given base unit matches the given type.
    /// </returns>
    public bool CheckBaseUnitType(Article baseUnit, string baseUnitType)
    {
        var buType = _productService.GetArticlePropertyValue(baseUnit.Mlfb, "BuType");
        if (buType.IsNull)
            return false;

        return buType.AsString() == baseUnitType;
    }

    /// <summary>
    /// Returns the base unit a module is plugged to.
    /// </summary>
    /// <param name="deviceGraph">The solution the module lies in.</param>
    /// <param name="module">The module for which we look for base units.</param>
    /// <returns>The first base unit the module is plugged into; <c>null</c>, if no base unit is found.</returns>
    public Article? GetModuleBaseUnit(ISolutionGraph deviceGraph, Module module)
    {
        return module.GetAccessories(deviceGraph).ToList()
            .FirstOrDefault(acc => _productService.IsMemberOfArticleGroup(acc.Mlfb, "BaseUnit"));
    }

    protected Module? GetModuleOnSlot(ISolutionGraph deviceGraph, Slot slot)
    {
        return slot.PluggedModule(deviceGraph);
    }

    /// <summary>
    /// The correction target for a motor starter base unit is the slot before the one the base unit
    /// is plugged into.
    /// </summary>
    private static Slot? GetMotorStarterBaseUnitForCorrection(ISolutionGraph deviceGraph, Article baseUnit)
    {
        var baseUnitSlot = baseUnit.GetSlotIncoming(deviceGraph);
        return GetSlotForCorrection(deviceGraph, baseUnitSlot);
    }

    /// <summary>
    /// Retrieves a correction target for each motor starter load group of the given fact.
    /// </summary>
    /// <param name="deviceGraph">The graph representing the device (including solution).</param>
    /// <param name="device">The device node from the given graph.</param>
    /// <param name="loadGroupFact">The fact holding load group infos.</param>
    /// <returns>Enumerable of <see cref="MotorStarterLoadGroupViolationResult"/> objects containing the device, the module and the slot preceding the motor starter or its base unit.</returns>
    public IEnumerable<MotorStarterLoadGroupViolationResult> GetMotorStarterLoadGroupViolations(ISolutionGraph deviceGraph, Device device, ILoadGroupsEt200SpFact loadGroupFact)
    {
        // Yields one result per motor starter load group that has a predecessor slot holding a
        // module. Groups with no such slot or module are skipped silently.
        var motorStarterloadGroups = loadGroupFact.LoadGroupsMotorStarter.ToList();
        if (!motorStarterloadGroups.Any())
            yield break;

        foreach (var motorstarterLoadGroup in motorStarterloadGroups)
        {
            var motorStarterBaseUnit = motorstarterLoadGroup.BaseUnit;
            // When the load group's base unit is a motor starter base unit, correction starts from
            // the base unit's slot; otherwise it starts from the first motor starter module in the
            // group.
            if (IsMotorStarterBaseUnit(motorStarterBaseUnit.Mlfb))
            {
                var motorStarterBaseUnitSlot = GetMotorStarterBaseUnitForCorrection(deviceGraph, motorStarterBaseUnit);
                if (null == motorStarterBaseUnitSlot)
                    continue;

                var module = GetModuleOnSlot(deviceGraph, motorStarterBaseUnitSlot);
                if (null == module)
                    continue;

                yield return new MotorStarterLoadGroupViolationResult(device, module, motorStarterBaseUnitSlot);
            }
            else
            {
                var motorStarterSlot = GetMotorStarterPredecessorSlotForCorrection(deviceGraph, motorstarterLoadGroup);
                if (null == motorStarterSlot)
                    continue;

                var module = GetModuleOnSlot(deviceGraph, motorStarterSlot);
                if (null == module)
                    continue;

                yield return new MotorStarterLoadGroupViolationResult(device, module, motorStarterSlot);
            }
        }
    }

    /// <summary>
    /// Returns the slot before the first motor starter in the load group, or null when the group
    /// has no motor starter or it is not plugged.
    /// </summary>
    private Slot? GetMotorStarterPredecessorSlotForCorrection(ISolutionGraph deviceGraph, LoadGroupAccessory motorstarterLoadGroup)
    {
        var motorStarter = SolutionProductHelper.GetArticlesByArticleGroup(_productService, motorstarterLoadGroup.Modules, "MotorStarter").FirstOrDefault();
        if (null == motorStarter)
            return null;

        var motorStarterSlot = motorStarter.GetSlotIncoming(deviceGraph);
        if (null == motorStarterSlot)
            return null;

        return GetSlotForCorrection(deviceGraph, motorStarterSlot);
    }

    private static Slot? GetSlotForCorrection(ISolutionGraph deviceGraph, Slot moduleSlot)
    {
        return deviceGraph.GetPredecessorSlot(moduleSlot);
    }

    /// <summary>
    /// Returns a value indicating whether the given mlfb is a base unit cover.
    /// </summary>
    /// <param name="mlfb">The mlfb, which should be checked.</param>
    /// <returns>
    /// <c>true</c> if the given mlfb is a base unit cover; otherwise, <c>false</c>.
    /// </returns>
    public bool IsBaseUnitCover(string mlfb)
    {
        return _productService.IsMemberOfArticleGroup(mlfb, "BaseUnitCover");
    }

    /// <summary>
    /// Returns a value indicating whether the given mlfb is a motor starter.
    /// </summary>
    /// <param name="mlfb">The mlfb, which should be checked.</param>
    /// <returns>
    /// <c>true</c> if the given mlfb is a motor starter; otherwise, <c>false</c>.
    /// </returns>
    public bool IsMotorStarter(string mlfb)
    {
        return _productService.IsMemberOfArticleGroup(mlfb, "MotorStarter");
    }

    public bool IsMotorStarterBaseUnit(string baseUnitMlfb)
    {
        return _productService.IsMemberOfArticleGroup(baseUnitMlfb, "MotorStarterBaseUnit");
    }
}
