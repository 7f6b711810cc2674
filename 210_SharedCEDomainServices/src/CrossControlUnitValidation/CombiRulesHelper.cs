using Shared.CE.DomainModel;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.CrossControlUnitValidation;

/// <summary>
/// Helper class for combi rules.
/// </summary>
public static class CombiRulesHelper
{
  /// <summary>
  /// Checks the line module placement detected wrongly by sisubdrive.
  /// </summary>
  /// <param name="combiAxesCuAndCpuTypeDict">The combi axes CU and CPU type dictionary.</param>
  /// <param name="input">The input to be checked with.</param>
  /// <returns>Dictionary of CombiId and the CU ids having wrong engineering.</returns>
  public static Dictionary<string, HashSet<string>> CheckLineModulePlacement(Dictionary<string, List<KeyValuePair<string, bool>>> combiAxesCuAndCpuTypeDict, IEnumerable<ControlUnitWithAssignedDevices> input)
  {
    var combiIdNameDictHavingWrongEngineering = new Dictionary<string, HashSet<string>>();

    // Line Module got placed in Combi2 CU(which is wrong) due to the fact that sisubdrive calculates the CuId 
    // wrongly when space in the CU is occupied partially from both sides.
    foreach (var combiEntry in combiAxesCuAndCpuTypeDict)
    {
      // This check identifies any combi containing Sinumerik cpu.
      if (combiEntry.Value.Exists(x => x.Value))
      {
        // This is a rare case(so far observed once) which can really happen due to calculation issue with sisubdrive. So checking this again carefully.
        // combi is identified with sinumerik CPU
        // CU which claims this combi
        var linemodOccupyingCuEntry = input.FirstOrDefault(cu => cu.LineModulePropertyContainers.Any(linemod => linemod.ItemId == combiEntry.Key));

        // All CUs which claims this combi
        var cuInvolvedWithCombi = combiEntry.Value.Select(k => k.Key).ToHashSet();

        // Linemodule may be a valid placement for this CPU combination.
        if (linemodOccupyingCuEntry == null || !cuInvolvedWithCombi.Contains(linemodOccupyingCuEntry.ControlUnitId))
        {
          // This is the same set that is stored in the result, so adding below also changes it.
          HashSet<string> controlUnitIdSet = cuInvolvedWithCombi;

          // If there is no match, combi is not valid. Switch CU-Id is also considered here.
          if (linemodOccupyingCuEntry != null)
          {
            controlUnitIdSet.Add(linemodOccupyingCuEntry.ControlUnitId);
          }

          // Keys come from dictionary keys, so Add cannot throw for duplicates.
          combiIdNameDictHavingWrongEngineering.Add(combiEntry.Key, controlUnitIdSet);
        }
      }
    }

    return combiIdNameDictHavingWrongEngineering;
  }

  /// <summary>
  /// Gets the Combi CU Id and corresponding CPU details dictionary.
  /// </summary>
  /// <param name="input">The input used to identify the combi in the CU.</param>
  /// <param name="dbAdapter">DQDataService.</param>
  /// <param name="cpuTypeToBeChecked">CPUType.</param>
  /// <param name="checkOnlyForInternalAxis">This flag defines if this check should be made only for internal axes (default is FALSE).</param>
  /// <returns>Combi CU Id and corresponding CPU details dictionary.</returns>
  public static Dictionary<string, List<KeyValuePair<string, bool>>> GetCombiCuIdCpuTypeDictionary(
        IEnumerable<ControlUnitWithAssignedDevices> input,
        IDBAdapterForControlElectronics dbAdapter,
        CpuType cpuTypeToBeChecked,
        bool checkOnlyForInternalAxis = false)
  {
    var combiAxesCuDict = new Dictionary<string, List<KeyValuePair<string, bool>>>();

    foreach (var cuCombiData in input)
    {
      IEnumerable<ExtendedAxisPropertyContainer> axisContainers = cuCombiData.AxisPropertyContainers;

      if (checkOnlyForInternalAxis)
      {
        // Keeps only axes with an internal combi slot. Axes without a slot type are dropped.
        axisContainers = axisContainers.Where(axis => axis.CombiSlotType.HasValue && axis.CombiSlotType.Value.IsInternal());
      }

      foreach (var linemodId in axisContainers.Select(x => x.AssignedLineModuleId).Where(linemodid => !string.IsNullOrEmpty(linemodid)))
      {
        // The database is queried once per axis, not once per CU. A missing CPU record counts as a
        // non-matching type.
        var cpuTypeCheck = dbAdapter.GetCentralProcessingUnitData(cuCombiData.CpuValidationData.CpuOrderNumber, cuCombiData.CpuValidationData.CncSoftware)?.CpuType == cpuTypeToBeChecked;

        // A CU appears once per assigned axis, so the list can repeat CU ids. For example, a CU
        // with two axes on line module L1 adds two entries under L1.
        KeyValuePair<string, bool> cuIdCpuTypeCheckPairing = new KeyValuePair<string, bool>(cuCombiData.ControlUnitId, cpuTypeCheck);
        if (!combiAxesCuDict.TryGetValue(linemodId!, out var axisCpuTypeDictPair))
        {
          combiAxesCuDict[linemodId!] = new List<KeyValuePair<string, bool>> { cuIdCpuTypeCheckPairing };
        }
        else
        {
          axisCpuTypeDictPair.Add(cuIdCpuTypeCheckPairing);
        }
      }
    }

    return combiAxesCuDict;
  }

  /// <summary>
  /// Gets the CU ids with error.
  /// </summary>
  /// <param name="combiCuidSinumerikDict">The combi cuid sinumerik dictionary.</param>
  /// <returns>CU ids with error.</returns>
  public static HashSet<string> GetCuIdsWithError(Dictionary<string, List<KeyValuePair<string, bool>>> combiCuidSinumerikDict)
  {
    var combiAxesCuDictHavingWrongEngineering = new List<string>();

    // Axes for which the CPU type of engineering does not match
    foreach (var wrongCombiEntry in combiCuidSinumerikDict.Values.Where(
        axis =>
        {
          // This checks if any entry in CUid CPU type dictionary are having Cputype as true
          return axis.Exists(x => x.Value);
        }).Select(
        axis => new { axis, uniqueCuIds = axis.Select(x => x.Key).ToHashSet() }
        ).Where(c => c.uniqueCuIds.Count != 1).Select(c => c.uniqueCuIds))
    {
      // This will select all non-unique id's(except linemodcuid with default check)
      combiAxesCuDictHavingWrongEngineering.AddRange(wrongCombiEntry);
    }

    return combiAxesCuDictHavingWrongEngineering.ToHashSet();
  }

}
