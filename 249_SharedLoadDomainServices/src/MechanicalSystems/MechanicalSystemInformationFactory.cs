/*
 * Produces the information record for one axis. Each Create runs the injected validator and copies
 * its mechanical parameters, load cycle and electrical braking figures into a
 * MechanicalSystemInformation. The record also carries the stored axis id, definition and
 * transmission, plus an overall validity flag. That flag combines the mechanical consistency
 * states with the motion profile and load checks. Cloning, equality and hashing cover all four
 * fields.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.Interfaces.DomainClasses;
using System;
using System.Linq;

namespace Shared.Load.DomainServices.MechanicalSystems
{
    public sealed class MechanicalSystemInformationFactory : IMechanicalSystemInformationFactory, IEquatable<MechanicalSystemInformationFactory>
    {
        private readonly string _axisId;
        private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;
        private readonly Transmission _transmission;
        private readonly IMechanicalSystemValidator _mechanicalSystemValidator;

        public MechanicalSystemInformationFactory(string axisId, MechanicalSystemDefinition mechanicalSystemDefinition, Transmission transmission,
            IMechanicalSystemValidator mechanicalSystemValidator)
        {
            _axisId = axisId;
            _mechanicalSystemDefinition = mechanicalSystemDefinition;
            _transmission = transmission;
            _mechanicalSystemValidator = mechanicalSystemValidator;
        }

        public MechanicalSystemInformation Create()
        {
            // Validation runs again on every Create. A null result is tolerated, because every
            // access below is null-conditional and then yields null parameters, load cycle and
            // brake information, plus a false validity.
            var validationResults = _mechanicalSystemValidator.Validate();
            // ToList gives the record its own list of parameters. The two false arguments are
            // fixed by this factory for every record it creates.
            return new MechanicalSystemInformation(_axisId, _mechanicalSystemDefinition, validationResults?.MechanicalSystemValidationResult?.Parameters?.ToList(), _transmission, validationResults?.MotionProfileValidationResult?.LoadCycle,
                                                IsValid(validationResults), false, false, GetElectricalBrakeInformation(_axisId, validationResults?.ElectricalBrakingRampValidationResult));
        }

        public IMechanicalSystemInformationFactory Clone()
        {
            // The axis id is an immutable string, so it is shared as is; the other fields go
            // through CloneSafe, which keeps nulls null.
            return new MechanicalSystemInformationFactory(_axisId, _mechanicalSystemDefinition.CloneSafe(), _transmission.CloneSafe(), _mechanicalSystemValidator.CloneSafe());
        }

        public override bool Equals(object obj) => Equals(obj as MechanicalSystemInformationFactory);

        public bool Equals(MechanicalSystemInformationFactory other)
        {
            if (other is null)
                return false;

            if (_axisId != other._axisId)
                return false;

            // ObjectsEqual is used for the reference fields so that null values can be compared
            // without dereferencing them.
            if (!_mechanicalSystemDefinition.ObjectsEqual(other._mechanicalSystemDefinition))
                return false;

            if (!_transmission.ObjectsEqual(other._transmission))
                return false;

            if (!_mechanicalSystemValidator.ObjectsEqual(other._mechanicalSystemValidator))
                return false;

            return true;
        }

        public override int GetHashCode() => HashCode.Combine(_axisId, _mechanicalSystemDefinition, _transmission, _mechanicalSystemValidator);

        /// <summary>
        /// The axis counts as valid only when both results exist and GetSumState over the parameter
        /// and transmission consistency equals Ok. The profile must also be valid and the load
        /// cycle's load valid. A missing load cycle makes the comparison null, which the == true
        /// check turns into false.
        /// </summary>
        private static bool IsValid(ValidationResults validationResults)
        {
            if (validationResults?.MechanicalSystemValidationResult is null || validationResults.MotionProfileValidationResult is null)
                return false;

            return new[]
                   {
                       validationResults.MechanicalSystemValidationResult.ParameterConsistencyResult,
                       validationResults.MechanicalSystemValidationResult.TransmissionConsistencyResult
                   }.GetSumState() == ValidationResult.Ok
                   && validationResults.MotionProfileValidationResult.ProfileIsValid
                   && validationResults.MotionProfileValidationResult.LoadCycle?.Load.IsValid == true;
        }

        /// <summary>
        /// Returns null when no braking ramp result exists; otherwise it copies the five ramp
        /// figures together with the axis id.
        /// </summary>
        private static ElectricalBrakeInformation GetElectricalBrakeInformation(string axisId, ElectricalBrakingRampValidationResult validationResult)
        {
            return validationResult is null ? null : new ElectricalBrakeInformation(axisId, validationResult.MaximumDecelerationRpm, validationResult.MaximumRpm, validationResult.Energy, validationResult.BrakingEffect, validationResult.Power);
        }
    }
}
