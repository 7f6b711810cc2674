/*
 * Bundles the inputs of one motor selection into a single value: dimensioning specs, gearbox
 * mounting position, portfolio settings, configuration consequences, the geared flag and the
 * supply system. Clone builds a new context from cloned parts, so a caller can change the copy
 * without changing the original. Equals and GetHashCode cover all six members, so two contexts
 * built from equal inputs count as equal.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    public class MotorDataContext : EqualityComparerBase<MotorDataContext>, ICloneable<MotorDataContext>
    {
        public MotorDimensioningSpecifications DimSpecs { get; init; }
        public MountingPositions? GbMountingPosition { get; init; }
        public MotorPortfolioSelectionSettings PortfolioSettings { get; init; }
        /// <summary>
        /// Keys map to boxed values. Equality and hashing of this dictionary go through
        /// PrimaryConsequenceDictionaryComparer, not through reference identity.
        /// </summary>
        public IDictionary<string, object> ConfigConsequences { get; init; }
        public bool IsGearedMotor { get; init; }
        public StandardSupplySystem StandardSupplySystem { get; init; }

        public MotorDataContext(MotorDimensioningSpecifications dimSpecs, MountingPositions? gbMountingPosition, MotorPortfolioSelectionSettings portfolioSettings, IDictionary<string, object> configConsequences, bool isGearedMotor, StandardSupplySystem standardSupplySystem)
        {
            DimSpecs = dimSpecs;
            GbMountingPosition = gbMountingPosition;
            PortfolioSettings = portfolioSettings;
            ConfigConsequences = configConsequences;
            IsGearedMotor = isGearedMotor;
            StandardSupplySystem = standardSupplySystem;
        }

        public MotorDataContext Clone()
        {
            // The key and value selectors pass each entry through unchanged, so the value objects
            // themselves are not cloned by these lambdas.
            var clonedDictionary = ConfigConsequences.CloneDictionary(
                key => key, 
                value => value); 

            // DimSpecs and PortfolioSettings are cloned when present and stay null when absent.
            // The mounting position, flag and supply system are passed as they are.
            return new MotorDataContext(
                DimSpecs?.Clone(),
                GbMountingPosition,
                PortfolioSettings?.Clone(),
                clonedDictionary,
                IsGearedMotor,
                StandardSupplySystem
            );
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            if (obj is not MotorDataContext other) return false;

            // Dimensioning specs use the ObjectsEqual helper. The other members use default
            // equality, a direct comparison or the consequence comparer.
            if (!DimSpecs.ObjectsEqual(other.DimSpecs)) return false;

            if (!Equals(GbMountingPosition, other.GbMountingPosition)) return false;

            if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(PortfolioSettings, other.PortfolioSettings))
                return false;

            // A fresh comparer is made on each call. It is the same comparer type GetHashCode
            // uses, so equal dictionaries give the same hash part.
            if (!new PrimaryConsequenceDictionaryComparer().Equals(ConfigConsequences, other.ConfigConsequences)) return false;

            if (IsGearedMotor != other.IsGearedMotor) return false;

            if (StandardSupplySystem != other.StandardSupplySystem) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // The consequences are hashed by the comparer that Equals uses.
            var dictionaryHashCode = new PrimaryConsequenceDictionaryComparer().GetHashCode(ConfigConsequences);

            // The five non-dictionary members are hashed together and then combined with the
            // dictionary hash in a second step.
            var otherFieldsHashCode = HashCode.Combine(DimSpecs, GbMountingPosition, PortfolioSettings, IsGearedMotor, StandardSupplySystem);

            return HashCode.Combine(dictionaryHashCode, otherFieldsHashCode);
        }
    }
}
