/*
 * Assembles the input for the traversing-distance calculation of one axis: a mechanical system
 * definition plus the load segments it applies to. Segments stored in the axis's load cycle take
 * precedence, and a motion profile is calculated to produce them only when they are absent.
 * GetMechanicalSystemDefinition tests the same stored-segments condition, so the definition comes
 * from the load cycle when the segments do, and from the mechanical system otherwise.
 */
using System.Collections.Generic;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    public class CalculateTraversingDistanceInputFactory : ICalculateTraversingDistanceInputFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IMotionProfileCalculatorFactory _motionProfileCalculatorFactory;

        public CalculateTraversingDistanceInputFactory(IReadOnlyProject project, IMotionProfileCalculatorFactory motionProfileCalculatorFactory)
        {
            _project = project;
            _motionProfileCalculatorFactory = motionProfileCalculatorFactory;
        }

        public CalculateTraversingDistanceInput Create(string axisId)
        {
            // Null, empty or whitespace ids give null rather than an input object.
            if (string.IsNullOrWhiteSpace(axisId))
            {
                return null;
            }

            IReadOnlyAxis axis = _project.GetAxis(axisId);

            MechanicalSystemDefinition mechanicalSystemDefinition = GetMechanicalSystemDefinition(axis);
            List<LoadSegment> loadSegments = GetLoadSegments(axis);

            return new CalculateTraversingDistanceInput(mechanicalSystemDefinition, loadSegments);
        }

        private List<LoadSegment> GetLoadSegments(IReadOnlyAxis axis)
        {
            // Any missing link in this chain (axis, adapter, group, cycle, data, load) ends in
            // null and leads to the motion profile fallback below.
            List<LoadSegment> loadSegments = axis?.GetLoadAdapter()?.GetLoadGroup()?.GetLoadCycle()?.GetLoadCycleData()?.Load?.LoadSegments;
            if (loadSegments is not null)
            {
                return loadSegments;
            }

            // The fallback computes a motion profile on demand. When no calculator is created or
            // its result is null, the method returns null.
            MotionProfileValidationResult motionProfileValidationResult =
                _motionProfileCalculatorFactory.Create(axis?.Id)
                                               ?.Calculate();

            return motionProfileValidationResult?.LoadCycle.Load.LoadSegments;
        }

        private MechanicalSystemDefinition GetMechanicalSystemDefinition(IReadOnlyAxis axis)
        {
            MechanicalSystemDefinition mechanicalSystemDefinition = null;
            IReadOnlyLoadGroup loadGroup = axis?.GetLoadAdapter()?.GetLoadGroup();
            IReadOnlyLoadCycle loadCycle = loadGroup?.GetLoadCycle();
            // This is the same test as in GetLoadSegments, which keeps the definition's source in
            // step with where the segments came from.
            if (loadCycle?.GetLoadCycleData()?.Load?.LoadSegments is not null)
            {
                // The Try result is not checked, so the definition stays null if the load cycle
                // cannot supply one.
                loadCycle?.TryGetMechanicalSystemDefinition(out mechanicalSystemDefinition);
            }
            else
            {
                IReadOnlyMechanicalSystem mechanicalSystem = loadGroup?.GetMechanicalSystem();
                if (mechanicalSystem is null)
                {
                    return null;
                }

                mechanicalSystem.TryGetMechanicalSystemDefinition(out mechanicalSystemDefinition);
            }

            return mechanicalSystemDefinition;
        }
    }
}
