using MathNet.Numerics.LinearAlgebra;
using Shared.Motor.DomainServices.ThermalModel.Common;
using Shared.Motor.DomainServices.ThermalModel.ThermalConductanceCalculation;
using MotorConductance = Shared.Motor.DomainServices.ThermalModel.MotorDataStructures.ThermalConductanceData;
using GearboxConductance = Shared.Motor.DomainServices.ThermalModel.GearboxDataStructures.ThermalConductanceData;

namespace Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.ThermalModel;

/// <summary>
/// Steady-state thermal network of four nodes in the order of Temperatures: winding, stator iron
/// (housing), rotor, gearbox. Housing and gearbox give off heat to ambient; the gearbox also through
/// its output flange. G·T = P + offset, where offset holds the conductances to ambient times the
/// ambient temperature.
/// </summary>
public class ThermalMatrixProvider : IThermalMatrixProvider
{
    private readonly MotorConductance _motor;
    private readonly GearboxConductance _gearbox;
    private readonly double _ambientTemperature;

    public ThermalMatrixProvider(MotorConductance motor, GearboxConductance gearbox, double ambientTemperature)
    {
        _motor = motor ?? throw new ArgumentNullException(nameof(motor));
        _gearbox = gearbox ?? throw new ArgumentNullException(nameof(gearbox));
        _ambientTemperature = ambientTemperature;
    }

    private static double Series(double a, double b) => a * b / (a + b);

    // Motor flange to gearbox: motor housing flange in series with the gearbox input flange.
    private double FlangeConductance => Series(_motor.HousingFlange, _gearbox.ToothingInputFlange);

    // Gearbox toothing to the machine through the output flange.
    private double OutputConductance => Series(_gearbox.ToothingOutputFlange, _gearbox.OutputFlange);

    public Matrix<double> GetConductanceMatrix(double conductanceHousing, double conductanceGearbox)
    {
        double cuFe = _motor.CuFe, rFe = _motor.RFe, flange = FlangeConductance;
        return Matrix<double>.Build.DenseOfArray(new[,]
        {
            { cuFe, -cuFe, 0, 0 },
            { -cuFe, cuFe + rFe + flange + conductanceHousing, -rFe, -flange },
            { 0, -rFe, rFe, 0 },
            { 0, -flange, 0, flange + conductanceGearbox + OutputConductance }
        });
    }

    public List<double> GetAmbientTempOffsetVector(double conductanceHousing, double conductanceGearbox)
    {
        return new List<double>
        {
            0, conductanceHousing * _ambientTemperature, 0,
            (conductanceGearbox + OutputConductance) * _ambientTemperature
        };
    }
}

/// <summary>
/// Holds the winding at the given temperature and solves the network for the other nodes; the
/// copper loss that keeps the winding there gives the current the motor may carry (second value).
/// The conductances to ambient are taken at the housing and gearbox temperatures passed in.
/// </summary>
public class ThermalModelCalculator : IThermalModelCalculator
{
    private readonly IThermalConductanceCalculator _conductanceCalculator;
    private readonly IThermalMatrixProvider _matrixProvider;
    private readonly double _strandResistanceCold;

    public ThermalModelCalculator(IThermalConductanceCalculator conductanceCalculator,
        IThermalMatrixProvider matrixProvider, double strandResistanceCold)
    {
        _conductanceCalculator = conductanceCalculator ?? throw new ArgumentNullException(nameof(conductanceCalculator));
        _matrixProvider = matrixProvider ?? throw new ArgumentNullException(nameof(matrixProvider));
        _strandResistanceCold = strandResistanceCold;
    }

    public (Temperatures newTemps, double newTempWinding) CalculateThermalModel(double tempHousing,
        double tempGearbox, double tempWinding, List<double> powerLosses)
    {
        if (powerLosses == null || powerLosses.Count != 4)
        {
            throw new ArgumentException("Four power losses are needed.", nameof(powerLosses));
        }

        var gHousing = _conductanceCalculator.CalculateConductanceHousing(tempHousing);
        var gGearbox = _conductanceCalculator.CalculateConductanceGearbox(tempGearbox);
        var g = _matrixProvider.GetConductanceMatrix(gHousing, gGearbox);
        var rhs = Vector<double>.Build.DenseOfEnumerable(
            _matrixProvider.GetAmbientTempOffsetVector(gHousing, gGearbox).Zip(powerLosses, (o, p) => o + p));

        // Winding temperature is fixed: move its column to the right side and solve the other nodes.
        var reduced = g.SubMatrix(1, 3, 1, 3);
        var reducedRhs = rhs.SubVector(1, 3) - g.Column(0).SubVector(1, 3) * tempWinding;
        var others = reduced.Solve(reducedRhs);
        var temps = Vector<double>.Build.DenseOfEnumerable(new[] { tempWinding }.Concat(others));

        // Copper loss the winding node needs to stay at tempWinding, shared by three strands.
        var copperLoss = g.Row(0) * temps - rhs[0];
        var resistance = StrandResistanceCalculator.CalculateStrandResistanceWarm(_strandResistanceCold, tempWinding);
        var current = copperLoss > 0 && resistance > 0 ? Math.Sqrt(copperLoss / (3 * resistance)) : 0;

        return (new Temperatures(temps), current);
    }
}
