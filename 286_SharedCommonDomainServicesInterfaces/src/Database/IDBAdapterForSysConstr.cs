using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Common.DomainServices.Interfaces.Database;

/// <summary>
/// Driven port for the system constraints: which motor, converter and gearbox series and configurations may be combined,
/// successor products and the configuration engine of a series.
/// </summary>
public interface IDBAdapterForSysConstr
{
    List<MotorFreqConvSeriesIdCombination> GetAvailableMotorFreqConvCombinations();

    List<MotorGearboxSeriesIdCombination> GetAvailableMotorGearboxCombinations();

    List<MotorConverterConfCombination> GetMotorFreqConvConfigurationCombinations(string motorOrderNumber, string shortOptions, List<string> andOrderNumbers);

    /// <summary>
    /// The allowed rows (power, shaft height, frame size) for the pair of a rotary motor series and a converter series.
    /// </summary>
    List<MotorFreqConvCombinationData> GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(int motorSeriesId, int freqConvSeriesId);

    SuccessorProductInfo GetSuccessorProduct(string orderNumber, string shortOptions);

    int? GetConfigEngineIdFromSeriesId(int seriesId);
}
