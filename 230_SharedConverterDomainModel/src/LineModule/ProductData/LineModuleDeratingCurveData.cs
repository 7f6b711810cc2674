/*
 * Groups four derating curves for a line module: a three-dimensional ambient-condition current
 * factor and three two-dimensional power-factor curves. It implements IEquatable directly, so
 * Equals(object) performs the null, reference and type checks and then hands off to the typed
 * Equals. The typed Equals compares each curve with ObjectsEqual. Clone copies each curve through
 * its own Clone and keeps null curves null.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.Converter.DomainModel.LineModule.ProductData
{
    public class LineModuleDeratingCurveData: IEquatable<LineModuleDeratingCurveData>, ICloneable<LineModuleDeratingCurveData>
    {
        public CurveData3D AmbientConditionFactorCurrent { get; }

        public CurveData2D RatedPowerFactorVoltage { get; }

        public CurveData2D MaxPowerFactorVoltage { get; }

        /// <summary>
        /// Set from the constructor parameter powerFactorParallelLineModule; the property name is
        /// spelled differently from that parameter.
        /// </summary>
        public CurveData2D PowerFactorPallelLineModule { get; }

        public LineModuleDeratingCurveData(
            CurveData3D ambientConditionFactorCurrent,
            CurveData2D ratedPowerFactorVoltage,
            CurveData2D maxPowerFactorVoltage, 
            CurveData2D powerFactorParallelLineModule)
        {
            AmbientConditionFactorCurrent = ambientConditionFactorCurrent;
            RatedPowerFactorVoltage = ratedPowerFactorVoltage;
            MaxPowerFactorVoltage = maxPowerFactorVoltage;
            PowerFactorPallelLineModule = powerFactorParallelLineModule;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not LineModuleDeratingCurveData other)
            {
                return false;
            }
            // Calls the IEquatable overload, because other is now statically typed as
            // LineModuleDeratingCurveData.
            return Equals(other);
        }

        public bool Equals(LineModuleDeratingCurveData other)
        {
            // The typed overload repeats the null check because it can be called directly, but it
            // has no reference shortcut.
            if (other == null)
            {
                return false;
            }

            return
                AmbientConditionFactorCurrent.ObjectsEqual(other.AmbientConditionFactorCurrent) &&
                RatedPowerFactorVoltage.ObjectsEqual(other.RatedPowerFactorVoltage) &&
                MaxPowerFactorVoltage.ObjectsEqual(other.MaxPowerFactorVoltage) &&
                PowerFactorPallelLineModule.ObjectsEqual(other.PowerFactorPallelLineModule)
            ;
        }

        public override int GetHashCode()
        {
            // Hashes the four curve objects in constructor order.
            return HashCode.Combine(AmbientConditionFactorCurrent, RatedPowerFactorVoltage, MaxPowerFactorVoltage, PowerFactorPallelLineModule);
        }

        public LineModuleDeratingCurveData Clone()
        {
            return new LineModuleDeratingCurveData(
                AmbientConditionFactorCurrent?.Clone(),
                RatedPowerFactorVoltage?.Clone(),
                MaxPowerFactorVoltage?.Clone(),
                PowerFactorPallelLineModule?.Clone());
        }
    }
}
