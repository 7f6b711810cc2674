/*
 * Holds one immutable set of linear-motor dimensioning choices: cooling method, precision cooler,
 * maximum traversing distance, secondary section configuration, heatsink profiles and air gap. All
 * six properties are get-only and are set in the constructor. A change is made through a
 * CreateFrom method, which copies the other five values into a new instance and leaves the
 * original as it was. Equals compares the fields one by one, using the imported Double.IsEqual
 * helper for the two nullable doubles, and GetHashCode combines the same six values.
 */
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Double = Siemens.Sizer.Significance.Compare.Double;
using System;
using Shared.Motor.DomainModel.Enums;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.LinearMotor
{
    /// <summary>
    /// Class for storing the selected dimensioning specifications of a linear motor.
    /// </summary>
    public class LinearMotorDimSpecs : EqualityComparerBase<LinearMotorDimSpecs>, ICloneable<LinearMotorDimSpecs>
    {
        /// <summary>
        /// Selected cooling method.
        /// </summary>
        public CoolingMethodLinearMotor CoolingMethod { get; }

        /// <summary>
        /// Selected precision cooler needed.
        /// </summary>
        public bool PrecisionCoolerNeeded { get; }

        /// <summary>
        /// Selected traversing distance.
        /// </summary>
        public double? MaxTraversingDistance { get; }

        /// <summary>
        /// Selected section configuration.
        /// </summary>
        public SecondarySectionConfiguration SecondarySectionConfig { get; }

        /// <summary>
        /// Selected heatsink profile needed.
        /// </summary>
        public bool HeatsinkProfilesNeeded { get; }

        /// <summary>
        /// air gap of the linear motor.
        /// </summary>
        public double? AirGap { get; }

        /// <summary>
        /// Json.NET fills these get-only properties only through this constructor, matching
        /// parameters to JSON properties by name, so renaming a parameter away from its property
        /// name leaves that value at its default after deserialization.
        /// </summary>
        [JsonConstructor]
        public LinearMotorDimSpecs(CoolingMethodLinearMotor coolingMethod, bool precisionCoolerNeeded, double? maxTraversingDistance,
                                    SecondarySectionConfiguration secondarySectionConfig, bool heatsinkProfilesNeeded,
                                    double? airGap)
        {
            CoolingMethod = coolingMethod;
            PrecisionCoolerNeeded = precisionCoolerNeeded;
            MaxTraversingDistance = maxTraversingDistance;
            SecondarySectionConfig = secondarySectionConfig;
            HeatsinkProfilesNeeded = heatsinkProfilesNeeded;
            AirGap = airGap;
        }

        /// <summary>
        /// Builds a new instance from the same six current values; the result is equal to this one
        /// under Equals.
        /// </summary>
        public LinearMotorDimSpecs Clone()
        {
            return new(CoolingMethod, PrecisionCoolerNeeded, MaxTraversingDistance, SecondarySectionConfig, HeatsinkProfilesNeeded, AirGap);
        }

        /// <summary>
        /// Sets two values at once: the new cooling method and the precision-cooler flag that goes
        /// with it. The other four values are copied, so switching cooling method without also
        /// passing a precision-cooler value is not possible through this method.
        /// </summary>
        public LinearMotorDimSpecs CreateFromCoolingMethod(CoolingMethodLinearMotor value, bool precisionCoolerNeeded)
        {
            return new(value, precisionCoolerNeeded, MaxTraversingDistance, SecondarySectionConfig, HeatsinkProfilesNeeded, AirGap);
        }

        public LinearMotorDimSpecs CreateFromPrecisionCoolerNeeded(bool value)
        {
            return new(CoolingMethod, value, MaxTraversingDistance, SecondarySectionConfig, HeatsinkProfilesNeeded, AirGap);
        }

        /// <summary>
        /// A null argument passes straight through, so this can also clear the traversing distance.
        /// </summary>
        public LinearMotorDimSpecs CreateFromMaxTraversingDistance(double? value)
        {
            return new(CoolingMethod, PrecisionCoolerNeeded, value, SecondarySectionConfig, HeatsinkProfilesNeeded, AirGap);
        }

        public LinearMotorDimSpecs CreateFromSecondarySectionConfig(SecondarySectionConfiguration value)
        {
            return new(CoolingMethod, PrecisionCoolerNeeded, MaxTraversingDistance, value, HeatsinkProfilesNeeded, AirGap);
        }

        public LinearMotorDimSpecs CreateFromHeatsinkProfilesNeeded(bool value)
        {
            return new(CoolingMethod, PrecisionCoolerNeeded, MaxTraversingDistance, SecondarySectionConfig, value, AirGap);
        }

        public LinearMotorDimSpecs CreateFromAirGap(double? value)
        {
            return new(CoolingMethod, PrecisionCoolerNeeded, MaxTraversingDistance, SecondarySectionConfig, HeatsinkProfilesNeeded, value);
        }

        /// <summary>
        /// Returns false on the first differing field, in the same order as the constructor
        /// parameters. A null or foreign-typed obj fails the pattern match and returns false.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj is not LinearMotorDimSpecs other)
            {
                return false;
            }
            if (CoolingMethod != other.CoolingMethod)
            {
                return false;
            }
            if (PrecisionCoolerNeeded != other.PrecisionCoolerNeeded)
            {
                return false;
            }
            // The nullable distances go through the imported Double.IsEqual helper rather than !=,
            // so the helper decides how two values compare and how null is treated.
            if (!Double.IsEqual(MaxTraversingDistance, other.MaxTraversingDistance))
            {
                return false;
            }
            if (SecondarySectionConfig != other.SecondarySectionConfig)
            {
                return false;
            }
            if (HeatsinkProfilesNeeded != other.HeatsinkProfilesNeeded)
            {
                return false;
            }
            if (!Double.IsEqual(AirGap, other.AirGap))
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Hashes the same six values that Equals compares, in the same order.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(CoolingMethod,
                                    PrecisionCoolerNeeded,
                                    MaxTraversingDistance,
                                    SecondarySectionConfig,
                                    HeatsinkProfilesNeeded,
                                    AirGap);
        }
    }
}
