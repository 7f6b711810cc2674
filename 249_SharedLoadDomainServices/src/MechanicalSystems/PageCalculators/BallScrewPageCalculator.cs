/*
 * Derives a read-only spindle moment of inertia from the spindle diameter, length and density
 * found by name in the supplied parameter values. The definition supplies only the output's name
 * and significant digits. The result is produced only when the definition declares
 * SpindleMomentOfInertia and all three inputs are present; otherwise the returned list is empty.
 */
namespace Shared.Load.DomainServices.MechanicalSystems.PageCalculators;

using System;
using System.Collections.Generic;
using System.Linq;
using DomainModel.MechanicalSystems.DomainObjects;

/// <summary>
///     Calculator of ball screw.
/// </summary>
public sealed class BallScrewPageCalculator : IMechanicalPageCalculator
{
    private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;
    private readonly IReadOnlyList<ParameterValue> _mechanicalSystemParameters;

    /// <summary>
    ///     Initializes a new instance of the <see cref="BallScrewPageCalculator" /> class.
    /// </summary>
    /// <param name="mechanicalSystemDefinition">The mechanical system definition.</param>
    /// <param name="mechanicalSystemParameters">The mechanical system default and custom parameters.</param>
    public BallScrewPageCalculator(
        MechanicalSystemDefinition mechanicalSystemDefinition,
        IReadOnlyList<ParameterValue> mechanicalSystemParameters)
    {
        _mechanicalSystemDefinition = mechanicalSystemDefinition;
        _mechanicalSystemParameters = mechanicalSystemParameters;
    }

    /// <summary>
    ///     Calculates the parameters for ball screw.
    /// </summary>
    /// <returns>List of calculated parameters.</returns>
    public IList<ParameterValue> CalculateParameters()
    {
        IList<ParameterValue> retVals = new List<ParameterValue>();

        // Lookups use case-sensitive ordinal string equality and take the first match, so a later
        // entry with the same name is ignored.
        var spindleDiameter = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("SpindleDiameter"));
        var spindleLength = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("SpindleLength"));
        var spindleDensity = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("SpindleDensity"));

        // Any missing input gives an empty list rather than a partial result.
        if (spindleDiameter is null || spindleLength is null || spindleDensity is null)
        {
            return retVals;
        }

        var spindleDiameterValue = Convert.ToDouble(spindleDiameter.Value);
        var spindleLengthValue = Convert.ToDouble(spindleLength.Value);
        var spindleDensityValue = Convert.ToDouble(spindleDensity.Value);
        
        var paramMomentOfInertia =
            _mechanicalSystemDefinition?.Parameters?.FirstOrDefault(x => x.Name.Equals("SpindleMomentOfInertia"));

        if (paramMomentOfInertia != null)
        {
            // Computes 1000 × density × (diameter/2)^4 × π × length / 2; for diameter 0.02, length
            // 1 and density 7.85 that is 7850 × 1e-8 × π / 2 ≈ 1.233e-4.
            var spindleMomentofIntertia = new ParameterValue
            {
                IsReadOnly = true,
                Value = 1000 * spindleDensityValue * Math.Pow(spindleDiameterValue / 2, 4) * Math.PI *
                        spindleLengthValue / 2,
                SigDigit = paramMomentOfInertia.SignificantDigits,
                Name = paramMomentOfInertia.Name
            };
            retVals.Add(spindleMomentofIntertia);
        }

        return retVals;
    }
}
