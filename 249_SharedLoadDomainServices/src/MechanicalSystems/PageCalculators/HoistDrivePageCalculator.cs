namespace Shared.Load.DomainServices.MechanicalSystems.PageCalculators;

using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

/// <summary>
///     Calculator of elevation.
/// </summary>
public sealed class HoistDrivePageCalculator : IMechanicalPageCalculator
{
    private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;

    /// <summary>
    ///     Initializes a new instance of the <see cref="HoistDrivePageCalculator" /> class.
    /// </summary>
    /// <param name="mechanicalSystemDefinition">The mechanical system definition.</param>
    public HoistDrivePageCalculator(MechanicalSystemDefinition mechanicalSystemDefinition)
    {
        _mechanicalSystemDefinition = mechanicalSystemDefinition;
    }

    /// <summary>
    ///     Calculates the parameters for elevation.
    /// </summary>
    /// <returns>List of calculated parameters.</returns>
    public IList<ParameterValue> CalculateParameters()
    {
        IList<ParameterValue> retVal = new List<ParameterValue>();

        // A null definition yields an empty list rather than an exception.
        if (_mechanicalSystemDefinition is null)
        {
            return retVal;
        }

        // Only the definition is read, never entered values, so the wheel count is always the
        // definition's default.
        var paramNumberOfWheels = _mechanicalSystemDefinition?.Parameters?.FirstOrDefault(x => x.Name.Equals("NumberOfWheels"));

        if (paramNumberOfWheels != null)
        {
            // Default value pre-defined
            var numberOfWheels = new ParameterValue
            {
                IsReadOnly = true, Value = paramNumberOfWheels.DefaultValue,
                SigDigit = paramNumberOfWheels.SignificantDigits,
                Name = paramNumberOfWheels.Name
            };
            retVal.Add(numberOfWheels);
        }

        return retVal;
    }
}
