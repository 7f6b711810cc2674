namespace Shared.Motor.DomainServices.ThermalModel.MotorDataStructures
{
    /// <summary>
    /// Thermal catalogue data of one motor: loss coefficients, heat capacities, conductances and
    /// the surface values of the housing.
    /// </summary>
    public class MotorThermicData
    {
        public PowerLossCoefficientData PowerLossCoefficients { get; }
        public HeatCapacityData HeatCapacityData { get; }
        public ThermalConductanceData ThermalConductanceData { get; }
        public double Surface { get; }
        public double EmissionCoefficient { get; }
        public double CorrFactorAlphaK { get; }

        public MotorThermicData(PowerLossCoefficientData powerLossCoefficients, HeatCapacityData heatCapacityData,
            ThermalConductanceData thermalConductanceData, double surface, double emissionCoefficient,
            double corrFactorAlphaK)
        {
            PowerLossCoefficients = powerLossCoefficients;
            HeatCapacityData = heatCapacityData;
            ThermalConductanceData = thermalConductanceData;
            Surface = surface;
            EmissionCoefficient = emissionCoefficient;
            CorrFactorAlphaK = corrFactorAlphaK;
        }
    }

    /// <summary>
    /// Coefficients of the motor power loss: offset in W, speed terms per 1000 1/min, load terms
    /// per ampere. The constructor's order is offset, speed linear, speed quadratic, load linear,
    /// load quadratic.
    /// </summary>
    public class PowerLossCoefficientData
    {
        public double ConstantOffset { get; }
        public double SpeedLinear { get; }
        public double SpeedQuadratic { get; }
        public double LoadLinear { get; }
        public double LoadQuadratic { get; }

        public PowerLossCoefficientData(double constantOffset, double speedLinear, double speedQuadratic,
            double loadLinear, double loadQuadratic)
        {
            ConstantOffset = constantOffset;
            SpeedLinear = speedLinear;
            SpeedQuadratic = speedQuadratic;
            LoadLinear = loadLinear;
            LoadQuadratic = loadQuadratic;
        }
    }

    public class HeatCapacityData
    {
        public double Copper { get; }
        public double Stator { get; }
        public double Rotor { get; }

        public HeatCapacityData(double copper, double stator, double rotor)
        {
            Copper = copper;
            Stator = stator;
            Rotor = rotor;
        }
    }

    /// <summary>
    /// Three thermal conductances of the motor heat paths: winding to stator iron, rotor to stator
    /// iron and housing to flange.
    /// </summary>
    public class ThermalConductanceData
    {
        public double CuFe { get; }
        public double RFe { get; }
        public double HousingFlange { get; }

        public ThermalConductanceData(double cuFe, double rFe, double housingFlange)
        {
            CuFe = cuFe;
            RFe = rFe;
            HousingFlange = housingFlange;
        }
    }
}
