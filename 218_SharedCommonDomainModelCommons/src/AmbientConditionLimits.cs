/*
 * Holds two integer upper limits, ambient temperature in degrees Celsius and installation altitude
 * in meters, as an immutable value object. Clone copies both numbers into a new instance. Equals
 * and GetHashCode give it value semantics over exactly these two fields.
 */
using Newtonsoft.Json;
using Siemens.Sizer.Significance.Compare;
using System;

namespace Shared.Common.DomainModel.Commons
{
    public class AmbientConditionLimits : EqualityComparerBase<AmbientConditionLimits>, ICloneable<AmbientConditionLimits>
    {
        public int AmbientTemperatureLimit { get; }
        public int InstallationAltitudeLimit { get; }

        /// <summary>
        /// Initialization of ambient condition limits
        /// </summary>
        /// <param name="ambientTemperatureLimit">Unit degree Celsius</param>
        /// <param name="installationAltitudeLimit">Unit meter</param>
        public AmbientConditionLimits(int ambientTemperatureLimit, int installationAltitudeLimit) 
        {
            AmbientTemperatureLimit = ambientTemperatureLimit;
            InstallationAltitudeLimit = installationAltitudeLimit;
        }


        public AmbientConditionLimits Clone()
        {
            return new AmbientConditionLimits(AmbientTemperatureLimit, InstallationAltitudeLimit);
        }

        /// <summary>
        /// Two instances are equal only when both limits match exactly; the same instance returns
        /// true at once, and any object that is not an AmbientConditionLimits, including null,
        /// returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            if (!(obj is AmbientConditionLimits ambientConditionLimits))
                return false;

            if (InstallationAltitudeLimit != ambientConditionLimits.InstallationAltitudeLimit)
                return false;

            if (AmbientTemperatureLimit != ambientConditionLimits.AmbientTemperatureLimit)
                return false;

            return true;
        }

        /// <summary>
        /// The hash is the plain sum of both limits, since an int hashes to its own value, so (40,
        /// 1000) gives 1040, and so does (1000, 40); equal objects still always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 0;

            hashCode += InstallationAltitudeLimit.GetHashCode();
            hashCode += AmbientTemperatureLimit.GetHashCode();

            return hashCode;
        }
    }
}
