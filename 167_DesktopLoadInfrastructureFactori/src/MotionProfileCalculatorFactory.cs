/*
 * Builds a motion profile calculator for one axis. The three public Create overloads fill in
 * whichever of profile and load distribution the caller left out, taking the distribution from the
 * axis's load distribution settings, and all pass to the private Create. That method reads the
 * axis's load group, restores the stored profile when none was given, and takes definition and
 * parameter values from the mechanical system. Each calculator gets a new mechanical system
 * calculator for the same axis from the injected factory.
 */
using System.Collections.Generic;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    /// <summary>
    /// Builds the motion profile calculator of an axis from its stored motion profile (or a given one)
    /// and its mechanical system, with the mechanical system calculator of the same axis.
    /// </summary>
    public class MotionProfileCalculatorFactory : IMotionProfileCalculatorFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;

        public MotionProfileCalculatorFactory(IReadOnlyProject project, IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory)
        {
            _project = project;
            _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
        }

        public IMotionProfileCalculator Create(string axisId)
        {
            return Create(axisId, null, GetLoadDistributionOfAxis(axisId));
        }

        public IMotionProfileCalculator Create(string axisId, LoadDistribution loadDistribution)
        {
            return Create(axisId, null, loadDistribution);
        }

        public IMotionProfileCalculator Create(string axisId, MotionProfile profile)
        {
            return Create(axisId, profile, GetLoadDistributionOfAxis(axisId));
        }

        /// <summary>
        /// Any missing link in the chain (unknown axis, no settings) yields a null distribution
        /// instead of throwing.
        /// </summary>
        private LoadDistribution GetLoadDistributionOfAxis(string axisId)
        {
            return _project.GetAxis(axisId)?.GetLoadDistributionSettings()?.GetLoadDistribution();
        }

        /// <summary>
        /// A given profile replaces the stored one. As in <see cref="FactoryHelper"/>, without a mechanical
        /// system neither definition, parameters nor load distribution are passed.
        /// </summary>
        private IMotionProfileCalculator Create(string axisId, MotionProfile profile, LoadDistribution loadDistribution)
        {
            // For an unknown axis the load group is null, so the stored profile, the mechanical
            // system and everything read from them stay null.
            var loadGroup = _project.GetAxis(axisId)?.GetLoadAdapter().GetLoadGroup();
            if (profile is null)
            {
                // Runs only when the caller passed no profile; a given profile is never replaced
                // by the stored one.
                loadGroup?.GetMotionProfile()?.TryRestoreMotionProfile(out profile);
            }

            var mechanicalSystem = loadGroup?.GetMechanicalSystem();
            MechanicalSystemDefinition mechanicalSystemDefinition = null;
            List<ParameterValue> parameterValues = null;
            if (mechanicalSystem is null)
            {
                // Overrides a caller's value too: Create(axisId, distribution) on an axis without
                // a mechanical system still passes null.
                loadDistribution = null;
            }
            else
            {
                mechanicalSystem.TryGetMechanicalSystemDefinition(out mechanicalSystemDefinition);
                mechanicalSystem.TryGetParameterValues(out parameterValues);
            }

            // No calculator is cached; every call builds a fresh mechanical system calculator.
            return new MotionProfileCalculator(_mechanicalSystemCalculatorFactory.Create(axisId), profile,
                mechanicalSystemDefinition, parameterValues, loadDistribution);
        }
    }
}
