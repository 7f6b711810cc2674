/*
 * Reports a motor module's 24 V current draw for a network interface. It looks up the interface's
 * article and asks the consumption service about that order number, always for a second-generation
 * control unit.
 */
using System;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModule24VConsumption;
using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Desktop.Converter.PlugIn.Types.MotorModule;

public sealed class MotorModuleElectricalDataProvider : IElectricalDataProvider
{
    private readonly IServiceBase<GetMotorModule24VConsumptionInput, GetMotorModule24VConsumptionResult>
        _consumptionService;

    public MotorModuleElectricalDataProvider(
        IServiceBase<GetMotorModule24VConsumptionInput, GetMotorModule24VConsumptionResult> consumptionService)
    {
        _consumptionService = consumptionService;
    }

    public ValueWithUnit GetCurrentConsumption(IReadOnlyNetworkInterface networkInterface)
    {
        return GetConsumption(networkInterface);
    }

    /// <summary>
    /// The maximum is the same figure as the normal consumption. Each call goes through
    /// GetConsumption and makes its own synchronous service request.
    /// </summary>
    public ValueWithUnit GetCurrentConsumptionMax(IReadOnlyNetworkInterface networkInterface)
    {
        return GetConsumption(networkInterface);
    }

    private ValueWithUnit GetConsumption(IReadOnlyNetworkInterface networkInterface)
    {
        var article = networkInterface.GetArticle();

        var result =
            _consumptionService.RequestSync(new GetMotorModule24VConsumptionInput(article.Mlfb,
                ControlUnitGeneration.Gen2));

        // The service's Consumption value is taken as amperes as it stands; no unit conversion is
        // done here.
        var valueWithUnit = ValueWithUnit.Create(result.Consumption.Value, Unit.Ampere);

        return valueWithUnit;
    }
}
