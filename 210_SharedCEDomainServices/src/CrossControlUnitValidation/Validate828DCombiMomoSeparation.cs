using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainModel.Commons.Enums;
using static Shared.Common.DomainModel.Commons.ExtensionMethods;
using Shared.Common.DomainServices.Commons.Pipeline;
using System.Collections.Generic;
using System.Linq;
using Shared.CE.DomainServices.Interfaces.Database;

namespace Shared.CE.DomainServices.CrossControlUnitValidation;

/// <summary>
/// Cross control unit validation to check 828D combi momo separation is available or not.
/// </summary>
/// <seealso cref="PipeBase{IEnumerable{ControlUnitWithAssignedDevices}, IDictionary{string, CrossControlUnitValidationData}}" />
public sealed class Validate828DCombiMomoSeparation : PipeBase<IEnumerable<ControlUnitWithAssignedDevices>, IDictionary<string, CrossControlUnitValidationData>>
{
  private readonly CpuType _cpuType;
  private readonly IDBAdapterForControlElectronics _dBAdapterForControlElectronics;

  /// <summary>
  /// Initializes a new instance of the <see cref="Validate828DCombiMomoSeparation"/> class.
  /// </summary>
  /// <param name="dBAdapterForControlElectronics">The dB adapter for interacting with the database.</param>
  public Validate828DCombiMomoSeparation(IDBAdapterForControlElectronics dBAdapterForControlElectronics)
  {
    // This step checks only combis that involve an 828D CPU.
    _cpuType = CpuType.Sinumerik828D;
    _dBAdapterForControlElectronics = dBAdapterForControlElectronics;
  }

  /// <inheritdoc />
  protected override IDictionary<string, CrossControlUnitValidationData> HandleRequest(IEnumerable<ControlUnitWithAssignedDevices> input, IDictionary<string, CrossControlUnitValidationData> prevResult)
  {
    if (prevResult == null)
    {
      return prevResult;
    }

    var combiCuidSinumerikDict = CombiRulesHelper.GetCombiCuIdCpuTypeDictionary(input, _dBAdapterForControlElectronics, _cpuType);
    var combiAxesCuDictHavingWrongEngineering = CombiRulesHelper.GetCuIdsWithError(combiCuidSinumerikDict);
    // Uses the same dictionary as the step above, so the CU split check and the line module
    // placement check work on the same snapshot.
    var combiIdNameDictHavingWrongEngineering = CombiRulesHelper.CheckLineModulePlacement(combiCuidSinumerikDict, input);

    // Union both list and get distint 
    var cuIdsWithError = combiAxesCuDictHavingWrongEngineering.Union(
          combiIdNameDictHavingWrongEngineering.SelectMany(x => x.Value));

    // Flag all the control units in validate flag container having combi data wrong engineering flag
    foreach (var cuId in cuIdsWithError)
    {
      prevResult.AddOrUpdate(cuId, (data) =>
      {
        // The flag is only ever set to true here, never cleared, so an earlier true value is kept.
        data.Flags.Combi828DMomoSeparatedError = true;
      });
    }

    return prevResult;
  }

}
