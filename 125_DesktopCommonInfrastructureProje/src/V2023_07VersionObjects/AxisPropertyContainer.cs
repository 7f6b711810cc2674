using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.ProjectMigration.CTVersionObjects;
using Shared.CE.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects
{
    /// <summary>
    /// Property container of an axis.
    /// </summary>
    public class AxisPropertyContainer: PropertyContainer, IEquatable<AxisPropertyContainer>, ICloneable<AxisPropertyContainer>
    {
        /// <summary>
        /// Used control method for the calculation.
        /// </summary>
        public ControlMethod ControlMethod { get; set; }

        /// <summary>
        /// Selected PerformanceLevel.
        /// </summary>
        public PerformanceLevel Performance { get; set; }

        /// <summary>
        /// Type of the Axis (Linear or Rotary).
        /// </summary>
        public AxisType AxisType { get; set; }

        /// <summary>
        /// The function module container.
        /// </summary>
        public FunctionModuleContainer FunctionModules { get; set; }

        /// <summary>
        /// The sampling time of the control unit.
        /// </summary>
        public double SamplingTime { get; set; }

        #region ICloneable<AxisPropertyContainer> Members

        /// <summary>
        /// Makes a deep copy (IClonable) of itself.
        /// Attention no events are copied.
        /// </summary>
        /// <returns>copy of itself</returns>
        public AxisPropertyContainer Clone()
        {
            // string.Clone returns the same reference, which is harmless because strings are
            // immutable. It still throws NullReferenceException when ItemId is null.
            // FunctionModules may be null and stays null in the copy.
            return new AxisPropertyContainer
            {
                ItemId = (string)this.ItemId.Clone(),
                ControlMethod = ControlMethod,
                Performance = Performance,
                AxisType = AxisType,
                FunctionModules = this.FunctionModules?.Clone(),
                SamplingTime = SamplingTime
            };
        }

        #endregion

        #region IEquatable Methods

        /// <summary>
        /// EqualityComparer.Default treats two null FunctionModules as equal and otherwise uses the
        /// container's own Equals. object.Equals on the double SamplingTime makes NaN equal to NaN.
        /// </summary>
        public bool Equals(AxisPropertyContainer other)
        {
            return other is not null && this.ItemId == other.ItemId &&
                   this.ControlMethod == other.ControlMethod &&
                   this.Performance == other.Performance &&
                   this.AxisType == other.AxisType &&
                   EqualityComparer<FunctionModuleContainer>.Default.Equals(this.FunctionModules, other.FunctionModules) &&
                   Equals(this.SamplingTime, other.SamplingTime);
        }

        /// <summary>
        /// Anything that is not an AxisPropertyContainer gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as AxisPropertyContainer);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(
                           base.GetHashCode(),
                           this.ControlMethod,
                           this.Performance,
                           this.FunctionModules,
                           this.SamplingTime);
        }
        #endregion
    }
}
