/*
 * Creates the electrical braking ramp calculator for one axis. Its inputs are the ramp data
 * restored from the motion profile, the mechanical system's definition, selector values and
 * transmission, calculators for the mechanical system and the motion profile, and the axis's load
 * distribution. When the ramp data cannot be obtained, a calculator with all seven arguments null
 * is returned and neither sub-factory is called.
 * FactoryHelper.CreateElectricalBrakingRampCalculator gathers the same mechanical data for the
 * internal variant.
 */
using System.Collections.Generic;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    public class ElectricalBrakingRampCalculatorFactory : IElectricalBrakingRampCalculatorFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;
        private readonly IMotionProfileCalculatorFactory _motionProfileCalculatorFactory;

        public ElectricalBrakingRampCalculatorFactory(IReadOnlyProject project,
                                                      IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
                                                      IMotionProfileCalculatorFactory motionProfileCalculatorFactory)
        {
            _project = project;
            _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
            _motionProfileCalculatorFactory = motionProfileCalculatorFactory;
        }

        public IElectricalBrakingRampCalculator Create(string axisId)
        {
            var axis = _project.GetAxis(axisId);
            var loadGroup = axis?.GetLoadAdapter().GetLoadGroup();
            var motionProfile = loadGroup?.GetMotionProfile();
            // The out variable is only read past this check, where
            // TryRestoreElectricalBrakingRampData has returned true.
            if (motionProfile is null || !motionProfile.TryRestoreElectricalBrakingRampData(out ElectricalBrakingRampData restoredDomainObject))
            {
                return new ElectricalBrakingRampCalculator(null, null, null, null, null, null, null);
            }

            var mechanicalSystemCalculator = _mechanicalSystemCalculatorFactory.Create(axisId);
            var motionProfileCalculator = _motionProfileCalculatorFactory.Create(axisId);
            var mechanicalSystem = loadGroup.GetMechanicalSystem();
            MechanicalSystemDefinition mechanicalSystemDefinition = null;
            Dictionary<string, string> selectorValues = null;
            Transmission transmission = null;
            // A missing mechanical system is tolerated, and its three values then stay null. Each
            // Try call is independent and its result is ignored, so one value can be present while
            // another is null.
            if (mechanicalSystem is not null)
            {
                mechanicalSystem.TryGetMechanicalSystemDefinition(out mechanicalSystemDefinition);
                mechanicalSystem.TryGetSelectorValues(out selectorValues);
                mechanicalSystem.TryGetTransmission(out transmission);
            }

            // axis is not null here, because a non-null motion profile can only have been reached
            // through a non-null axis. That is why GetLoadDistributionSettings is called without a
            // null check.
            return new ElectricalBrakingRampCalculator(mechanicalSystemCalculator,
                                                       motionProfileCalculator,
                                                       restoredDomainObject,
                                                       mechanicalSystemDefinition,
                                                       selectorValues,
                                                       transmission,
                                                       axis.GetLoadDistributionSettings().GetLoadDistribution());
        }
    }
}
