/*
 * Builds an AxisPropertyContainer for one axis by copying the caller's axis data and adding
 * converter details found through the injected converter factory. When no converter or converter
 * data is found, frame size, cooling method and type of construction stay null, and the logical
 * group becomes 0.
 */
using System;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.Infrastructure.Factories;

[Obsolete("This class will be removed soon. Do not use it for new development.")]
public sealed class AxisPropertyContainerFactory : IAxisPropertyContainerFactory
{
    private readonly Shared.DCLink.Infrastructure.Factories.Interfaces.IConverterForDcLinkFactory _converterForDcLinkFactory;

    public AxisPropertyContainerFactory(
        Shared.DCLink.Infrastructure.Factories.Interfaces.IConverterForDcLinkFactory converterForDcLinkFactory)
    {
        _converterForDcLinkFactory = converterForDcLinkFactory;
    }

    public AxisPropertyContainer Create(string axisId, AxisDataForDcLinkAssignment axisData)
    {
        // Both arguments are checked before the converter lookup, so a null or empty axis id never
        // reaches the factory.
        ArgumentException.ThrowIfNullOrEmpty(axisId);
        ArgumentNullException.ThrowIfNull(axisData);

        var converter = _converterForDcLinkFactory.GetConverterDataForDcLink(axisId);
        // The null-conditional calls let a missing converter pass through as nulls instead of
        // throwing.
        var converterData = converter?.GetConverterDataForAssignment();
        return new AxisPropertyContainer(
            axisId,
            axisData.SupplySystem,
            converterData?.FrameSize,
            converterData?.LogicalGroup ?? 0,
            axisData.DcLinkVoltage,
            axisData.MinSupplyVoltage,
            axisData.CalculatedMinUndervoltage,
            axisData.ShortTermFluctoationEnabled,
            axisData.AxisDriveType,
            axisData.ProductCertificates,
            axisData.AmbientConditions,
            axisData.LineModule,
            converter?.GetCoolingMethod(),
            converter?.GetTypeOfConstruction());
    }
}
