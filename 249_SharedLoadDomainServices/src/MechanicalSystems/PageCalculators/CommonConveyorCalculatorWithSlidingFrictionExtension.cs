/*
 * Extends the common conveyor result with a read-only frictional mass, which is the Mass parameter
 * times a contribution ratio whose parameter name depends on the definition's name. The base
 * calculation always runs first and its list is returned. The frictional mass is appended only
 * when the mass, the ratio and the FrictionalMass definition entry are all found.
 */
namespace Shared.Load.DomainServices.MechanicalSystems.PageCalculators;

using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

/// <summary>
///     Calculator of chain conveyor.
/// </summary>
internal class CommonConveyorCalculatorWithSlidingFrictionExtension : CommonConveyorPageCalculator
{
    /// <summary>
    /// Kept here because the base class holds its own copies privately; both refer to the same
    /// constructor arguments.
    /// </summary>
    private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;
    private readonly IReadOnlyList<ParameterValue> _mechanicalSystemParameters;

    /// <summary>
    ///     Initializes a new instance of the <see cref="CommonConveyorCalculatorWithSlidingFrictionExtension" /> class.
    /// </summary>
    /// <param name="mechanicalSystemDefinition">The mechanical system definition.</param>
    /// <param name="mechanicalSystemParameters">The mechanical system default and custom parameters.</param>
    public CommonConveyorCalculatorWithSlidingFrictionExtension(
        MechanicalSystemDefinition mechanicalSystemDefinition,
        IReadOnlyList<ParameterValue> mechanicalSystemParameters)
        : base(mechanicalSystemDefinition, mechanicalSystemParameters)
    {
        _mechanicalSystemDefinition = mechanicalSystemDefinition;
        _mechanicalSystemParameters = mechanicalSystemParameters;
    }

    /// <summary>
    ///     Calculates the parameters for chain conveyor.
    /// </summary>
    /// <returns>List of calculated parameters.</returns>
    public override IList<ParameterValue> CalculateParameters()
    {
        // The base list is reused and appended to, so base results always come before the
        // frictional mass.
        IList<ParameterValue> retVals = base.CalculateParameters();
        var mass = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("Mass"));
        ParameterValue ratio = null;
        // FeedDrive uses the belt ratio; any other definition name leaves the ratio null, so only
        // the base result is returned.
        switch (_mechanicalSystemDefinition.Name)
        {
            case "ChainConveyor":
                ratio = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("RatioOfChainMassContributing"));
                break;
            case "BeltConveyor":
            case "FeedDrive":
                ratio = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("RatioOfBeltMassContributing"));
                break;
        }

        // A missing input still returns the base values rather than an empty list.
        if (mass is null || ratio is null)
        {
            return retVals;
        }

        var massValue = Convert.ToDouble(mass.Value);
        var ratioValue = Convert.ToDouble(ratio.Value);

        var paramFrictionalMass =
            _mechanicalSystemDefinition?.Parameters?.FirstOrDefault(x => x.Name.Equals("FrictionalMass"));
        if (paramFrictionalMass != null)
        {
            var frictionalMass = 0.0;
            // For a mass of 50 and a ratio of 0.3 the frictional mass is 15.
            frictionalMass = massValue * ratioValue;

            var frictionalMassParameterValue = new ParameterValue
            {
                IsReadOnly = true, Value = frictionalMass, SigDigit = paramFrictionalMass.SignificantDigits,
                Name = paramFrictionalMass.Name
            };
            retVals.Add(frictionalMassParameterValue);
        }

        return retVals;
    }
}
