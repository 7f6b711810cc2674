namespace Shared.DCLink.ApplicationServices.SS_GetPowerGroupData
{
    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using Shared.DCLink.DomainModel;
    using System;

    /// <summary>
    /// Wrapper for input data.
    /// </summary>
    public class PowerGroupAxisInfoInput : EqualityComparerBase<PowerGroupAxisInfoInput>, ICloneable<PowerGroupAxisInfoInput>
    {
        /// <summary>
        /// Gets the axis name for display purpose.
        /// </summary>
        public string AxisName { get; }

        /// <summary>
        /// Gets the <see cref="PowerData"/>.
        /// </summary>
        public PowerData PowerData { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PowerGroupAxisInfoInput" /> class.
        /// </summary>
        /// <param name="axisName">Name of the axis.</param>
        /// <param name="powerData">The power data.</param>
        public PowerGroupAxisInfoInput(string axisName, PowerData powerData)
        {
            AxisName = axisName;
            PowerData = powerData;
        }

        /// <inheritdoc cref="ICloneable{T}"/>
        public PowerGroupAxisInfoInput Clone()
        {
            // The name string is shared, while power data is cloned so that changing the copy
            // leaves this instance unchanged.
            return new PowerGroupAxisInfoInput(
                AxisName,
                PowerData.CloneSafe());
        }

        /// <inheritdoc />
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

            if (obj is not PowerGroupAxisInfoInput other)
            {
                return false;
            }

            // Axis names are compared ordinally and case-sensitively, and power data through a
            // null-tolerant object comparison.
            return AxisName == other.AxisName &&
                   PowerData.ObjectsEqual(other.PowerData);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the PowerData reference's own hash, which matches Equals only if PowerData
            // overrides GetHashCode in line with its equality.
            return HashCode.Combine(AxisName, PowerData);
        }
    }
}
