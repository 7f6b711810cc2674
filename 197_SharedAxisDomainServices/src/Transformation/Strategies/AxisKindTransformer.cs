/*
 * Converts a source axis and any related axes to the target axis kind given by a descriptor,
 * producing one new portfolio selection per axis. Transform sends each axis through HandleAxis,
 * which picks a conversion from the target kind's combi flag and drive type. Each conversion
 * clones or synchronizes the axis portfolio and overwrites the fields that define the new kind.
 * The base class then queries matching products and rebuilds the series selections. The source
 * axis result comes first in the returned list, followed by the related axes in enumeration order.
 */
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Transformation;
using Shared.Axis.DomainModel.Transformation.Descriptors;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices.Transformation.Strategies;

public sealed class AxisKindTransformer : AxisTransformerStrategyBase
{
    /// <summary>
    /// Holds the target kind and an optional reference axis; every HandleAxis call reads it, and it
    /// is not reassigned after construction.
    /// </summary>
    private readonly AxisKindTransform _descriptor;

    public AxisKindTransformer(IPortfolioProductsProvider productsProvider, AxisKindTransform descriptor)
        : base(productsProvider)
    {
        _descriptor = descriptor;
    }

    public override IReadOnlyList<AxisTransformResult> Transform(
        AxisTransformData sourceAxis,
        IEnumerable<AxisTransformData> additionalAxes,
        CancellationToken cancelToken)
    {
        ArgumentNullException.ThrowIfNull(additionalAxes);
        // Stores the source axis in the base class field before any conversion runs.
        // additionalAxes is checked first, so a null there throws before this field is set.
        _sourceAxis = sourceAxis ?? throw new ArgumentNullException(nameof(sourceAxis));

        var resultList = new List<AxisTransformResult>();
        // The source axis result is added without a null check and always sits at index zero.
        var result = HandleAxis(sourceAxis, cancelToken);
        resultList.Add(result);
        foreach (var relAxis in additionalAxes)
        {
            result = HandleAxis(relAxis, cancelToken);
            if (result is not null)
                resultList.Add(result);
        }

        return resultList;
    }

    private AxisTransformResult? HandleAxis(AxisTransformData axis, CancellationToken ct)
    {
        AxisTransformResult result;
        // A null target kind fails both of the first two cases and reaches the default throw. A
        // combi kind skips the drive type switch, so its DriveType is never read.
        switch (_descriptor.TargetKind)
        {
            case not null when !_descriptor.TargetKind.IsCombi:
                switch (_descriptor.TargetKind.DriveType)
                {
                    case AxisDriveType.SingleAxis:
                        result = ToSingle(axis, ct);
                        break;

                    case AxisDriveType.CoupledSingleAxis:
                        result = ToCoupledSingle(axis, ct);
                        break;

                    case AxisDriveType.MultiAxis:
                        result = ToMulti(axis, ct);
                        break;

                    // Both extra low voltage drive types share one conversion, which applies the
                    // extra low voltage defaults.
                    case AxisDriveType.ExtraLowVoltageIntegratedAxis:
                        result = ToExtraLowVoltageSingle(axis, ct);
                        break;

                    case AxisDriveType.ExtraLowVoltageExternalAxis:
                        result = ToExtraLowVoltageSingle(axis, ct);
                        break;

                    default:
                        // Any other drive type throws here, which aborts the whole Transform call,
                        // including axes already converted.
                        throw new NotSupportedException("Target kind is not supported");
                }

                break;

            case { IsCombi: true }:
                {
                    result = ToCombi(axis, ct);
                    break;
                }

            default:
                throw new NotSupportedException("Target kind is not supported");
        }

        return result;
    }

    private AxisTransformResult ToSingle(AxisTransformData axis, CancellationToken ct)
    {
        var portfolioData = CreatePortfolio(axis, ct, data =>
        {
            // The branch depends on the axis's current kind, not the target. An axis that is
            // already an extra low voltage single gets the low voltage defaults instead of the
            // cabinet settings below.
            if (axis.AxisKind.IsExtraLowVoltageSingle())
            {
                PortfolioDefaults.SetDefaultForLowVoltage(data);
            }
            else
            {
                data.Installation = PortfolioInstallation.CentralCabinetMounted;
                data.Mounting = PortfolioFcMounting.Irrelevant;
                data.AxisDriveType = AxisDriveType.SingleAxis;
                data.LineModule = LineModule.Irrelevant;
                if (data.MotorSolution is MotorSolution.Servo)
                {
                    data.MotorSolution = MotorSolution.Servo;
                }
            }
        });

        return new AxisTransformResult
        {
            AxisId = axis.Id,
            Portfolio = portfolioData
        };
    }

