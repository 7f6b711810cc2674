/*
 * Answers an order-list request by looking up a motor module by order number and control unit
 * generation. It returns the module's series, description, rated power and load type. JobFunction
 * validates the input and checks for cancellation. ExtractMotorModuleInfo then maps the database
 * record, or its absence, to a result.
 */
namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleData4OrderList;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;

/// <summary>
///     Implementation of GetMotorModuleData4OrderList service.
/// </summary>
public class SS_GetMotorModuleData4OrderList : ServiceBase<GetMotorModuleData4OrderListInput, GetMotorModuleData4OrderListResult>,
                                               ISS_GetMotorModuleData4OrderList
{
    /// <summary>
    /// Passed to ServiceBase along with normal priority, unlike the high priority of the 24 V and
    /// consumer services.
    /// </summary>
    private const int MaxRequestTableSize = 50;
    private readonly IDBAdapterForMotorModules _dbAdapterForMotorModule;

    public SS_GetMotorModuleData4OrderList(IServiceInfrastructure serviceInfrastructure,
                                           IDBAdapterForMotorModules dbAdapterForMotorModule) :
        base(serviceInfrastructure,
             TaskPriority.Normal,
             MaxRequestTableSize)
    {
        _dbAdapterForMotorModule = dbAdapterForMotorModule;
    }

    /// <summary>
    ///     Executes the service job.
    /// </summary>
    protected override GetMotorModuleData4OrderListResult JobFunction(
        GetMotorModuleData4OrderListInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // Starts from the invalid-request result, so a failed check returns (false, false) without
        // touching the database.
        var result = new GetMotorModuleData4OrderListResult(false, false);

        if (!CheckInputParameters(input))
        {
            return result;
        }

        cancelToken.ThrowIfCancellationRequested();

        result = ExtractMotorModuleInfo(input);

        return result;
    }

    /// <summary>
    ///     Checks if the input parameters are valid.
    /// </summary>
    private bool CheckInputParameters(GetMotorModuleData4OrderListInput input)
    {
        // Null and empty order numbers fail; a string of spaces passes and is sent to the
        // database.
        return input.OrderNumber != null && !String.IsNullOrEmpty(input.OrderNumber);
    }

    /// <summary>
    ///     Extracts the motor module information from the input.
    /// </summary>
    private GetMotorModuleData4OrderListResult ExtractMotorModuleInfo(GetMotorModuleData4OrderListInput input)
    {
        // The order number is used unchanged, dashes included, unlike the 24 V services, which
        // remove them before the same lookup.
        var motorModuleData = _dbAdapterForMotorModule.GetConverter(input.OrderNumber, input.ControlUnitGeneration);

        if (motorModuleData == null)
        {
            // A record that is not found is reported as a valid request with no database entry,
            // distinct from the invalid-input result.
            return new GetMotorModuleData4OrderListResult(false, true);
        }

        return new GetMotorModuleData4OrderListResult(motorModuleData.GeneralData.Series,
                                                      motorModuleData.GeneralData.SeriesDescription,
                                                      motorModuleData.ElectricalData.RatedPower,
                                                      motorModuleData.GeneralData.LoadType);
    }
}
