/*
 * Computes a single read-only friction coefficient for conveyor-type systems from five named input
 * parameters, and emits it only when the definition declares FrictionCoefficient. The method is
 * virtual so a subclass can call it and append further values to the returned list. If the
 * parameter list is null or any input is missing, an empty list is returned.
 */
namespace Shared.Load.DomainServices.MechanicalSystems.PageCalculators;

using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

/// <summary>
///     Calculator of chain conveyor.
/// </summary>
public class CommonConveyorPageCalculator : IMechanicalPageCalculator
{
    /// <summary>
    /// The definition states which outputs exist and their significant digits; the parameter list
    /// supplies the input values.
    /// </summary>
    private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;
    private readonly IReadOnlyList<ParameterValue> _mechanicalSystemParameters;

    /// <summary>
    ///     Initializes a new instance of the <see cref="CommonConveyorPageCalculator" /> class.
    /// </summary>
    /// <param name="mechanicalSystemDefinition">The mechanical system definition.</param>
    /// <param name="mechanicalSystemParameters">The mechanical system default and custom parameters.</param>
    public CommonConveyorPageCalculator(
        MechanicalSystemDefinition mechanicalSystemDefinition,
        IReadOnlyList<ParameterValue> mechanicalSystemParameters)
    {
        _mechanicalSystemDefinition = mechanicalSystemDefinition;
        _mechanicalSystemParameters = mechanicalSystemParameters;
    }

    /// <summary>
    ///     Calculates the parameters for chain conveyor.
    /// </summary>
    /// <returns>List of calculated parameters.</returns>
    public virtual IList<ParameterValue> CalculateParameters()
    {
        IList<ParameterValue> retVals = new List<ParameterValue>();

        // The null-conditional operator makes a null parameter list give null lookups, which the
        // guard below turns into an empty result.
        var diameterFactorOfDriveWheel = _mechanicalSystemParameters?.FirstOrDefault(x => x.Name.Equals("DiameterDrive"));

        var diameterFactorOfWheelShaft = _mechanicalSystemParameters?.FirstOrDefault(x => x.Name.Equals("DiameterOfWheelShaft"));

        var coefficientOfBearingFriction =
            _mechanicalSystemParameters?.FirstOrDefault(x => x.Name.Equals("CoefficientOfBearingFriction"));

        var leverArmOfRollingResistance =
            _mechanicalSystemParameters?.FirstOrDefault(x => x.Name.Equals("LeverArmOfRollingResistance"));

        var coefficientOfTrigGuideFriction =
            _mechanicalSystemParameters?.FirstOrDefault(x => x.Name.Equals("CoefficientOfTrackGuideFriction"));

        // All five inputs are required; no partial coefficient is produced.
        if (diameterFactorOfDriveWheel is null || diameterFactorOfWheelShaft is null ||
            coefficientOfBearingFriction is null || leverArmOfRollingResistance is null ||
            coefficientOfTrigGuideFriction is null)
        {
            return retVals;
        }

        // numeric types conversion
        var diameterFactorOfDriveWheelValue = Convert.ToDouble(diameterFactorOfDriveWheel.Value);
        var diameterFactorOfWheelShaftValue = Convert.ToDouble(diameterFactorOfWheelShaft.Value);
        var coefficientOfBearingFrictionValue = Convert.ToDouble(coefficientOfBearingFriction.Value);
        var leverArmOfRollingResistanceValue = Convert.ToDouble(leverArmOfRollingResistance.Value);
        var coefficientOfTrigGuideFrictionValue = Convert.ToDouble(coefficientOfTrigGuideFriction.Value);

        var paramFrictionCoefficient =
            _mechanicalSystemDefinition?.Parameters?.FirstOrDefault(x => x.Name.Equals("FrictionCoefficient"));

        // Stays 0.0 when the drive diameter is zero or negative, so the formula never divides by
        // it; that zero is still emitted if the definition declares the output.
        var frictionCoefficient = 0.0;

        if (diameterFactorOfDriveWheelValue > 0)
        {
            // Example: drive diameter 0.2, shaft diameter 0.04, bearing coefficient 0.005, lever
            // arm 0.0005 and track guide coefficient 0.01 give 10 × (0.02 × 0.005 + 0.0005) + 0.01
            // = 10 × 0.0006 + 0.01 = 0.016.
            frictionCoefficient = 2 / diameterFactorOfDriveWheelValue *
                                  (diameterFactorOfWheelShaftValue / 2 * coefficientOfBearingFrictionValue +
                                   leverArmOfRollingResistanceValue) + coefficientOfTrigGuideFrictionValue;
        }

        if (paramFrictionCoefficient != null)
        {
            var frictionCoefficientParameterValue = new ParameterValue
            {
                IsReadOnly = true, Value = frictionCoefficient, SigDigit = paramFrictionCoefficient.SignificantDigits,
                Name = paramFrictionCoefficient.Name
            };
            // The returned object is a mutable List, which the sliding friction subclass relies on
            // when it appends to it.
            retVals.Add(frictionCoefficientParameterValue);
        }

        return retVals;
    }
}
