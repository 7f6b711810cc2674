/*
 * Supplies load data for dimensioning a linear motor from a mechanical system fixed at
 * construction. GetLoadData runs the validator and takes the load cycle, motion profile and
 * parameters from its result. It discretizes the load with the caller's motor weight and
 * attraction force, and adds braking data only when electrical braking is enabled. It then hands
 * the discretized load, the load points, any braking data and the model type to the stage factory.
 * Clone copies every field except the factory, which clones share, and Equals compares all seven
 * fields.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.DomainModel;
using Shared.Load.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Load.DomainServices.LoadCycle;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Load.DomainServices.MotionProfile
{
    public class MechanicalSystemLoadDataProviderForLinearMotors : EqualityComparerBase<MechanicalSystemLoadDataProviderForLinearMotors>,
        Shared.Common.DomainModel.ICloneable<MechanicalSystemLoadDataProviderForLinearMotors>,
        IMechanicalSystemLoadDataProviderForLinearMotors
    {

        /// <summary>
        /// The same instance is passed to every clone, so clones share this factory.
        /// </summary>
        private readonly IAllLoadsAtStageFactory _loadsAtStageFactory;

        /// <summary>
        /// Source of the load cycle, motion profile and parameter values; without it GetLoadData
        /// returns null.
        /// </summary>
        private readonly IMechanicalSystemValidator _mechanicalSystemValidator;

        private readonly Transmission _transmission;

        private readonly MechanicalSystemDefinition _mechSysDefinition;

        /// <summary>
        /// GetLoadData accepts a null value here and passes null on to the brake input.
        /// </summary>
        private readonly IDictionary<string, string> _mechanicalSelectorData;

        /// <summary>
        /// Braking is calculated only when this is non-null and has ElectricalBrakingEnabled set.
        /// </summary>
        private readonly ElectricalBrakingRampData _brakingRampData;

        private readonly LoadDistribution _loadDistribution;

        public MechanicalSystemLoadDataProviderForLinearMotors(IAllLoadsAtStageFactory loadsAtStageFactory, IMechanicalSystemValidator mechanicalSystemValidator,
            Transmission transmission, MechanicalSystemDefinition mechSysDefinition, IDictionary<string, string> mechanicalSelectorData,
            ElectricalBrakingRampData brakingRampData, LoadDistribution loadDistribution)
        {
            _loadsAtStageFactory = loadsAtStageFactory;
            _mechanicalSystemValidator = mechanicalSystemValidator;
            _transmission = transmission;
            _mechSysDefinition = mechSysDefinition;
            _mechanicalSelectorData = mechanicalSelectorData;
            _brakingRampData = brakingRampData;
            _loadDistribution = loadDistribution;
        }

        /// <summary>
        /// Returns null when there is no validator, or when the discretization yields no load or no
        /// load points; otherwise returns the factory's result.
        /// </summary>
        public AllLoadsAtStage GetLoadData(double motorWeight, double attractionForce)
        {
            if (_mechanicalSystemValidator == null)
            {
                return null;
            }
            // Validation runs again on every call, so each result reflects the validator's current
            // state.
            var allValidationResult = _mechanicalSystemValidator.Validate();
            var loadCycleData= allValidationResult.MotionProfileValidationResult.LoadCycle;
            var motionProfile = allValidationResult.MotionProfileValidationResult.Profile;
            var parameterValues = allValidationResult.MechanicalSystemValidationResult.Parameters;

            // The two motor values travel as a tuple here and are passed again to the brake
            // calculator, so both calculations use the same weight and force.
            CalculateDiscretizeLoadResult calculateDiscretizeLoadResult = DiscretizedLoadCalculator.CalculateDiscretizedLoad(loadCycleData, _transmission,
               _mechSysDefinition, parameterValues, _loadDistribution, (motorWeight, attractionForce));
            if (calculateDiscretizeLoadResult.DiscretizedLoad == null || calculateDiscretizeLoadResult.CalculatedLoadPoints == null)
            {
                return null;
            }

            var brakingRampData = _brakingRampData;
            var parameters = parameterValues.ToList();
            // Copies the entries into a new dictionary for the brake input instead of handing over
            // the field itself; a null field gives null.
            var args = _mechanicalSelectorData?.ToDictionary(x => x.Key, x => x.Value);

            var elBrakeCalcInput = new ElectricalBrakeCalculationInput(brakingRampData, parameters, args, _mechSysDefinition, motionProfile, _transmission, _loadDistribution);
            // Stays null when braking is disabled or absent, and the factory then receives no
            // braking data.
            ElectricalBrakingData brakingData = null;
            if (_brakingRampData != null && _brakingRampData.ElectricalBrakingEnabled)
            {
                var brakingResult = ElectricalBrakeCalculator.CalculateBrakingRamp(elBrakeCalcInput, motorWeight, attractionForce);
                brakingData = new ElectricalBrakingData(brakingResult.BrakingEffect, brakingResult.MaximumSpeed, brakingResult.MaximumDeceleration);
            }
            // The casts throw InvalidCastException if the discretized load or the load points do
            // not implement these interfaces.
            return _loadsAtStageFactory.Create4LinearMotors((IDiscretizedLoad)calculateDiscretizeLoadResult.DiscretizedLoad,
                (ICalculatedLoadPoints)calculateDiscretizeLoadResult.CalculatedLoadPoints, brakingData, new MechanicalModelData(_mechSysDefinition.ModelType));
        }

        public MechanicalSystemLoadDataProviderForLinearMotors Clone()
        {
            // The factory is passed by reference while the other fields are cloned; the validator,
            // braking data and load distribution may be null and stay null.
            return new MechanicalSystemLoadDataProviderForLinearMotors(_loadsAtStageFactory, _mechanicalSystemValidator?.Clone(),
                _transmission.Clone(), _mechSysDefinition.Clone(), _mechanicalSelectorData.CloneDictionary(k => k, v => v), _brakingRampData?.Clone(),
                _loadDistribution?.Clone());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (!(obj is MechanicalSystemLoadDataProviderForLinearMotors other))
            {
                return false;
            }
            // The factory is compared with the default comparer, which uses its Equals override
            // or, without one, reference identity.
            if (!EqualityComparer<IAllLoadsAtStageFactory>.Default.Equals(_loadsAtStageFactory, other._loadsAtStageFactory))
            {
                return false;
            }
            if (!Equals(_mechanicalSystemValidator, other._mechanicalSystemValidator))
            {
                return false;
            }
            if (!Equals(_transmission, other._transmission))
            {
                return false;
            }
            if (!Equals(_mechSysDefinition, other._mechSysDefinition))
            {
                return false;
            }
            // The selector dictionaries are compared by their entries as sequences, not by
            // reference.
            if (!_mechanicalSelectorData.SequenceEqualSafe(other._mechanicalSelectorData))
            {
                return false;
            }

            if (!Equals(_brakingRampData, other._brakingRampData))
            {
                return false;
            }

            if (!Equals(_loadDistribution, other._loadDistribution))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Hashes only the entry count of the selector dictionary, since Equals compares its
            // entries.
            return System.HashCode.Combine(_loadsAtStageFactory, _mechanicalSystemValidator, _transmission, _mechSysDefinition, _mechanicalSelectorData?.Count ?? 0, _brakingRampData, _loadDistribution);
        }
    }
}
