/*
 * Turns a mechanical system and a motion profile into a discretized load, either on the load side
 * or, through a given transmission chain, at the motor shaft. Each call first runs the injected
 * mechanical system calculator and motion profile calculator. It then passes their parameters and
 * load cycle, together with the transmission, definition and load distribution, to
 * DiscretizedLoadCalculator. When inputs are flagged invalid or checks fail, Calculate still
 * discretizes, but over empty placeholder objects. Progress is reported as 0 at the start and 100
 * at the end, and the progress object is handed to the load calculator in between.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Load.DomainServices.LoadCycle;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using System;
using System.Collections.Generic;

namespace Shared.Load.DomainServices.MechanicalSystems
{
    public sealed class MechanicalSystemDiscretizer : EqualityComparerBase<MechanicalSystemDiscretizer>, ILoadDiscretizer
    {
        private readonly IMechanicalSystemCalculator _mechanicalSystemCalculator;
        private readonly IMotionProfileCalculator _motionProfileCalculator;
        private readonly Transmission _transmission;
        private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;
        private readonly LoadDistribution _loadDistribution;
        /// <summary>
        /// When false, Calculate ignores the real inputs and discretizes placeholders instead.
        /// </summary>
        private readonly bool _isInputValid;

        public MechanicalSystemDiscretizer(IMechanicalSystemCalculator mechanicalSystemCalculator, IMotionProfileCalculator motionProfileCalculator,
            Transmission transmission, MechanicalSystemDefinition mechanicalSystemDefinition, LoadDistribution loadDistribution, bool isInputValid)
        {
            _mechanicalSystemCalculator = mechanicalSystemCalculator;
            _motionProfileCalculator = motionProfileCalculator;
            _transmission = transmission;
            _mechanicalSystemDefinition = mechanicalSystemDefinition;
            _loadDistribution = loadDistribution;
            _isInputValid = isInputValid;
        }

        public DiscretizedLoadValidationResult Calculate()
        {
            // A null progress disables reporting, since every Report call is null-conditional.
            return Calculate(null);
        }

        public DiscretizedLoadValidationResult Calculate(IProgress<int> progress)
        {
            progress?.Report(0);

            // Either calculator may be null. The null-conditional calls then produce null results,
            // which the following check turns into an early return.
            var mechanicalSystemValidationResult = _mechanicalSystemCalculator?.Calculate();
            var motionProfileValidationResult = _motionProfileCalculator?.Calculate();

            // This early return gives a null load, null load points and false validity, and it
            // skips the final report of 100.
            if (mechanicalSystemValidationResult?.Parameters is null || motionProfileValidationResult?.LoadCycle is null)
            {
                return new DiscretizedLoadValidationResult(null, null, false);
            }

            CalculateDiscretizeLoadResult calculateDiscretizeLoadResult;

            // Any one of these conditions selects the fallback: the caller's flag is false, the
            // definition or transmission is missing, the parameter consistency is not Ok, or the
            // motion profile fails CheckMotionProfileParameters.
            if (!_isInputValid || _mechanicalSystemDefinition is null
                || mechanicalSystemValidationResult.ParameterConsistencyResult != ValidationResult.Ok || !CheckMotionProfileParameters(motionProfileValidationResult.Profile)
                || _transmission is null)
            {
                // The fallback still calls the load calculator, using an empty load cycle, a
                // default transmission, a freshly built definition and no parameters. It keeps the
                // real load distribution and progress object, and the returned validity comes from
                // that call rather than being forced to false.
                calculateDiscretizeLoadResult = DiscretizedLoadCalculator.CalculateDiscretizedLoad(
                    new LoadCycleData(), new Transmission(), new MechanicalSystemDefinitionBuilder().Build(), [], _loadDistribution, progress);
            }
            else
            {
                calculateDiscretizeLoadResult = DiscretizedLoadCalculator.CalculateDiscretizedLoad(motionProfileValidationResult.LoadCycle, _transmission,
                    _mechanicalSystemDefinition, mechanicalSystemValidationResult.Parameters, _loadDistribution, progress);
            }

            progress?.Report(100);

            return new DiscretizedLoadValidationResult(calculateDiscretizeLoadResult.DiscretizedLoad, calculateDiscretizeLoadResult.CalculatedLoadPoints, calculateDiscretizeLoadResult.IsValid);
        }

        /// <summary>
        /// This path checks neither the input flag, nor the consistency state, nor the profile. It
        /// only requires non-null calculators, definition, parameters and load cycle, and it
        /// returns an empty DiscretizedLoad when any of these is missing.
        /// </summary>
        public DiscretizedLoad CalculateOnMotorShaft(ITransmissionChain motorTransmission)
        {
            if (_mechanicalSystemDefinition is null || _mechanicalSystemCalculator is null || _motionProfileCalculator is null)
            {
                return new DiscretizedLoad();
            }

            var mechanicalSystemValidationResult = _mechanicalSystemCalculator.Calculate();
            var motionProfileValidationResult = _motionProfileCalculator.Calculate();

            if (mechanicalSystemValidationResult?.Parameters is null || motionProfileValidationResult?.LoadCycle is null)
            {
                return new DiscretizedLoad();
            }

            return DiscretizedLoadCalculator.CalculateDiscretizedLoadAtMotorShaft(motionProfileValidationResult.LoadCycle, _transmission,
                    motorTransmission, _mechanicalSystemDefinition, mechanicalSystemValidationResult.Parameters, _loadDistribution);
        }

        public ILoadDiscretizer Clone()
        {
            // CloneSafe is applied to each reference field so that null fields stay null; the flag
            // is copied as a value.
            return new MechanicalSystemDiscretizer(_mechanicalSystemCalculator.CloneSafe(), _motionProfileCalculator.CloneSafe(),
                    _transmission.CloneSafe(), _mechanicalSystemDefinition.CloneSafe(), _loadDistribution.CloneSafe(), _isInputValid);
        }

        public override bool Equals(object obj) => Equals(obj as MechanicalSystemDiscretizer);

        public bool Equals(MechanicalSystemDiscretizer other)
        {
            if (other is null)
                return false;

            // Every field takes part in equality. EqualityComparer.Default handles a null on
            // either side, so two discretizers with the same null fields compare equal.
            if (!EqualityComparer<IMechanicalSystemCalculator>.Default.Equals(_mechanicalSystemCalculator, other._mechanicalSystemCalculator))
                return false;

            if (!EqualityComparer<IMotionProfileCalculator>.Default.Equals(_motionProfileCalculator, other._motionProfileCalculator))
                return false;

            if (!EqualityComparer<Transmission>.Default.Equals(_transmission, other._transmission))
                return false;

            if (!EqualityComparer<MechanicalSystemDefinition>.Default.Equals(_mechanicalSystemDefinition, other._mechanicalSystemDefinition))
                return false;

            if (!EqualityComparer<LoadDistribution>.Default.Equals(_loadDistribution, other._loadDistribution))
                return false;

            if (_isInputValid != other._isInputValid)
                return false;

            return true;
        }

        public override int GetHashCode() => HashCode.Combine(
            _mechanicalSystemCalculator, _motionProfileCalculator, _transmission, _mechanicalSystemDefinition, _loadDistribution, _isInputValid);

        /// <summary>
        /// A profile passes only when its movement list exists and is not empty and the profile is
        /// both valid and validated. A null profile fails.
        /// </summary>
        private static bool CheckMotionProfileParameters(DomainModel.MotionProfile.MotionProfile motionProfile)
        {
            return motionProfile?.Movements is not null && (motionProfile.Movements.Count > 0) && motionProfile.IsValid && motionProfile.IsValidated;
        }
    }
}
