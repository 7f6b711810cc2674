/*
 * Pairs a friction flag with a list of load points and gives the pair value semantics. Clone
 * rebuilds each point through the LoadPoint constructor into a fresh list, so the copy holds a new
 * list and new point objects. Equality compares the flag and the two lists element by element, and
 * the hash mixes the flag with a hash over the whole sequence.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Siemens.Sizer.Significance;
namespace Shared.Load.DomainModel.LoadCycle.DomainObjects
{
    public sealed class CalculatedLoadPoints : ICalculatedLoadPoints, ICloneable<ICalculatedLoadPoints>, ICloneable<CalculatedLoadPoints>, IEquatable<CalculatedLoadPoints>
    {
        public bool FrictionInBreak { get; set; }
        public LoadPointList LoadPoints { get; set; }

        public CalculatedLoadPoints(bool frictionInBreak, LoadPointList loadPoints)
        {
            FrictionInBreak = frictionInBreak;
            LoadPoints = loadPoints;
        }


        public CalculatedLoadPoints Clone()
        {
            // Sized to the source count; LoadPoints must not be null here, because reading Count
            // on null throws.
            LoadPointList arr = new LoadPointList(LoadPoints.Count);
            foreach (var lp in LoadPoints)
            {
                arr.Add(new LoadPoint(lp.Speed, lp.Torque, lp.Acceleration, lp.TorqueGravityRegenerative, lp.TorqueFrictionRegenerative,
                    lp.TorqueGravityWithoutEfficiency, lp.TorqueFrictionWithoutEfficiency, lp.TotalEfficiency, lp.Inertia, lp.PauseType,
                    lp.MovementIndex));
            }
            return new CalculatedLoadPoints(FrictionInBreak, arr);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(FrictionInBreak, LoadPoints.GetEnumerableHashCode());
        }

        /// <summary>
        /// The interface clone forwards to the typed clone, so both return the same kind of copy.
        /// </summary>
        ICalculatedLoadPoints ICloneable<ICalculatedLoadPoints>.Clone()
        {
            return Clone();
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as CalculatedLoadPoints);
        }

        public bool Equals(CalculatedLoadPoints? other)
        {
            if (other == null)
                return false;
            return FrictionInBreak.Equals(other.FrictionInBreak) &&
                LoadPoints.SequenceEqualSafe(other.LoadPoints);
        }
    }
}
