/*
 * Immutable containers for gearbox parameters: limits on speed, temperature and output torque,
 * ratio and stage count, loss-formula coefficients, thermal conductances and heat-related
 * properties. Values are stored as given without checks; the loss calculator checks the rated
 * torque, stage count and coefficients it receives.
 */
namespace Shared.Motor.DomainServices.ThermalModel.GearboxDataStructures
{
    public class GearboxData
    {
        public double MaxSpeed { get; }
        public double MaxSpeedSeal { get; }
        public double MaxAllowedTemp { get; }
        public double Ratio { get; }
        public double MaxTorqueM2 { get; }
        public double MaxTorqueM2Continuous { get; }
        /// <summary>
        /// The stage count also sets the exponent of the g term in the loss calculator, where three
        /// stages require g to be zero.
        /// </summary>
        public int Stages { get; }
        public LossCoefficientData LossCoefficientData { get; }
        public ThermalConductanceData ThermalConductanceData { get; }
        public double HeatCapacity { get; }
        public double Surface { get; }
        public double EmissionCoefficient { get; }

        public GearboxData(double maxSpeed,
            double maxSpeedSeal,
            double maxAllowedTemp,
            double ratio,
            double maxTorqueM2,
            double contTorqueM2,
            int stages,
            LossCoefficientData lossCoefficientData,
            ThermalConductanceData thermalConductanceData,
            double heatCapacity,
            double surface,
            double emissionCoefficient)
        {
            MaxSpeed = maxSpeed;
            MaxSpeedSeal = maxSpeedSeal;
            MaxAllowedTemp = maxAllowedTemp;
            Ratio = ratio;
            MaxTorqueM2 = maxTorqueM2;
            // The constructor parameter contTorqueM2 is stored as MaxTorqueM2Continuous.
            MaxTorqueM2Continuous = contTorqueM2;
            Stages = stages;
            LossCoefficientData = lossCoefficientData;
            ThermalConductanceData = thermalConductanceData;
            HeatCapacity = heatCapacity;
            Surface = surface;
            EmissionCoefficient = emissionCoefficient;
        }

    }

    /// <summary>
    /// Coefficients of the gearbox loss formula: a is constant, b scales with speed, c with √n·ln
    /// n, d with torque times ratio and also appears in the denominator, f with the square of that
    /// product, and g with a stage-dependent power of torque relative to rated torque, damped by
    /// speed.
    /// </summary>
    public class LossCoefficientData
    {
        public double LossCoefficient_a { get; }
        public double LossCoefficient_b { get; }
        public double LossCoefficient_c { get; }
        public double LossCoefficient_d { get; }
        public double LossCoefficient_f { get; }
        public double LossCoefficient_g { get; }

        public LossCoefficientData(double a, double b, double c, double d, double f, double g)
        {
            LossCoefficient_a = a;
            LossCoefficient_b = b;
            LossCoefficient_c = c;
            LossCoefficient_d = d;
            LossCoefficient_f = f;
            LossCoefficient_g = g;
        }
    }

    public class ThermalConductanceData
    {
        public double ToothingOutputFlange { get; }
        public double ToothingInputFlange { get; }
        public double OutputFlange { get; }

        public ThermalConductanceData(double toothingOutputFlange, double toothingInputFlange,
            double outputFlange)
        {
            ToothingOutputFlange = toothingOutputFlange;
            ToothingInputFlange = toothingInputFlange;
            OutputFlange = outputFlange;
        }
    }
}
