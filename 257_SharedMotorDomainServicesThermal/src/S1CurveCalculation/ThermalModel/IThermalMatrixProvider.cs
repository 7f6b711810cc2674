/*
 * Builds the thermal model's conductance matrix and an ambient temperature offset vector, both
 * from the housing and gearbox conductances.
 */
using MathNet.Numerics.LinearAlgebra;

namespace Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.ThermalModel;

public interface IThermalMatrixProvider
{
    Matrix<double> GetConductanceMatrix(double conductanceHousing, double conductanceGearbox);
    List<double> GetAmbientTempOffsetVector(double conductanceHousing, double conductanceGearbox);
}
