/*
 * Adds the extra load of other control units to the running utilization, weighting each unit's
 * stored additional utilization by the count the input dictionary holds for it.
 */
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.Utilization;


public class CalculateAdditionalUtilization : PipeBase<IDictionary<int, int>, double?>
{
    private readonly IDBAdapterForControlElectronics _dbAdapter;

    public CalculateAdditionalUtilization(IDBAdapterForControlElectronics dbAdapter)
    {
        _dbAdapter = dbAdapter;
    }

    /// <summary>
    /// A null previous result stays null, because the lifted += on double? yields null.
    /// </summary>
    protected override double? HandleRequest(IDictionary<int, int> input, double? prevResult)
    {
        prevResult += CalculateAdditionalUtilizationBasedOnOtherCus(input);
        return prevResult;
    }

    private double CalculateAdditionalUtilizationBasedOnOtherCus(IDictionary<int, int> input)
    {
        double additionalUtilization = 0;
        if (input == null || !input.Any())
        {
            return additionalUtilization;
        }

        // Each key is looked up as a control unit id, so {5: 2} with a stored additional
        // utilization of 1.5 adds 3.0. An id with no data adds nothing.
        foreach (var (key, value) in input)
        {
            var controlUnitData = _dbAdapter.GetControlUnitDataById(key);
            if (controlUnitData != null)
            {
                additionalUtilization += controlUnitData.AdditionalUtilization * value;
            }
        }
        return additionalUtilization;
    }
}
