/*
 * Supplies converter configuration with a motor technology derived from an active feature's
 * technology, for motors described only by that feature info. Equality, hashing and cloning all
 * rest on the single FeatureInfo value, so two instances count as equal when their feature infos
 * do.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor;
using System;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.ConverterConfig
{
    public class AlienMotorDataForConverterConfig : EqualityComparerBase<AlienMotorDataForConverterConfig>, IMotorDataForConverterConfig
    {
        public ActiveFeatureInfo FeatureInfo { get; }

        public AlienMotorDataForConverterConfig(ActiveFeatureInfo featureInfo)
        {
            FeatureInfo = featureInfo;
        }

        /// <summary>
        /// Only RotarySynchronous maps to Synchron; every other Technology value falls through to
        /// Asynchronous.
        /// </summary>
        public MotorTechnology GetMotorTechnology()
        {
            if (FeatureInfo.Technology != Technology.RotarySynchronous)
            {
                return MotorTechnology.Asynchronous;
            }

            return MotorTechnology.Synchron;
        }

        public IMotorDataForConverterConfig Clone()
        {
            // A null FeatureInfo stays null in the copy through the null-conditional call;
            // otherwise the copy gets FeatureInfo's own clone.
            return new AlienMotorDataForConverterConfig(FeatureInfo?.Clone());
        }

        public override bool Equals(object obj)
        {
            if (obj is not AlienMotorDataForConverterConfig speedAdaptedMotorDataForConverterConfig)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Equality depends only on FeatureInfo, matching GetHashCode, which combines just that
            // value.
            if (!FeatureInfo.ObjectsEqual(speedAdaptedMotorDataForConverterConfig.FeatureInfo))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(FeatureInfo);
        }
    }
}
