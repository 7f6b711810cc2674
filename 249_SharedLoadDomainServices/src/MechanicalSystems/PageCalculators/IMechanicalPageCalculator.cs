using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using System.Collections.Generic;

namespace Shared.Load.DomainServices.MechanicalSystems.PageCalculators;

public interface IMechanicalPageCalculator
{
    /// <summary>
    /// Used to re-calculate potential parameter values depending on the current state of the MechanicalSystem. Then returns them.
    /// </summary>
    IList<ParameterValue> CalculateParameters();
}
