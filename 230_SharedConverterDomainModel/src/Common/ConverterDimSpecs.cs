/*
 * Holds two switches telling the dimensioning whether to consider IGBT low output frequency and
 * IGBT service life, both off by default. The class supports custom serialization: GetObjectData
 * writes both flags under their property names and the protected constructor reads them back under
 * the same names. Equals, GetHashCode and Clone each cover both flags.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Shared.Converter.DomainModel.Common
{
    /// <summary>
    /// Container class for all converter specims that are identical for all converters.
    ///
    /// Calculation results are not stored in this class.
    /// </summary>
    [Serializable]
    public class ConverterDimSpecs : EqualityComparerBase<ConverterDimSpecs>, ICloneable<ConverterDimSpecs>, ISerializable
    {
        #region Properties

        /// <summary>
        /// These setters are public while GetHashCode uses both values, so changing one alters the
        /// hash of an instance already stored in a hashed collection.
        /// </summary>
        public bool ConsiderIGBTLowOutputFrequency { get; set; }
        public bool ConsiderIGBTServiceLife { get; set; }

        #endregion Properties

        #region Constructor

        public ConverterDimSpecs()
        {
            ConsiderIGBTLowOutputFrequency = false;
            ConsiderIGBTServiceLife = false;
        }

        public ConverterDimSpecs(bool considerIgbtLowOutputFrequency, bool considerIgbtServiceLife)
        {
            ConsiderIGBTLowOutputFrequency = considerIgbtLowOutputFrequency;
            ConsiderIGBTServiceLife = considerIgbtServiceLife;
        }

        /// <summary>
        /// Deserialisation constructor
        /// </summary>
        protected ConverterDimSpecs(SerializationInfo info, StreamingContext context)
        {
            ArgumentNullException.ThrowIfNull(info, nameof(info));

            // GetBoolean throws a SerializationException when a key is missing, so data written
            // without both entries cannot be read.
            ConsiderIGBTLowOutputFrequency = info.GetBoolean(nameof(ConsiderIGBTLowOutputFrequency));
            ConsiderIGBTServiceLife = info.GetBoolean(nameof(ConsiderIGBTServiceLife));
        }

        #endregion Constructor

        #region Overrides

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is ConverterDimSpecs otherConverterDimSpecs)
            {
                return this.ConsiderIGBTLowOutputFrequency.Equals(otherConverterDimSpecs.ConsiderIGBTLowOutputFrequency) &&
                    this.ConsiderIGBTServiceLife.Equals(otherConverterDimSpecs.ConsiderIGBTServiceLife);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ConsiderIGBTLowOutputFrequency, ConsiderIGBTServiceLife);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ArgumentNullException.ThrowIfNull(info, nameof(info));

            // Keys come from nameof, so renaming a property changes the key written here and read
            // by the deserialization constructor, and data stored under the old name no longer
            // loads. The method is virtual so subclasses can add their own values.
            info.AddValue(nameof(ConsiderIGBTLowOutputFrequency), ConsiderIGBTLowOutputFrequency);
            info.AddValue(nameof(ConsiderIGBTServiceLife), ConsiderIGBTServiceLife);
        }

        #endregion Overrides

        #region Functions

        public ConverterDimSpecs Clone()
        {
            return new ConverterDimSpecs(ConsiderIGBTLowOutputFrequency, ConsiderIGBTServiceLife);
        }

        #endregion Functions
    }
}
