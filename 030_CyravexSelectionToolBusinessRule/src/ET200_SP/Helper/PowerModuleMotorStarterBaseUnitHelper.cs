/*
 * Finds fail-safe motor starters in a load group whose correction slot, the predecessor slot,
 * holds a module that is neither the fixed fail-safe power module nor a motor starter. It extends
 * FailsafeMotorStarterBaseUnitHelper and takes the module lookups and type checks from it. It adds
 * the choice of which slot to inspect. GetPowerModuleViolations is the entry point and yields one
 * MotorStarterPowerModuleInfeedViolation for each offending module and slot.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

/// <summary>
/// Helper class for power module motor starter base units.
/// </summary>
internal class PowerModuleMotorStarterBaseUnitHelper : FailsafeMotorStarterBaseUnitHelper
{
    /// <summary>
    /// Kept here as well as passed to the base, so the private motor starter lookup can query
    /// article groups.
    /// </summary>
    private readonly IProductService _productService;

    /// <summary>
    /// Initializes a new instance of the <see cref="PowerModuleMotorStarterBaseUnitHelper"/> class.
    /// </summary>
    /// <param name="productService">The product service.</param>
    public PowerModuleMotorStarterBaseUnitHelper(IProductService productService) : base(productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Gets the predecessor slot of the base unit's slot for correction.
    /// </summary>
    /// <param name="deviceGraph">The device graph</param>
    /// <param name="baseUnit">Baseunit in slot</param>
    private Slot? GetMotorStarterBaseUnitForCorrection(ISolutionGraph deviceGraph, Article baseUnit)
    {
        Slot? incomingSlot = baseUnit.GetSlotIncoming(deviceGraph);
        return GetSlotForCorrection(deviceGraph, incomingSlot);
    }

    /// <summary>
    /// Returns the slot before the first MotorStarter article among the load group's modules. It
    /// returns null if the group has no motor starter or that article is not plugged.
    /// </summary>
    private Slot? GetMotorStarterPredecessorSlotForCorrection(ISolutionGraph deviceGraph,
        LoadGroupAccessory motorStarterLoadGroup)
    {
        Article? motorStarter = SolutionProductHelper.GetArticlesByArticleGroup(_productService, motorStarterLoadGroup.Modules, "MotorStarter")
            .FirstOrDefault();
        if (null == motorStarter)
        {
            return null;
        }

        Slot? incomingMotorstarterSlot = motorStarter.GetSlotIncoming(deviceGraph);
        if (null == incomingMotorstarterSlot)
        {
            return null;
        }

        return GetSlotForCorrection(deviceGraph, incomingMotorstarterSlot);
    }

    /// <summary>
    /// Lazy iterator, so no lookup runs until the result is enumerated. Each fail-safe motor
    /// starter in loadGroupModules is checked in turn. It is skipped when it has no base unit, when
    /// its base unit is not of type "MS2", or when the load group already holds a fail-safe power
    /// module. Otherwise its predecessor slot is found, and a violation is yielded unless that slot
    /// is empty or holds a fail-safe power module or a motor starter. Example: an MS2 base unit
    /// whose preceding slot holds any other module yields one violation for that module and slot.
    /// </summary>
    public IEnumerable<MotorStarterPowerModuleInfeedViolation> GetPowerModuleViolations(ISolutionGraph deviceGraph,
        IReadOnlyList<Module> loadGroupModules, Device device, LoadGroupAccessory motorstarterLoadGroup)
    {
        List<Module> failsafeMotorStarterModules = GetFailsafeMotorStarterModules(loadGroupModules).ToList();
        if (!failsafeMotorStarterModules.Any())
        {
            yield break;
        }

        foreach (Module failsafeMotorStarterModule in failsafeMotorStarterModules)
        {
            Article? baseUnitArticle = GetModuleBaseUnit(deviceGraph, failsafeMotorStarterModule);
            if (null == baseUnitArticle)
            {
                continue;
            }

            if (!CheckBaseUnitType(baseUnitArticle, "MS2"))
            {
                continue;
            }

            // This test does not depend on the current module, so when it holds, no module of this
            // load group yields a violation.
            if (GetFailsafePowerModules(loadGroupModules).Any())
            {
                continue;
            }

            // A recognised motor starter base unit is located through its own slot. Any other base
            // unit falls back to the first motor starter of motorstarterLoadGroup.
            if (IsMotorStarterBaseUnit(baseUnitArticle.Mlfb))
            {
                Slot? slotForCorrection = GetMotorStarterBaseUnitForCorrection(deviceGraph, baseUnitArticle);
                if (null == slotForCorrection)
                {
                    continue;
                }

                Module? moduleOnCorrectionSlot =
                    GetModuleOnSlot(deviceGraph, slotForCorrection);
                if (null == moduleOnCorrectionSlot)
                {
                    continue;
                }

                if (IsFailsafePowerModule(moduleOnCorrectionSlot.Mlfb) || IsMotorStarter(moduleOnCorrectionSlot.Mlfb))
                {
                    continue;
                }

                yield return new MotorStarterPowerModuleInfeedViolation(deviceGraph, device, moduleOnCorrectionSlot,
                    slotForCorrection);
            }
            else
            {
                Slot? slotForCorrection =
                    GetMotorStarterPredecessorSlotForCorrection(deviceGraph,
                        motorstarterLoadGroup);

                if (null == slotForCorrection)
                {
                    continue;
                }

                Module? moduleOnCorrectionSlot =
                    GetModuleOnSlot(deviceGraph, slotForCorrection);
                if (null == moduleOnCorrectionSlot)
                {
                    continue;
                }

                if (IsFailsafePowerModule(moduleOnCorrectionSlot.Mlfb) || IsMotorStarter(moduleOnCorrectionSlot.Mlfb))
                {
                    continue;
                }

                yield return new MotorStarterPowerModuleInfeedViolation(deviceGraph, device, moduleOnCorrectionSlot,
                    slotForCorrection);
            }
        }
    }

    /// <summary>
    /// Correction always targets the predecessor of the given slot, as reported by the device
    /// graph.
    /// </summary>
    private static Slot? GetSlotForCorrection(ISolutionGraph deviceGraph, Slot? moduleSlot)
    {
        return deviceGraph.GetPredecessorSlot(moduleSlot);
    }

    /// <summary>
    /// Exact, case-sensitive match against one fixed article number.
    /// </summary>
    private static bool IsFailsafePowerModule(string mlfb)
    {
        return "6ES7136-6PA00-0BC0" == mlfb;
    }
}
