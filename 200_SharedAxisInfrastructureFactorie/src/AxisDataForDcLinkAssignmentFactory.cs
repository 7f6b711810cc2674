/*
 * Builds DC-link assignment data for an axis from its portfolio selection data. The DC-link
 * voltage and the minimum undervoltage first come from a synchronous axis-voltage calculation
 * service. For multi-axis drives, the DC-link voltage is then replaced by the converter's own
 * calculation when converter data of type IConverterData is available. The supply system and
 * ambient conditions are derived from portfolio fields.
 */
using System;
using Siemens.Sizer.Significance;
using Shared.Axis.ApplicationServices.VS_CalculateAxisVoltage;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.Axis.Infrastructure.Factories;

[Obsolete("This class will be removed soon. Do not use it for new development.")]
public sealed class AxisDataForDcLinkAssignmentFactory(
    IReadOnlyProject project,
    IConverterForAxisFactory converterDataFactory,
    IServiceBase<CalculateAxisVoltageInput, CalculateAxisVoltageResult> serviceBase)
    : IAxisDataForDcLinkAssignmentFactory
{
    private readonly IReadOnlyProject _project = project;
    private readonly IConverterForAxisFactory _converterDataFactory = converterDataFactory;
    private readonly IServiceBase<CalculateAxisVoltageInput, CalculateAxisVoltageResult> _serviceBase = serviceBase;

    /// <summary>
    /// If the axis is missing, portfolio is null and the overload below throws
    /// ArgumentNullException.
    /// </summary>
    public AxisDataForDcLinkAssignment Create(string axisId)
    {
        ArgumentException.ThrowIfNullOrEmpty(axisId);

        PortfolioSelectionData portfolio = _project
            .GetAxis(axisId)?
            .GetPortfolioSelectionData();

        return Create(axisId, portfolio);
    }

    /// <summary>
    /// Both overloads reject a null or empty id; this one also requires a non-null portfolio.
    /// </summary>
    public AxisDataForDcLinkAssignment Create(string axisId, PortfolioSelectionData portfolio)
    {
        ArgumentException.ThrowIfNullOrEmpty(axisId);
        ArgumentNullException.ThrowIfNull(portfolio);

        CalculateAxisVoltageResult axisVoltage = GetAxisVoltageResult(portfolio);
        // The service result may be null, which leaves both voltages null.
        double? dcLinkVoltage = axisVoltage?.CalculatedDcLinkVoltage;
        double? calculatedMinUndervoltage = axisVoltage?.CalculatedFlutctVoltage;

        // Single-axis drives keep the DC-link voltage from the service.
        if (portfolio.AxisDriveType == AxisDriveType.MultiAxis)
        {
            // The pattern check skips the override when the factory returns null or a type that is
            // not IConverterData, so the service voltage stays.
            if (_converterDataFactory.GetConverterDataForAxis(axisId) is IConverterData converterData)
            {
                // The second argument is the permanently divergent supply voltage value when
                // short-term fluctuation is enabled, and null otherwise. Only DcLinkVoltage is
                // taken from the result; the service's minimum undervoltage is kept.
                CalculatedVoltages voltages =
                    converterData.GetCalculatedVoltages(
                        portfolio.PermanentlyDivergentSupplyVoltage,
                        portfolio.ShortTermFluctoationEnabled ? portfolio.PermanentlyDivergentSupplyVoltage.Value : null);
                dcLinkVoltage = voltages.DcLinkVoltage;
            }
        }

        var result = new AxisDataForDcLinkAssignment
        {
            SupplySystem = GetSupplySystem(portfolio),
            DcLinkVoltage = dcLinkVoltage,
            MinSupplyVoltage = portfolio.PermanentlyDivergentSupplyVoltage.Value,
            CalculatedMinUndervoltage = calculatedMinUndervoltage,
            ShortTermFluctoationEnabled = portfolio.ShortTermFluctoationEnabled,
            AxisDriveType = portfolio.AxisDriveType,
            ProductCertificates = portfolio.ProductCertificates,
            AmbientConditions = GetAmbientConditions(portfolio),
            LineModule = portfolio.LineModule
        };

        return result;
    }

    /// <summary>
    /// The service input is built from the portfolio's permanently divergent supply voltage, ALM
    /// regulation mode, line module and fluctuation percent.
    /// </summary>
    private CalculateAxisVoltageResult GetAxisVoltageResult(PortfolioSelectionData portfolio)
    {
        var serviceInput = new CalculateAxisVoltageInput(
            portfolio.PermanentlyDivergentSupplyVoltage.Value,
            portfolio.PermanentlyDivergentSupplyVoltage.Value,
            portfolio.AlmRegulationMode,
            portfolio.LineModule,
            portfolio.FluctoationPercent);

        CalculateAxisVoltageResult result = _serviceBase.RequestSync(serviceInput);
        return result;
    }

    /// <summary>
    /// The voltage is cast to int, which drops any fraction: 400.9 becomes 400 before it is matched
    /// together with phases and frequency.
    /// </summary>
    private static StandardSupplySystem GetSupplySystem(PortfolioSelectionData portfolio)
    {
        StandardSupplySystem result =
            StandardSupplySystemExtensions.GetStandardSupplySystemEnumFromValues(
                (int)portfolio.StandardVoltageOfSupplySystem.Value,
                portfolio.Phases,
                portfolio.Frequency);

        return result;
    }

    /// <summary>
    /// Built from the frequency-converter altitude and temperature fields of the portfolio.
    /// </summary>
    private static AmbientConditions GetAmbientConditions(PortfolioSelectionData portfolio)
    {
        var result = new AmbientConditions(
            portfolio.Altitude4FrequencyConverter,
            portfolio.Temperature4FrequencyConverter,
            portfolio.Temperature4FrequencyConverter);

        return result;
    }
}
