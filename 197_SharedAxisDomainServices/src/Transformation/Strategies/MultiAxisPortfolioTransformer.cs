/*
 * Applies one portfolio change to the source axis and returns the new portfolio under that axis's
 * id. The switch picks a handler by the runtime type of the descriptor that the base class holds,
 * and any other descriptor type goes to the base handling. Each handler passes a callback to
 * CreatePortfolio that edits the portfolio data built from _sourceAxis, so the handlers differ
 * only in which fields that callback sets.
 */
using Shared.Axis.DomainModel.Transformation.Descriptors;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using System.Threading;

namespace Shared.Axis.DomainServices.Transformation.Strategies;

public sealed class MultiAxisPortfolioTransformer : PortfolioTransformer
{
    public MultiAxisPortfolioTransformer(IPortfolioProductsProvider productsProvider, PortfolioTransform descriptor)
        : base(productsProvider, descriptor)
    { }

    protected override AxisTransformResult HandleSourceAxis(CancellationToken ct)
    {
        // Cases are tried in order and the first type that matches wins, so a descriptor type
        // listed here never reaches base.HandleSourceAxis.
        var result = _descriptor switch {
            ChangeAmbientTemperature change => SetAmbientTemperature(change, ct),
            ChangeInstallationAltitude change => SetInstallationAltitude(change, ct),
            ChangeInstallationMotorGearbox change => SetInstallationMotorGearbox(change, ct),
            ChangeMotionControl change => SetMotionControl(change, ct),
            _ => base.HandleSourceAxis(ct)
        };

        return result;
    }

    private AxisTransformResult SetAmbientTemperature(ChangeAmbientTemperature change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data => {
            // Both combine flags take the same value, so temperature and altitude are always
            // combined or split together.
            data.IsAmbientTemperatureCombined = change.IsCombined;
            data.IsInstallationAltitudeCombined = change.IsCombined;

            // When combined, the converter temperature also becomes the motor temperature and
            // change.Temperature4Motor is ignored; for example, a converter value of 40 gives 40
            // for both.
            if (change.IsCombined) {
                data.Temperature4FrequencyConverter = change.Temperature4FrequencyConverter;
                data.Temperature4Motor = change.Temperature4FrequencyConverter;
            }
            else {
                data.Temperature4FrequencyConverter = change.Temperature4FrequencyConverter;
                data.Temperature4Motor = change.Temperature4Motor;
            }
        });

        return new AxisTransformResult() {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio            
        };
    }

    private AxisTransformResult SetInstallationAltitude(ChangeInstallationAltitude change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data => {
            // This keeps the same coupling as SetAmbientTemperature, so either change sets both
            // flags.
            data.IsInstallationAltitudeCombined = change.IsCombined;
            data.IsAmbientTemperatureCombined = change.IsCombined;

            // When combined, the converter altitude is copied to the motor and
            // change.Altitude4Motor is not read.
            if (change.IsCombined) {
                data.Altitude4FrequencyConverter = change.Altitude4FrequencyConverter;
                data.Altitude4Motor = change.Altitude4FrequencyConverter;
            }
            else {
                data.Altitude4FrequencyConverter = change.Altitude4FrequencyConverter;
                data.Altitude4Motor = change.Altitude4Motor;
            }
        });

        return new AxisTransformResult() {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetInstallationMotorGearbox(ChangeInstallationMotorGearbox change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data => {
            data.AxisDriveType = change.AxisDriveType;
            data.LineModule = change.LineModule;
            data.Installation = change.Installation;
            data.Mounting = change.Mounting;
            data.MotorSolution = change.MotorSolution;
            // Control mode is reset to the motor solution's default rather than kept from the
            // source data.
            data.ControlMode = change.MotorSolution.GetDefaultControlMode();
            // Gearbox goes through CloneSafe instead of being assigned directly from the change.
            data.Gearbox = change.Gearbox.CloneSafe();
        });

        return new AxisTransformResult() {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetMotionControl(ChangeMotionControl change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data => {
            // Only motion control is replaced; all other data stays as CreatePortfolio produced
            // it.
            data.MotionControl = change.TechnologyMotionControl;
        });

        return new AxisTransformResult() {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }
}
