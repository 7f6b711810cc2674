/*
 * Builds the list of 24 V consumers fed from one motor module: the module's own electronics, then
 * the sensor modules, then a motor brake entry and an SMI entry taken from the motor data. Execute
 * creates one result, and four helpers append to its MotorModuleConsumers list in that fixed
 * order, so for a non-null input the module itself is first. The module's own figure comes from
 * the database adapter. The sensor module figures come from
 * QueryMotorModuleSensorModuleConsumption, using the input's cable consumption provider.
 */
namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleConsumers;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Converter.DomainServices.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Database;

/// <summary>
///     Job implementation for MOMO consumption calculation.
/// </summary>
public class GetMotorModuleConsumersServiceJob : ServiceJobExBase<GetMotorModuleConsumersInput, GetMotorModuleConsumersResult>
{
    /// <summary>
    /// Used only by the module lookup; the other three helpers are static and read everything from
    /// the input.
    /// </summary>
    private readonly IDBAdapterForMotorModules _dbForMomo;

    public GetMotorModuleConsumersServiceJob(IServiceInfrastructure serviceInfrastructure,
                                             IDBAdapterForMotorModules dbForMomo) : base(serviceInfrastructure)
    {
        _dbForMomo = dbForMomo;
    }

    public override GetMotorModuleConsumersResult Execute(GetMotorModuleConsumersInput input,
                                                          CancelableProgress<int> progress,
                                                          CancellationToken cancelToken)
    {
        cancelToken.ThrowIfCancellationRequested();

        var result = new GetMotorModuleConsumersResult();

        // A null input returns an empty consumer list instead of throwing.
        if (input == null)
        {
            return result;
        }

        AddMomoConsumption(input, result);
        AddSmeConsumption(input, result, cancelToken);
        AddBrakeConsumption(input, result, cancelToken);
        AddSmiConsumption(input, result, cancelToken);

        return result;
    }

    private void AddMomoConsumption(GetMotorModuleConsumersInput input,
                                    GetMotorModuleConsumersResult result)
    {
        // The generation is fixed to Gen2 here, unlike the single-value 24 V service, which takes
        // it from the input; dashes are removed only for the lookup.
        var data = _dbForMomo.GetConverter(input.MotorModule.OrderNumber.Replace("-", ""),
                                           ControlUnitGeneration.Gen2);
        // The with expression copies the input module record and overrides its consumption; a
        // missing database record gives 0.0, so the module still appears in the list.
        result.MotorModuleConsumers.Add(input.MotorModule with
                                        {
                                            OwnConsumption = data?.ElectricalData.ElectronicsCurrentConsumption24V.Value ??
                                                             0.0,
                                            OrderNumber    = input.MotorModule.OrderNumber, // due to removed "-" before
                                            Name           = input.MotorModule.Name
                                        });
    }

    private static void AddSmeConsumption(GetMotorModuleConsumersInput input,
                                          GetMotorModuleConsumersResult result,
                                          CancellationToken cancelToken)
    {
        // Every consumer returned for input.Smes is appended in the order the query yields it; the
        // cancellation token is handed through to the query.
        var queryService = new QueryMotorModuleSensorModuleConsumption(input.Cable24VConsumptionProvider);
        foreach (var smeConsumer in queryService.GetSmeConsumptions(input.Smes, cancelToken))
        {
            result.MotorModuleConsumers.Add(smeConsumer);
        }
    }

    private static void AddBrakeConsumption(GetMotorModuleConsumersInput input,
                                            GetMotorModuleConsumersResult result,
                                            CancellationToken cancelToken)
    {
        // Only brake entries of the motor data are requested; an empty list adds nothing and skips
        // the cancellation check.
        var motorDataForMomo = input.MotorData.GetCurrentDataFromMotorsForMomo24v(AuxCurrentType.Brake24V);
        if (motorDataForMomo.Count == 0)
        {
            return;
        }

        cancelToken.ThrowIfCancellationRequested();

        // Only the first matching entry counts; a missing consumption or rated current is treated
        // as 0.0.
        var rС = motorDataForMomo[0].CurrentConsumption?.RatedCurrent ?? new(0.0);

        // A rated current of 0.0, including the fallback above, adds no entry, so no zero-valued
        // brake row appears.
        if (rС.Value > 0.0)
        {
            result.MotorModuleConsumers.Add(new Converter24VConsumer
                                            {
                                                Name           = "Motor brake",
                                                OwnConsumption = rС.Value
                                            });
        }
    }

    private static void AddSmiConsumption(GetMotorModuleConsumersInput input,
                                          GetMotorModuleConsumersResult result,
                                          CancellationToken cancelToken)
    {
        // Mirrors the brake step but selects encoder entries and names the consumer SMI; the same
        // first-entry and greater-than-zero rules apply.
        var motorDataForMomo = input.MotorData.GetCurrentDataFromMotorsForMomo24v(AuxCurrentType.Encoder);
        if (motorDataForMomo.Count == 0)
        {
            return;
        }

        cancelToken.ThrowIfCancellationRequested();

        var rС = motorDataForMomo[0].CurrentConsumption?.RatedCurrent ?? new(0.0);

        if (rС.Value > 0.0)
        {
            result.MotorModuleConsumers.Add(new Converter24VConsumer
                                            {
                                                Name           = "SMI",
                                                OwnConsumption = rС.Value
                                            });
        }
    }
}
