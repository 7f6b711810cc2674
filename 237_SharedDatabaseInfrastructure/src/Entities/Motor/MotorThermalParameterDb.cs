/*
 * Thermal model parameters of one motor, keyed by order number and short options: inductances,
 * power loss coefficients, heat capacities, thermal conductances, surface data, cold and warm
 * temperatures and a winding temperature curve. The class only stores these values and does no
 * calculation with them. Clone builds a new instance and assigns every property from the source.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor;

public class MotorThermalParameterDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }

    /// <summary>
    /// Uses two-dimensional curve points, whereas StdMotorBasicDb.DeratingCurveTorque uses the
    /// three-dimensional point type.
    /// </summary>
    public CurveDataDb<CurvePoint2DDb> MaxWindingTemperatureCurve { get; set; }
    public double InductanceAtIMax { get; set; }
    public double Inductance { get; set; }
    public double InductanceAtIk { get; set; }
    public double PowerLossOffsetConstant { get; set; }
    public double PowerLossCoefficientSpeedLinear { get; set; }
    public double PowerLossCoefficientSpeedQuadratic { get; set; }
    public double PowerLossCoefficientLoadLinear { get; set; }
    public double PowerLossCoefficientLoadQuadratic { get; set; }
    public double HeatCapacityStator { get; set; }
    public double HeatCapacityCopper { get; set; }
    public double HeatCapacityRotor { get; set; }
    public double ThermalConductanceFe0 { get; set; }
    public double ThermalConductanceCuFe { get; set; }
    public double ThermalConductanceRFe { get; set; }
    public double ThermalConductanceCoefficientSpeedLinear { get; set; }
    public double ThermalConductanceCoefficientSpeedQuadratic { get; set; }
    public double ThermalConductanceHousingFlange { get; set; }
    public double ThermalConductanceFlangeGegeAngle { get; set; }
    public double Surface { get; set; }
    public double EmissionCoefficient { get; set; }
    /// <summary>
    /// The rotor and the winding each keep their own cold and warm temperature value of type
    /// MotorTemperatureColdWarmDb.
    /// </summary>
    public MotorTemperatureColdWarmDb RotorTemperatureColdWarm { get; set; }
    public MotorTemperatureColdWarmDb WindingTemperatureColdWarm { get; set; }
    public double CorrectionAlphaK { get; set; }

    /// <summary>
    /// Copies all 27 properties one by one, including Id, so the copy carries the same Id as its
    /// source. The curve and the two temperature values are assigned directly, so whether they are
    /// duplicated or shared depends on their types. If a property is added to the class but not to
    /// this initializer, the copy gets that property's default value.
    /// </summary>
    public MotorThermalParameterDb Clone()
    {
        return new MotorThermalParameterDb
        {
            Id = Id,
            OrderNumber = OrderNumber,
            ShortOptions = ShortOptions,
            MaxWindingTemperatureCurve = MaxWindingTemperatureCurve,
            InductanceAtIMax = InductanceAtIMax,
            Inductance = Inductance,
            InductanceAtIk = InductanceAtIk,
            PowerLossOffsetConstant = PowerLossOffsetConstant,
            PowerLossCoefficientSpeedLinear = PowerLossCoefficientSpeedLinear,
            PowerLossCoefficientSpeedQuadratic = PowerLossCoefficientSpeedQuadratic,
            PowerLossCoefficientLoadLinear = PowerLossCoefficientLoadLinear,
            PowerLossCoefficientLoadQuadratic = PowerLossCoefficientLoadQuadratic,
            HeatCapacityStator = HeatCapacityStator,
            HeatCapacityCopper = HeatCapacityCopper,
            HeatCapacityRotor = HeatCapacityRotor,
            ThermalConductanceFe0 = ThermalConductanceFe0,
            ThermalConductanceCuFe = ThermalConductanceCuFe,
            ThermalConductanceRFe = ThermalConductanceRFe,
            ThermalConductanceCoefficientSpeedLinear = ThermalConductanceCoefficientSpeedLinear,
            ThermalConductanceCoefficientSpeedQuadratic = ThermalConductanceCoefficientSpeedQuadratic,
            ThermalConductanceHousingFlange = ThermalConductanceHousingFlange,
            ThermalConductanceFlangeGegeAngle = ThermalConductanceFlangeGegeAngle,
            Surface = Surface,
            EmissionCoefficient = EmissionCoefficient,
            RotorTemperatureColdWarm = RotorTemperatureColdWarm,
            WindingTemperatureColdWarm = WindingTemperatureColdWarm,
            CorrectionAlphaK = CorrectionAlphaK
        };
    }
}
