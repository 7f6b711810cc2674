/*
 * Reads motor-related settings directly from an axis and motor adapter pair. Dimensioning reads
 * need both axis and motor, and return null otherwise. The control-mode-dependent reads pass the
 * axis's selected control mode to the motor. Portfolio and supply system reads need only the axis
 * and fall back to null or a default. The load distribution reads need a non-null axis and mirror
 * the gantry and main/sub handling in ServiceInputFactory.GetInputData.
 */
namespace Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;


public class ServiceInputReaderFromAdapter
{
    public ServiceInputReaderFromAdapter(
        IReadOnlyAxis axis,
        IReadOnlyMotor motor)
    {
        this.Axis = axis;
        this.Motor = motor;
    }

    private IReadOnlyAxis Axis { get; }

    private IReadOnlyMotor Motor { get; }

    public MotorDimensioningSpecifications ReadDimensioningSpecifications()
    {
        MotorDimensioningSpecifications dimensioningSpecifications = null;

        if (this.Axis is not null && this.Motor is not null)
        {
            // The control mode makes the returned specifications specific to how the axis is
            // driven.
            dimensioningSpecifications = this.Motor?.GetMotorDimensioningSpecifications(this.Axis.GetSelectedControlMode());
        }

        return dimensioningSpecifications;
    }

    public LinearMotorDimSpecs ReadLinearDimensioningSpecifications()
    {
        LinearMotorDimSpecs linearMotorDimSpecs = null;

        if (this.Axis is not null && this.Motor is not null)
        {
            linearMotorDimSpecs = this.Motor?.GetLinearMotorDimSpecs();
        }

        return linearMotorDimSpecs;
    }

    public GearedDimensioningSpecifications ReadGearedDimensioningSpecifications()
    {
        GearedDimensioningSpecifications dimensioningSpecifications = null;
        if (this.Axis is not null && this.Motor is not null)
        {
            var controlMode = this.Axis.GetSelectedControlMode();
            dimensioningSpecifications = this.Motor.GetGearedDimensioningSpecifications(controlMode);
        }

        return dimensioningSpecifications;
    }

    public MotorPortfolioSelectionSettings ReadMotorPortfolioSettings()
    {
        MotorPortfolioSelectionSettings motorPorfolioSelectionSettings = null;
        if (this.Axis is not null)
        {
            // Null when the axis has no portfolio settings.
            motorPorfolioSelectionSettings = this.Axis.GetPortfolioSettings()?.GetMotorPortfolioSelectionSettings();
        }

        return motorPorfolioSelectionSettings;
    }

    public StandardSupplySystem ReadStandardSupplySystem()
    {
        // Falls back to the enum's default when there is no axis or no portfolio settings.
        return this.Axis?.GetPortfolioSettings()?.GetStandardSupplySystem() ?? default;
    }

    /// <summary>
    /// Item1 holds this motor's order numbers and Item2 those of the partner axis's motor. Both
    /// stay null on uncoupled axes, and main/sub overwrites gantry if both held.
    /// </summary>
    public (AllMotorOrderNumbers, AllMotorOrderNumbers) LoadDistributionMotorOrderNumbers()
    {
        var allMotorOrderNumbers = (null as AllMotorOrderNumbers, null as AllMotorOrderNumbers);

        if (this.Axis.GetLoadDistributionSettings()?.IsGantry() == true)
        {
            allMotorOrderNumbers.Item1 = this.Motor?.GetAllMotorOrderNumbers(string.Empty);
            allMotorOrderNumbers.Item2 = this.Axis.GetOtherGantryAxis()?.GetMotor()?.GetAllMotorOrderNumbers(string.Empty);
        }

        if (this.Axis.GetLoadDistributionSettings()?.IsMainSub() == true)
        {
            allMotorOrderNumbers.Item1 = this.Motor?.GetAllMotorOrderNumbers(string.Empty);
            allMotorOrderNumbers.Item2 = this.Axis.GetOtherMainSubAxis()?.GetMotor()?.GetAllMotorOrderNumbers(string.Empty);
        }

        return allMotorOrderNumbers;
    }

    /// <summary>
    /// Gantry is checked first, so it wins if both settings held, unlike
    /// LoadDistributionMotorOrderNumbers, where main/sub overwrites.
    /// </summary>
    public LoadDistributionType GetLoadDistributionType()
    {
        if (this.Axis.GetLoadDistributionSettings()?.IsGantry() == true)
        {
            return LoadDistributionType.Gantry;
        }

        if (this.Axis.GetLoadDistributionSettings()?.IsMainSub() == true)
        {
            return LoadDistributionType.MainSub;
        }

        return LoadDistributionType.None;
    }
}
