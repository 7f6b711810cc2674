/*
 * Holds seven power-related validation results for a line module: maximum, regenerative, thermal,
 * utilization and overload checks. The values are fixed at construction. They come from one shared
 * value, from seven explicit arguments, or from named serialization entries. Clone, Equals,
 * GetHashCode and GetObjectData each cover all seven results. LineModuleDimensioningStatus
 * combines six of them into Ok_Power. PowerRequirements carries an instance alongside dimensioning
 * results.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System.Runtime.Serialization;

namespace Shared.Converter.DomainModel.LineModule.Validation
{
    /// <summary>
    /// Implements ISerializable so its values are written and read as named entries that can share
    /// one SerializationInfo with the other status parts.
    /// </summary>
    [Serializable]
    public class DimensioningStatusPower: EqualityComparerBase<DimensioningStatusPower>, ISerializable, ICloneable<DimensioningStatusPower>
    {
        public ValidationResult Ok_LineModule_Power_Thermal_Utilization { get; }
        public ValidationResult Ok_LineModule_Power_Max_Utilization { get; }
        public ValidationResult Ok_LineModule_Power_Thermal { get; }
        public ValidationResult Ok_LineModule_Power_Max { get; }
        public ValidationResult Ok_LineModule_Power_ThermalRegenerative { get; }
        public ValidationResult Ok_LineModule_Power_MaxRegenerative { get; }
        public ValidationResult Ok_LineModule_Power_Overload { get; }

        /// <summary>
        /// Chains to the single-value constructor, so all seven results start as __Uninitialized__.
        /// </summary>
        public DimensioningStatusPower() : this(ValidationResult.__Uninitialized__) { }

        /// <summary>
        /// Assigns the same result to all seven checks. For example, passing some result R gives an
        /// instance where every property equals R.
        /// </summary>
        public DimensioningStatusPower(ValidationResult validationResult)
        {
            this.Ok_LineModule_Power_Max = validationResult;
            this.Ok_LineModule_Power_MaxRegenerative = validationResult;

            this.Ok_LineModule_Power_Thermal = validationResult;
            this.Ok_LineModule_Power_ThermalRegenerative = validationResult;

            this.Ok_LineModule_Power_Max_Utilization = validationResult;
            this.Ok_LineModule_Power_Thermal_Utilization = validationResult;

            this.Ok_LineModule_Power_Overload = validationResult;
        }

        /// <summary>
        /// Like the other status parts, this reads entries by name from a possibly shared
        /// SerializationInfo and skips names it does not own. A property without a matching entry
        /// keeps the default value of ValidationResult.
        /// </summary>
        public DimensioningStatusPower(SerializationInfo info, StreamingContext context)
        {
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                switch (entry.Name)
                {
                    case nameof(Ok_LineModule_Power_Max):
                        this.Ok_LineModule_Power_Max = (ValidationResult)info.GetValue(nameof(Ok_LineModule_Power_Max), this.Ok_LineModule_Power_Max.GetType()) ;
                        break;
                    case nameof(Ok_LineModule_Power_MaxRegenerative):
                        this.Ok_LineModule_Power_MaxRegenerative = (ValidationResult)info.GetValue(nameof(Ok_LineModule_Power_MaxRegenerative), this.Ok_LineModule_Power_MaxRegenerative.GetType()) ;
                        break;
                    case nameof(Ok_LineModule_Power_Thermal):
                        this.Ok_LineModule_Power_Thermal = (ValidationResult)info.GetValue(nameof(Ok_LineModule_Power_Thermal), this.Ok_LineModule_Power_Thermal.GetType()) ;
                        break;
                    case nameof(Ok_LineModule_Power_ThermalRegenerative):
                        this.Ok_LineModule_Power_ThermalRegenerative = (ValidationResult)info.GetValue(nameof(Ok_LineModule_Power_ThermalRegenerative), this.Ok_LineModule_Power_ThermalRegenerative.GetType()) ;
                        break;
                    case nameof(Ok_LineModule_Power_Max_Utilization):
                        this.Ok_LineModule_Power_Max_Utilization = (ValidationResult)info.GetValue(nameof(Ok_LineModule_Power_Max_Utilization), this.Ok_LineModule_Power_Max_Utilization.GetType()) ;
                        break;
                    case nameof(Ok_LineModule_Power_Thermal_Utilization):
                        this.Ok_LineModule_Power_Thermal_Utilization = (ValidationResult)info.GetValue(nameof(Ok_LineModule_Power_Thermal_Utilization), this.Ok_LineModule_Power_Thermal_Utilization.GetType()) ;
                        break;
                    case nameof(Ok_LineModule_Power_Overload):
                        this.Ok_LineModule_Power_Overload = (ValidationResult)info.GetValue(nameof(Ok_LineModule_Power_Overload), this.Ok_LineModule_Power_Overload.GetType()) ;
                        break;
                    // Skips entries written by the base status, derating factors or misc part when
                    // LineModuleDimensioningStatus deserializes everything from one info.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Parameter order is Max, MaxRegenerative, Thermal, ThermalRegenerative, Max_Utilization,
        /// Thermal_Utilization, Overload. This differs from the property declaration order, so
        /// callers and Clone must follow this list, not the declarations.
        /// </summary>
        public DimensioningStatusPower(ValidationResult ok_LineModule_Power_Max, ValidationResult ok_LineModule_Power_MaxRegenerative, ValidationResult ok_LineModule_Power_Thermal, ValidationResult ok_LineModule_Power_ThermalRegenerative, ValidationResult ok_LineModule_Power_Max_Utilization, ValidationResult ok_LineModule_Power_Thermal_Utilization, ValidationResult ok_LineModule_Power_Overload)
        {
            this.Ok_LineModule_Power_Max = ok_LineModule_Power_Max;
            this.Ok_LineModule_Power_MaxRegenerative = ok_LineModule_Power_MaxRegenerative;
            this.Ok_LineModule_Power_Thermal = ok_LineModule_Power_Thermal;
            this.Ok_LineModule_Power_ThermalRegenerative = ok_LineModule_Power_ThermalRegenerative;
            this.Ok_LineModule_Power_Max_Utilization = ok_LineModule_Power_Max_Utilization;
            this.Ok_LineModule_Power_Thermal_Utilization = ok_LineModule_Power_Thermal_Utilization;
            this.Ok_LineModule_Power_Overload = ok_LineModule_Power_Overload;
        }

        /// <summary>
        /// Virtual so a subclass can add entries. It writes all seven results into the given info,
        /// keyed by property name.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info is null)
            {
                throw new ArgumentNullException(nameof(info), $"serialization info is null");
            }
            // Each value is recorded with its runtime type obtained from GetType(), and the keys
            // match the nameof cases in the deserialization constructor.
            info.AddValue(nameof(Ok_LineModule_Power_Max), Ok_LineModule_Power_Max, this.Ok_LineModule_Power_Max.GetType());
            info.AddValue(nameof(Ok_LineModule_Power_MaxRegenerative), Ok_LineModule_Power_MaxRegenerative, this.Ok_LineModule_Power_MaxRegenerative.GetType());
            info.AddValue(nameof(Ok_LineModule_Power_Thermal), Ok_LineModule_Power_Thermal, this.Ok_LineModule_Power_Thermal.GetType());
            info.AddValue(nameof(Ok_LineModule_Power_ThermalRegenerative), Ok_LineModule_Power_ThermalRegenerative, this.Ok_LineModule_Power_ThermalRegenerative.GetType());
            info.AddValue(nameof(Ok_LineModule_Power_Max_Utilization), Ok_LineModule_Power_Max_Utilization, this.Ok_LineModule_Power_Max_Utilization.GetType());
            info.AddValue(nameof(Ok_LineModule_Power_Thermal_Utilization), Ok_LineModule_Power_Thermal_Utilization, this.Ok_LineModule_Power_Thermal_Utilization.GetType());
            info.AddValue(nameof(Ok_LineModule_Power_Overload), Ok_LineModule_Power_Overload, this.Ok_LineModule_Power_Overload.GetType());
        }

        /// <summary>
        /// The type check also rejects null, since an is-pattern never matches null. The reference
        /// check then lets an instance compare equal to itself without checking any properties.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is not DimensioningStatusPower other)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Compares the seven results one at a time with Equals and returns false at the first
            // difference.
            if (!Ok_LineModule_Power_Max.Equals(other.Ok_LineModule_Power_Max))
            {
                return false;
            }

            if (!Ok_LineModule_Power_MaxRegenerative.Equals(other.Ok_LineModule_Power_MaxRegenerative))
            {
                return false;
            }

            if (!Ok_LineModule_Power_Thermal.Equals(other.Ok_LineModule_Power_Thermal))
            {
                return false;
            }

            if (!Ok_LineModule_Power_ThermalRegenerative.Equals(other.Ok_LineModule_Power_ThermalRegenerative))
            {
                return false;
            }

            if (!Ok_LineModule_Power_Max_Utilization.Equals(other.Ok_LineModule_Power_Max_Utilization))
            {
                return false;
            }

            if (!Ok_LineModule_Power_Thermal_Utilization.Equals(other.Ok_LineModule_Power_Thermal_Utilization))
            {
                return false;
            }

            if (!Ok_LineModule_Power_Overload.Equals(other.Ok_LineModule_Power_Overload))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Seven values fit within HashCode.Combine's eight-argument limit. It combines the same
        /// seven results Equals compares, keeping equal instances at equal hashes.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Ok_LineModule_Power_Max, Ok_LineModule_Power_MaxRegenerative, Ok_LineModule_Power_Thermal, Ok_LineModule_Power_ThermalRegenerative, Ok_LineModule_Power_Max_Utilization, Ok_LineModule_Power_Thermal_Utilization, Ok_LineModule_Power_Overload);

        /// <summary>
        /// Passes the values in the seven-argument constructor's parameter order.
        /// </summary>
        public DimensioningStatusPower Clone() => new DimensioningStatusPower(this.Ok_LineModule_Power_Max, this.Ok_LineModule_Power_MaxRegenerative, this.Ok_LineModule_Power_Thermal, this.Ok_LineModule_Power_ThermalRegenerative, this.Ok_LineModule_Power_Max_Utilization, this.Ok_LineModule_Power_Thermal_Utilization, this.Ok_LineModule_Power_Overload);
    }
}
