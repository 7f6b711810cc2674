/*
 * Carries the two inputs of the traversing-distance calculation: a mechanical system definition,
 * whose Name decides whether any distance is computed, and the list of load segments passed to the
 * calculator.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;

public sealed class CalculateTraversingDistanceInput
{
    public MechanicalSystemDefinition MechanicalSystemDefinition { get; }

    public List<LoadSegment> LoadSegmentList { get; }

    public CalculateTraversingDistanceInput(MechanicalSystemDefinition mechanicalSystemDefinition, List<LoadSegment> loadSegmentList)
    {
        MechanicalSystemDefinition = mechanicalSystemDefinition;
        LoadSegmentList = loadSegmentList;
    }
}
