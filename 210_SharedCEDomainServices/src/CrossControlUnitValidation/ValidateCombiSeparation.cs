/*
 * Finds combis whose parts are spread over more than one control unit and marks the 840D control
 * units that hold them with an error flag and the affected combi IDs. A combi is named by the ID
 * of its combi line module, reached either directly from the unit's line modules or through an
 * axis in an internal combi slot. A second pass takes the line-module placement result from
 * CombiRulesHelper for 840D units, inverts it to control unit keys and merges its IDs into the
 * same entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Interfaces.Database;

namespace Shared.CE.DomainServices.CrossControlUnitValidation;

/// <summary>
/// The goal of the validation is to check whether a combi is separated. A combi is separated if it is not inside a 
/// common control block, but distributed over multiple control units.
/// </summary>
/// <seealso cref="PipeBase{In,Out}" />
public sealed class ValidateCombiSeparation : PipeBase<IEnumerable<ControlUnitWithAssignedDevices>, IDictionary<string, CrossControlUnitValidationData>>
{
    private readonly IDBAdapterForControlElectronics _dBAdapterForControlElectronics;
    /// <summary>
    /// Only units whose CPU resolves to this type are flagged in the first pass; the constructor
    /// fixes it to the 840D.
    /// </summary>
    private readonly CpuType _cpuType;

    public ValidateCombiSeparation(IDBAdapterForControlElectronics dBAdapterForControlElectronics)
    {
        _cpuType = CpuType.Sinumerik840D;
        _dBAdapterForControlElectronics = dBAdapterForControlElectronics;
    }

    protected override IDictionary<string, CrossControlUnitValidationData> HandleRequest(IEnumerable<ControlUnitWithAssignedDevices> input, IDictionary<string, CrossControlUnitValidationData> prevResult)
    {
        if (prevResult == null)
        {
            return prevResult;
        }

        var separatedCombisPerControlUnits = GetSeparatedCombisPerControlUnits(input);
        foreach (var controlUnit in input)
        {
            var cpuType = GetCpuTypeForControlUnit(controlUnit.CpuValidationData);
            // The pattern unwraps the nullable type, so units whose CPU data is missing are
            // skipped.
            if (cpuType is not null and var cpu && cpu == _cpuType)
            {
                // Units sharing no combi get an empty set, which resets the flag and the ID set on
                // their entry.
                var separatedCombiIds = separatedCombisPerControlUnits.GetValueOrDefault(controlUnit.ControlUnitId, []);
                prevResult.AddOrUpdate(controlUnit.ControlUnitId, data =>
                {
                    data.Flags.CombiSeparatedError = separatedCombiIds.Count > 0;
                    data.Values.SeparatedCombiIds = separatedCombiIds;
                });
            }
        }

        var lmPlacementDic = CombiRulesHelper.CheckLineModulePlacement(CombiRulesHelper.GetCombiCuIdCpuTypeDictionary(input, _dBAdapterForControlElectronics, _cpuType, true), input);
        // Turns the placement map around: each value is used as a control unit ID and collects the
        // keys that listed it, deduplicated by the hash set.
        var cuidCombiDict = new Dictionary<string, HashSet<string>>();
        foreach (var kvp in lmPlacementDic)
        {
            foreach (var val in kvp.Value)
            {
                if (cuidCombiDict.TryGetValue(val, out var value))
                {
                    value.Add(kvp.Key);
                }
                else
                {
                    cuidCombiDict.Add(val, [kvp.Key]);
                }
            }
        }

        foreach (var cu in cuidCombiDict)
        {
            prevResult.AddOrUpdate(cu.Key, data =>
            {
                data.Flags.CombiSeparatedError |= cuidCombiDict.Values.Count > 0;
                // Union adds the placement IDs to those set in the first loop without duplicating
                // them.
                data.Values.SeparatedCombiIds = data.Values.SeparatedCombiIds.Union(cu.Value);
            });
        }

        return prevResult;
    }

    private CpuType? GetCpuTypeForControlUnit(CpuValidationData cuValidationData)
    {
        return _dBAdapterForControlElectronics.GetCentralProcessingUnitData(cuValidationData.CpuOrderNumber, cuValidationData.CncSoftware)?.CpuType;
    }

    /// <summary>
    /// Gets the combis per control units, where one combi is shared by at least two control units.
    /// </summary>
    /// <param name="controlUnits">The control units with their allocated LMs or axes.</param>
    private static Dictionary<string, HashSet<string>> GetSeparatedCombisPerControlUnits(IEnumerable<ControlUnitWithAssignedDevices> controlUnits)
    {
        // Example: {L1: {A, B}, L2: {A}} keeps only L1, flattens to (A, L1) and (B, L1), and
        // groups to {A: {L1}, B: {L1}}.
        return GetControlUnitsPerCombis(controlUnits).Where(x => x.Value.Count > 1).SelectMany(x => x.Value.Select(cuId => (Key: cuId, x.Key))).GroupBy(x => x.Key, x => x.Item2).ToDictionary(x => x.Key, x => x.ToHashSet());
    }

    /// <summary>
    /// Gets the control units that share combis.
    /// </summary>
    /// <param name="controlUnits">The control units with their allocated LMs or axes.</param>
    private static Dictionary<string, HashSet<string>> GetControlUnitsPerCombis(IEnumerable<ControlUnitWithAssignedDevices> controlUnits)
    {
        var result = new Dictionary<string, HashSet<string>>();

        foreach (var cu in controlUnits)
        {
            // Union drops a line module ID that appears both as a combi line module and as an
            // axis's assigned module, and axes with a null or empty assigned ID are skipped.
            var combiIds = cu.LineModulePropertyContainers.Where(lm => lm.TypeOfConstruction.IsCombi()).Select(lm => lm.ItemId).Union(cu.AxisPropertyContainers.Where(axis => axis.CombiSlotType?.IsInternal() == true).Select(axis =>
            {
                return axis.AssignedLineModuleId;
            }).Where(id => !string.IsNullOrEmpty(id)));
            foreach (var id in combiIds)
            {
                // Each combi ID maps to the set of units that reference it; a set larger than one
                // is what the caller treats as separated.
                if (result.TryGetValue(id, out var value))
                {
                    value.Add(cu.ControlUnitId);
                }
                else
                {
                    result.Add(id, [cu.ControlUnitId]);
                }
            }
        }
        return result;
    }
}
