/*
 * Holds one immutable set of site conditions: altitude in meters, ambient temperature in degrees
 * Celsius, and a fractional coolant temperature in degrees Celsius. Json.NET builds it through the
 * marked constructor, so its parameter names must keep matching the JSON property names. Clone and
 * Equals work over the same three values, with the coolant temperature compared through the
 * Significance Double helper rather than with ==.
 */
using Newtonsoft.Json;
using Siemens.Sizer.Significance.Compare;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons
{
    public class AmbientConditions : EqualityComparerBase<AmbientConditions>, ICloneable<AmbientConditions>
    {
        /// <summary>
        /// Json.NET matches these parameter names to JSON properties, so renaming a parameter
        /// changes which JSON field feeds it.
        /// </summary>
        [JsonConstructor]
        public AmbientConditions(int installationAltitude, int ambientTemperature, double coolantTemperature)
        {
            InstallationAltitude = installationAltitude;
            AmbientTemperature = ambientTemperature;
            CoolantTemperature = coolantTemperature;
            
        }

        /// <summary>
        /// Unit - meter - m.
        /// </summary>
        public int InstallationAltitude { get; }

        /// <summary>
        /// Unit - degree Celsius - °C
        /// </summary>
        public int AmbientTemperature { get; }

        /// <summary>
        /// Unit - degree Celsius - °C
        /// </summary>
        public double CoolantTemperature { get; }

        public AmbientConditions Clone()
        {
            return new AmbientConditions(InstallationAltitude, AmbientTemperature, CoolantTemperature);
        }

        /// <summary>
        /// The integer fields must match exactly, while the double coolant temperature goes through
        /// Double.IsEqual; null and non-AmbientConditions arguments give false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this == obj)
                return true;

            if (!(obj is AmbientConditions ambientConditions))
                return false;
            
            return InstallationAltitude == ambientConditions.InstallationAltitude 
                   && AmbientTemperature == ambientConditions.AmbientTemperature 
                   && Double.IsEqual(CoolantTemperature, ambientConditions.CoolantTemperature);
        }

        /// <summary>
        /// All three values feed the hash, including the raw coolant temperature double.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(InstallationAltitude, AmbientTemperature, CoolantTemperature);
        }
    }
}
