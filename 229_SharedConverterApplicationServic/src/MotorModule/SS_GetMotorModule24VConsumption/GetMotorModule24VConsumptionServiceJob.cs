/*
 * Looks up a motor module's product record by order number and control unit generation. It returns
 * the record's 24 V electronics current consumption together with the order number as entered.
 * SS_GetMotorModule24VConsumption hands this job to its base class.
 */
namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModule24VConsumption;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;

/// <summary>
///     Job implementation for MOMO 24V consumption query.
/// </summary>
public class GetMotorModule24VConsumptionServiceJob :
    ServiceJobExBase<GetMotorModule24VConsumptionInput, GetMotorModule24VConsumptionResult>
{
    private readonly IDBAdapterForMotorModules _dbForMomo;

    public GetMotorModule24VConsumptionServiceJob(IServiceInfrastructure serviceInfrastructure,
                                                  IDBAdapterForMotorModules dbForMomo) : base(serviceInfrastructure)
    {
        _dbForMomo = dbForMomo;
    }

    /// <summary>
    ///     Executes the service job to get MOMO 24V consumption.
    /// </summary>
    public override GetMotorModule24VConsumptionResult Execute(GetMotorModule24VConsumptionInput input,
                                                               CancelableProgress<int> progress,
                                                               CancellationToken cancelToken)
    {
        // Cancellation is checked only once, before the database lookup; the lookup call itself
        // receives no token.
        cancelToken.ThrowIfCancellationRequested();

        // Dashes are removed for the lookup only, so "A-B-C" is searched as "ABC", while the
        // result keeps the dashed input.
        var motorModuleData = _dbForMomo.GetConverter(input.OrderNumber.Replace("-", ""),
                                                      input.ControlUnitGeneration);

        // An unknown order number gives a null record, which falls back to a zero consumption
        // value instead of a null result.
        return new GetMotorModule24VConsumptionResult(input.OrderNumber,
                                                      motorModuleData?.ElectricalData
                                                                      .ElectronicsCurrentConsumption24V ?? new(0.0));
    }
}
