/*
 * Holds one immutable set of motor portfolio selection choices: motor solution, gearbox portfolio,
 * speed control mode, ambient conditions, dust and gas explosion protection, certificates,
 * converter integration, motor and gearbox series, and safety settings. Every value is set once
 * through the JSON constructor and exposed through get-only properties. Clone and
 * CloneAndReplaceGearboxSeries build new instances. They pass AmbientConditions through its Clone
 * and the series lists through CloneList, and hand the other values over as they are. Equals and
 * GetHashCode cover the same eleven properties, so instances that compare equal also hash alike.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

namespace Shared.Motor.DomainModel
{
    public partial class MotorPortfolioSelectionSettings : EqualityComparerBase<MotorPortfolioSelectionSettings>, Common.DomainModel.ICloneable<MotorPortfolioSelectionSettings>
    {

        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing, matching JSON properties to
        /// these parameters by name.
        /// </summary>
        [JsonConstructor]
        public MotorPortfolioSelectionSettings(
            MotorSolution motorSolution,
            GearboxPortfolio gearboxPortfolio,
            TechnologySpeedControlMode speedControlMode,
            AmbientConditionsMotor motorAmbientConditions,

            ExplosionProtectionDustPortfolio explosionProtectionDust,
            ExplosionProtectionGasPortfolio explosionProtectionGas,
            ProductCertificates productCertificates,
            bool isConverterIntegrated,
            IReadOnlyList<int> motorSeries,
            IReadOnlyList<int> gearboxSeries,
            SelectedSafetyPortfolioSettings safetySettings)
        {
            MotorSolution = motorSolution;
            GearboxPortfolio = gearboxPortfolio;
            SpeedControlMode = speedControlMode;
            AmbientConditions = motorAmbientConditions;
            ExplosionProtectionDust = explosionProtectionDust;
            ExplosionProtectionGas = explosionProtectionGas;
            ProductCertificates = productCertificates;
            IsConverterIntegrated = isConverterIntegrated;
            // A null series list becomes an empty read-only list, so MotorSeries and GearboxSeries
            // are never null after construction; for example, JSON without a motorSeries value
            // yields an empty MotorSeries.
            MotorSeries = motorSeries ?? new List<int>().AsReadOnly();
            GearboxSeries = gearboxSeries ?? new List<int>().AsReadOnly();
            SafetySettings = safetySettings;
        }

        public MotorSolution MotorSolution { get; }
        public GearboxPortfolio GearboxPortfolio { get; }
        public TechnologySpeedControlMode SpeedControlMode { get; }
        public AmbientConditionsMotor AmbientConditions { get; }
        public ExplosionProtectionDustPortfolio ExplosionProtectionDust { get; }
        public ExplosionProtectionGasPortfolio ExplosionProtectionGas { get; }
        public ProductCertificates ProductCertificates { get; }
        public bool IsConverterIntegrated { get; }
        public IReadOnlyList<int> MotorSeries { get; }
        public IReadOnlyList<int> GearboxSeries { get; }
        public SelectedSafetyPortfolioSettings SafetySettings { get; }

        public MotorPortfolioSelectionSettings Clone()
        {
            // The null-conditional keeps a null AmbientConditions null in the copy instead of
            // throwing.
            return new MotorPortfolioSelectionSettings(MotorSolution, GearboxPortfolio, SpeedControlMode, AmbientConditions?.Clone(), 
                ExplosionProtectionDust, ExplosionProtectionGas, ProductCertificates, IsConverterIntegrated,
                MotorSeries.CloneList(), GearboxSeries.CloneList(), SafetySettings);
        }

        /// <summary>
        /// The supplied gearboxSeries is stored without cloning, so the caller's list is shared;
        /// passing null gives an empty GearboxSeries through the constructor's fallback.
        /// </summary>
        public MotorPortfolioSelectionSettings CloneAndReplaceGearboxSeries(IReadOnlyList<int> gearboxSeries)
        {
            return new MotorPortfolioSelectionSettings(MotorSolution, GearboxPortfolio, SpeedControlMode, AmbientConditions?.Clone(), 
                ExplosionProtectionDust, ExplosionProtectionGas, ProductCertificates, IsConverterIntegrated,
                MotorSeries.CloneList(), gearboxSeries, SafetySettings);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The same reference is equal at once, skipping the field-by-field comparison.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact runtime types must match, so an instance of a derived type never equals a base
            // instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((MotorPortfolioSelectionSettings)obj);
        }

        public bool Equals(MotorPortfolioSelectionSettings other)
        {
            // Reference-typed members go through object.Equals, which also accepts null on either
            // side; series lists are compared element-wise with SequenceEqualSafe rather than by
            // reference.
            return other != null && MotorSolution == other.MotorSolution && object.Equals(GearboxPortfolio, other.GearboxPortfolio)
                && SpeedControlMode == other.SpeedControlMode && object.Equals(AmbientConditions, other.AmbientConditions)
                && ExplosionProtectionDust == other.ExplosionProtectionDust && ExplosionProtectionGas == other.ExplosionProtectionGas
                && ProductCertificates == other.ProductCertificates && IsConverterIntegrated == other.IsConverterIntegrated
                && MotorSeries.SequenceEqualSafe(other.MotorSeries) && GearboxSeries.SequenceEqualSafe(other.GearboxSeries)
                && object.Equals(SafetySettings, other.SafetySettings);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();

            hashCode.Add(MotorSolution);
            hashCode.Add(GearboxPortfolio);
            hashCode.Add(SpeedControlMode);
            hashCode.Add(AmbientConditions);
            hashCode.Add(ExplosionProtectionDust);
            hashCode.Add(ExplosionProtectionGas);
            hashCode.Add(ProductCertificates);
            hashCode.Add(IsConverterIntegrated);
            // Series lists enter the hash through GetEnumerableHashCode instead of their
            // references, in step with the element-wise comparison in Equals.
            hashCode.Add(MotorSeries.GetEnumerableHashCode<int>());
            hashCode.Add(GearboxSeries.GetEnumerableHashCode<int>());
            hashCode.Add(SafetySettings);

            return hashCode.ToHashCode();
        }

        /// <summary>
        /// True only when MotorSolution is Alien.
        /// </summary>
        public bool IsAlienMotor() => MotorSolution == MotorSolution.Alien;
    }
}
