/*
 * Keeps three parallel per-section lists: average speed, effective load and a load-off flag. Count
 * is taken from the two numeric lists only. Clone copies index by index up to that count, while
 * equality and hashing walk all three lists in full.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects
{
    [Serializable]
    public class DiscretizedSections : IDiscretizedSections, ICloneable<IDiscretizedSections>, IEquatable<DiscretizedSections>
    {
        #region Properties

        public List<double> AverageWorkSpeed { get; set; }

        public List<double> EffectiveWorkLoad { get; set; }

        public List<bool> IsWorkLoadOff { get; set; }

        public IDiscretizedSections Clone()
        {
            // Pre-sized to Count. Entries past Count are dropped, and IsWorkLoadOff must hold at
            // least Count items or its indexer throws ArgumentOutOfRangeException; for lists of 5,
            // 4 and 6 items the copy holds 4 of each.
            var discretedSections = new DiscretizedSections(Count);
            for (var i = 0; i < Count; i++)
            {
                discretedSections.AverageWorkSpeed.Add(AverageWorkSpeed[i]);
                discretedSections.EffectiveWorkLoad.Add(EffectiveWorkLoad[i]);
                discretedSections.IsWorkLoadOff.Add(IsWorkLoadOff[i]);
            }

            return discretedSections;
        }
        #endregion
        #region Constructors
        public DiscretizedSections()
        {
            AverageWorkSpeed = new List<double>();
            EffectiveWorkLoad = new List<double>();
            IsWorkLoadOff = new List<bool>();
        }

        public DiscretizedSections(int capacity)
        {
            AverageWorkSpeed = new List<double>(capacity);
            EffectiveWorkLoad = new List<double>(capacity);
            IsWorkLoadOff = new List<bool>(capacity);
        }
        #endregion
        #region Functions
        public int Count
        {
            get
            {
                // IsWorkLoadOff does not limit the count: 5 speeds and 4 loads give 4, whatever
                // the flag list holds.
                return Math.Min(AverageWorkSpeed.Count, EffectiveWorkLoad.Count);
            }
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as DiscretizedSections);
        }

        public bool Equals(DiscretizedSections? other)
        {
            if (other == null)
                return false;

            // Compares the full lists, including entries beyond Count, so an instance and its
            // clone are unequal when the source lists differ in length.
            return AverageWorkSpeed.SequenceEqualSafe(other.AverageWorkSpeed) &&
                   EffectiveWorkLoad.SequenceEqualSafe(other.EffectiveWorkLoad) && 
                   IsWorkLoadOff.SequenceEqualSafe(other.IsWorkLoadOff);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(AverageWorkSpeed.GetEnumerableHashCode(), 
                EffectiveWorkLoad.GetEnumerableHashCode(),
                IsWorkLoadOff.GetEnumerableHashCode());
        }
        #endregion
    }
}
