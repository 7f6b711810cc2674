/*
 * Static helpers that build the internal motion profile and electrical braking ramp calculators
 * directly from a load group and a given load distribution, without the project or other
 * factories. Both read the motion profile first and the mechanical system second. They fall back
 * to calculators with null arguments when these are missing.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainServices.MotionProfile;

namespace Desktop.Load.Infrastructure.Factories
{
    internal static class FactoryHelper
    {
        /// <summary>
        /// Creates an instance of <see cref="InternalMotionProfileCalculator"/> based on the provided load group, containing necessary data
        /// for the motions calculation (e.g. motion profile, mechanical system).
        /// </summary>
        /// <param name="loadGroup">The load group from which to create the calculator.</param>
        /// <returns>The created instance of <see cref="InternalMotionProfileCalculator"/>.</returns>
        internal static InternalMotionProfileCalculator CreateMotionProfileCalculator(IReadOnlyLoadGroup loadGroup, LoadDistribution loadDistribution)
        {
            var motionProfile = loadGroup?.GetMotionProfile();
            if (motionProfile is null)
            {
                // Without a load group or motion profile, all four arguments are null, including
                // the load distribution that was passed in.
                return new InternalMotionProfileCalculator(null, null, null, null);
            }

            // The Try result is not checked; the restored profile is passed on as the out
            // parameter leaves it.
            motionProfile.TryRestoreMotionProfile(out MotionProfile restoredDomainObject);

            var mechanicalSystem = loadGroup.GetMechanicalSystem();
            if (mechanicalSystem is null)
            {
                // A motion profile without a mechanical system keeps the restored profile but also
                // drops the load distribution.
                return new InternalMotionProfileCalculator(restoredDomainObject, null, null, null);
            }

            mechanicalSystem.TryGetMechanicalSystemDefinition(out MechanicalSystemDefinition mechanicalSystemDefinition);
            mechanicalSystem.TryGetParameterValues(out List<ParameterValue> parameterValues);

            return new InternalMotionProfileCalculator(restoredDomainObject, mechanicalSystemDefinition, parameterValues, loadDistribution);
        }

        internal static InternalElectricalBrakingRampCalculator CreateElectricalBrakingRampCalculator(IReadOnlyLoadGroup loadGroup, LoadDistribution loadDistribution)
        {
            var motionProfile = loadGroup?.GetMotionProfile();
            // Unlike the motion profile case, failing to restore the ramp data also leads to the
            // all-null calculator.
            if (motionProfile is null || !motionProfile.TryRestoreElectricalBrakingRampData(out ElectricalBrakingRampData restoredDomainObject))
            {
                return new InternalElectricalBrakingRampCalculator(null, null, null, null, null);
            }

            var mechanicalSystem = loadGroup.GetMechanicalSystem();
            MechanicalSystemDefinition mechanicalSystemDefinition = null;
            Dictionary<string, string> selectorValues = null;
            Transmission transmission = null;
            // The mechanical system is optional here. Without it, the definition, selector values
            // and transmission stay null, while the load distribution is still passed.
            if (mechanicalSystem is not null)
            {
                mechanicalSystem.TryGetMechanicalSystemDefinition(out mechanicalSystemDefinition);
                mechanicalSystem.TryGetSelectorValues(out selectorValues);
                mechanicalSystem.TryGetTransmission(out transmission);
            }

            return new InternalElectricalBrakingRampCalculator(restoredDomainObject, mechanicalSystemDefinition, selectorValues, transmission, loadDistribution);
        }
    }
}
