/*
 * Assembles the input for looking up a linear motor by order number, taking everything except the
 * order number from the axis given at construction. Each call combines the order number from the
 * passed id with the base class's portfolio and dimension-spec settings, the axis's converter data
 * provider, and a linear-motor config input builder. That builder is seeded with the current
 * motor's linear dimension specs and the current culture.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.LinearMotor.LinearMotorServiceInputFactory;

public class FindLinearMotorByOrderNumberInputFactory(
    IReadOnlyAxis axis,
    IConverterDataProviderFactory converterDataProviderFactory,
    IConfigInputBuilderFactory configInputBuilderFactory,
    ISizerGlobalization globalization
) : LinearMotorServiceInputFactoryBase(axis)
{
    public IConverterDataProviderFactory ConverterDataProviderFactory { get; } = converterDataProviderFactory;
    public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; } = configInputBuilderFactory;
    public ISizerGlobalization Globalization { get; } = globalization;

    public FindLinearMotorByOrderNumberInput CreateFindLinearMotorByOrderNumberInput(
        LinearMotorProductDataId motorDataId)
    {
        return new FindLinearMotorByOrderNumberInput(
            motorDataId.OrderNumber,
            GetPortfolioAndDimSpecSettings(),
            ConverterDataProviderFactory.GetConverterDataProvider(Axis.Id),
            ConfigInputBuilderFactory.CreateForLinearMotor(Axis.Id, Axis?.GetMotor()?.GetLinearMotorDimSpecs(), null, Globalization.GetCurrentCulture()));
    }
}
