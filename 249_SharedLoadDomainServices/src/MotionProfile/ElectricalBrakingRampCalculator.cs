/*
 * Runs the electrical braking ramp calculation with two injected calculators supplying its inputs.
 * Calculate first checks that braking ramp data exists and is enabled, then runs the
 * mechanical-system calculator and the motion-profile calculator. It passes both results to the
 * inherited Calculate overload, which builds the brake input and the result. Cloning and equality
 * extend the base class versions with the two calculators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.DomainServices.MotionProfile
{
    public sealed class ElectricalBrakingRampCalculator : InternalElectricalBrakingRampCalculator, IElectricalBrakingRampCalculator, IEquatable<ElectricalBrakingRampCalculator>
    {
        private readonly IMechanicalSystemCalculator _mechanicalSystemCalculator;
        private readonly IMotionProfileCalculator _motionProfileCalculator;

        public ElectricalBrakingRampCalculator(IMechanicalSystemCalculator mechanicalSystemCalculator, IMotionProfileCalculator motionProfileCalculator, ElectricalBrakingRampData brakingRampData, MechanicalSystemDefinition mechanicalSystemDefinition, Dictionary<string, string> mechanicalSelectorData, Transmission transmission, LoadDistribution loadDistribution) : base(brakingRampData, mechanicalSystemDefinition, mechanicalSelectorData, transmission, loadDistribution)
        {
            _mechanicalSystemCalculator = mechanicalSystemCalculator;
            _motionProfileCalculator = motionProfileCalculator;
        }

        /// <summary>
        /// Returning early here means neither injected calculator runs when braking is off. A null
        /// calculator yields a null result, which the base overload tolerates through its own
        /// null-conditional access.
        /// </summary>
        public ElectricalBrakingRampValidationResult Calculate()
        {
            if(BrakingRampData == null || !BrakingRampData.ElectricalBrakingEnabled)
                return null;

            var mechanicalSystemValidationResult = _mechanicalSystemCalculator?.Calculate();
            var motionProfileValidationResult = _motionProfileCalculator?.Calculate();

            return Calculate(mechanicalSystemValidationResult, motionProfileValidationResult);
        }

        /// <summary>
        /// Declared with new rather than override, so calling Clone through a base-typed reference
        /// returns a plain InternalElectricalBrakingRampCalculator without the two calculators.
        /// Selector entries are copied with identity projections; the strings themselves are
        /// immutable, so sharing them is harmless.
        /// </summary>
        public new IElectricalBrakingRampCalculator Clone()
        {
            return new ElectricalBrakingRampCalculator(_mechanicalSystemCalculator.CloneSafe(), _motionProfileCalculator.CloneSafe(), BrakingRampData.CloneSafe(), MechanicalSystemDefinition.CloneSafe(), MechanicalSelectorData.CloneDictionary(k => k, v => v)?.ToDictionary(), Transmission.CloneSafe(), LoadDistribution.CloneSafe());
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ElectricalBrakingRampCalculator);
        }

        /// <summary>
        /// Also hides the base overload. The two calculators are compared through
        /// EqualityComparer.Default, which falls back to their own Equals and treats two nulls as
        /// equal.
        /// </summary>
        public new bool Equals(ElectricalBrakingRampCalculator other)
        {
            return other != null &&
                   base.Equals(other) &&
                   EqualityComparer<IMechanicalSystemCalculator>.Default.Equals(_mechanicalSystemCalculator, other._mechanicalSystemCalculator) &&
                   EqualityComparer<IMotionProfileCalculator>.Default.Equals(_motionProfileCalculator, other._motionProfileCalculator);
        }

        /// <summary>
        /// Mixes the base hash with both calculators, so instances that are equal under Equals
        /// produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), _mechanicalSystemCalculator, _motionProfileCalculator);
        }
    }
}
