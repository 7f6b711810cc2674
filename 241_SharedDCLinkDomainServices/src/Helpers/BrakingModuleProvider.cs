/*
 * Looks up the braking modules that suit the given line module order numbers, motor module order
 * numbers and optional line voltage through the frequency-converter database adapter. A null
 * result from the adapter becomes an empty list.
 */
using System.Collections.Generic;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Shared.DCLink.DomainServices.Helpers;

public sealed class BrakingModuleProvider
{
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;

    public BrakingModuleProvider(IDBAdapterForFreqConv dbAdapterForFreqConv)
    {
        _dbAdapterForFreqConv = dbAdapterForFreqConv;
    }

    public IReadOnlyList<BrakingModuleData> GetPossibleBrakingModulesFromDb(IEnumerable<string> lineModuleOrderNumbers, IEnumerable<string> motorModuleOrderNumbers, double? lineVoltage)
    {
        var brakingModules = _dbAdapterForFreqConv.GetBrakingModules(lineModuleOrderNumbers, motorModuleOrderNumbers, lineVoltage);

        // A null adapter result becomes an empty list, so callers can iterate without a null
        // check.
        return brakingModules ?? new List<BrakingModuleData>();
    }
}