    private AxisTransformResult ToExtraLowVoltageSingle(AxisTransformData axis, CancellationToken ct)
    {
        var portfolioData = CreatePortfolio(axis, ct, PortfolioDefaults.SetDefaultForExtraLowVoltage);

        return new AxisTransformResult
        {
            AxisId = axis.Id,
            Portfolio = portfolioData
        };
    }

    private AxisTransformResult ToCoupledSingle(AxisTransformData axis, CancellationToken ct)
    {
        PortfolioSelectionData portfolioData;
        // With a reference axis, the portfolio is synchronized from it rather than cloned, so the
        // cabinet settings in the else branch are not applied. Both paths then go through the
        // motor and gearbox rules below.
        if (_descriptor.ReferenceAxis is not null)
        {
            portfolioData = PortfolioSynchronizer.SyncMultiToMulti(_descriptor.ReferenceAxis, axis);
        }
        else
        {
            portfolioData = axis.Portfolio.Clone();
            portfolioData.Installation = PortfolioInstallation.CentralCabinetMounted;
            portfolioData.Mounting = PortfolioFcMounting.Irrelevant;
            portfolioData.AxisDriveType = AxisDriveType.CoupledSingleAxis;
            portfolioData.LineModule = LineModule.Irrelevant;
            portfolioData.IsAmbientTemperatureCombined = false;
            portfolioData.IsInstallationAltitudeCombined = false;
            portfolioData.RegenerativeBrake = TechnologyRegenerativeBrake.DissipateBrakeResistor;
        }

        // Only the two converter motor solutions are kept. For example, a Servo selection becomes
        // ConverterDutyMotor.
        if (portfolioData.MotorSolution != MotorSolution.ConverterDutyMotor &&
            portfolioData.MotorSolution != MotorSolution.MainsMotorAtConverter)
        {
            portfolioData.MotorSolution = MotorSolution.ConverterDutyMotor;
        }

        // An enabled standard gearbox with direct coupling is switched to flange coupling. Other
        // categories or couplings keep their value.
        if (portfolioData.Gearbox.IsEnabled
            && portfolioData.Gearbox.GearboxCategory is GearboxCategory.Standard
            && portfolioData.Gearbox.Coupling is GearboxCoupling.Direct)
        {
            portfolioData.Gearbox.Coupling = GearboxCoupling.Flange;
        }

        // Runs last so the product query sees the final motor solution and gearbox coupling.
        QueryAndSetProductSeries(axis, portfolioData, ct);

        return new AxisTransformResult
        {
            AxisId = axis.Id,
            Portfolio = portfolioData
        };
    }

    private AxisTransformResult ToMulti(AxisTransformData axis, CancellationToken ct)
    {
        PortfolioSelectionData portfolioData;
        if (_descriptor.ReferenceAxis is not null)
        {
            portfolioData = PortfolioSynchronizer.SyncMultiToMulti(_descriptor.ReferenceAxis, axis);
            // Synchronized data must be queried explicitly here, because only the CreatePortfolio
            // path runs the query on its own.
            QueryAndSetProductSeries(axis, portfolioData, ct);
        }
        else
        {
            portfolioData = CreatePortfolio(axis, ct, data =>
            {
                data.Installation = PortfolioInstallation.CentralCabinetMounted;
                data.Mounting = PortfolioFcMounting.Irrelevant;
                data.AxisDriveType = AxisDriveType.MultiAxis;
                // The single and coupled single conversions mark the line module irrelevant, but
                // the multi-axis conversion sets it to active.
                data.LineModule = LineModule.Active;
                data.IsAmbientTemperatureCombined = false;
                data.IsInstallationAltitudeCombined = false;
                data.RegenerativeBrake = TechnologyRegenerativeBrake.DissipateBrakeResistor;
            });
        }

        return new AxisTransformResult
        {
            AxisId = axis.Id,
            Portfolio = portfolioData
        };
    }

    private AxisTransformResult ToCombi(AxisTransformData axis, CancellationToken ct)
    {
        // Only the line module and control mode change. Drive type, installation and mounting keep
        // the values cloned from the axis.
        var portfolioData = CreatePortfolio(axis, ct, data =>
        {
            data.LineModule = LineModule.Smart;
            data.ControlMode = ControlMode.Vector; //Open Vector
        });

        return new AxisTransformResult()
        {
            AxisId = axis.Id,
            Portfolio = portfolioData
        };
    }
}
