/*
 * Holds an axis's control method, performance level, function modules and axis type, and derives a
 * sampling time in microseconds from the first two. The sampling time is recomputed on every read
 * and excluded from JSON, so it always follows the current property values. Clone copies fields
 * one by one. Equality and hashing both read SamplingTime, so they throw whenever that calculation
 * throws.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.CE.DomainModel;
using Siemens.Sizer.Significance;

//Version.Added: 2025.02.
//Version.PreviousVersion: 2023.08.

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_08VersionObjects
{
    /// <summary>Contains axis properties which are used only within Sizer</summary>
    public class AxisPropertyContainer : PropertyContainer, IEquatable<AxisPropertyContainer>
        , ICloneable<AxisPropertyContainer>
    {
        public CTVersionObjects.ControlMethod ControlMethod { get; set; }
        public PerformanceLevel Performance { get; set; }
        public FunctionModuleContainer FunctionModules { get; set; }
        /// <summary>
        /// Each get runs CalculateSamplingTime, which throws ArgumentException when ControlMethod
        /// is UNKNOWN or Performance is none of the five handled levels.
        /// </summary>
        [JsonIgnore]
        public double SamplingTime => this.CalculateSamplingTime();
        public AxisType AxisType { get; set; }


        public AxisPropertyContainer Clone()
        {
            // ItemId goes through string.Clone and FunctionModules through its own Clone, with a
            // null container staying null; enum values are copied directly, and a null ItemId
            // throws here.
            return new AxisPropertyContainer
            {
                ItemId = (string)this.ItemId.Clone(),
                ControlMethod = this.ControlMethod,
                Performance = this.Performance,
                FunctionModules = this.FunctionModules?.Clone(),
                AxisType = this.AxisType,
            };
        }

        /// <summary>
        /// Calculates the sampling time for the associated DC-link
        /// </summary>
        /// <returns>sampling time in microseconds</returns>
        private double CalculateSamplingTime()
        {
            // This check runs before the switch, so UNKNOWN is rejected even for Expert, High and
            // Xlow, whose times do not depend on the control method.
            if (this.ControlMethod == CTVersionObjects.ControlMethod.UNKNOWN)
            {
                throw new ArgumentException("Unknown is not a valid option here for ControlMethod");
            }
            double samplingTime;
            // Times in microseconds: Expert 62.5, Medium 125 with SC else 250, High 250, Low
            // 250 with SC else 500, Xlow 500.
            switch (this.Performance)
            {
                case PerformanceLevel.Expert:
                    samplingTime = 62.5;
                    break;
                case PerformanceLevel.Medium:
                    samplingTime = AxisPropertyContainer.GetMediumValue(this.ControlMethod);
                    break;
                case PerformanceLevel.High:
                    samplingTime = 250;
                    break;
                case PerformanceLevel.Low:
                    // Low is resolved by GetXLowValue, not by the Xlow branch below, so Low with
                    // SC gives 250, while Xlow gives 500 for any method.
                    samplingTime = AxisPropertyContainer.GetXLowValue(this.ControlMethod);
                    break;
                case PerformanceLevel.Xlow:
                    samplingTime = 500;
                    break;
                default:
                    throw new ArgumentException("Unknown value for Performance");
            }
            return samplingTime;
        }

        private static double GetXLowValue(CTVersionObjects.ControlMethod controlMethod)
        {
            return controlMethod == CTVersionObjects.ControlMethod.SC ? 250 : 500;
        }

        private static double GetMediumValue(CTVersionObjects.ControlMethod controlMethod)
        {
            return controlMethod == CTVersionObjects.ControlMethod.SC ? 125 : 250;
        }










        /// <summary>
        /// Fields are compared in order, with FunctionModules going through its default comparer;
        /// because &amp;&amp; short-circuits, SamplingTime is read only after all other fields
        /// match, and it then throws if either side has an UNKNOWN control method.
        /// </summary>
        public bool Equals(AxisPropertyContainer other)
        {
            return other != null &&
                   ItemId == other.ItemId &&
                   ControlMethod == other.ControlMethod &&
                   Performance == other.Performance &&
                   AxisType == other.AxisType &&
                   EqualityComparer<FunctionModuleContainer>.Default.Equals(
                       FunctionModules, other.FunctionModules) &&
                   Equals(SamplingTime, other.SamplingTime)
                ;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AxisPropertyContainer);
        }

        /// <summary>
        /// Mixes the base hash with control method, performance, function modules and the computed
        /// sampling time, so hashing throws under the same conditions as reading SamplingTime.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), ControlMethod
                , Performance, FunctionModules, SamplingTime);
        }
    }
}
