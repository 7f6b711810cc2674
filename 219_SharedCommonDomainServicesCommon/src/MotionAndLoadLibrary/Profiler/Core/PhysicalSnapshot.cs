/*
 * Holds one value per Physical quantity at a single instant. The values are either sampled from a
 * dynamics object at a given time or all set to one initial value. Reads go through the indexer,
 * which throws on a missing key, or through GetValue, which returns NaN instead. Writes through
 * the public indexer store the value and then raise Changed. Most IDictionary members are
 * explicit: Add, Remove and Clear throw NotSupportedException and IsReadOnly reports true, while
 * the indexer can still overwrite or add entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;


namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core
{
    class PhysicalSnapshot : IDictionary<Physical, double>
    {
        public event EventHandler Changed;

        private Dictionary<Physical, double> pool = new Dictionary<Physical, double>();

        public PhysicalSnapshot(IPhysicalDynamics dynamics, double time)
        {
            foreach (var physical in dynamics.Physicals)
            {
                // Each quantity's curve is evaluated at the given time and passed through
                // SnapToZero before it is stored; a repeated physical in dynamics.Physicals makes
                // Dictionary.Add throw.
                pool.Add(physical, dynamics[physical].GetY(time).SnapToZero());
            }

            // Time is written through pool's indexer rather than Add, so it replaces any Time
            // entry added in the loop or adds one, and no Changed event fires during construction.
            pool[Physical.Time] =  time.SnapToZero();
        }

        public PhysicalSnapshot(IEnumerable<Physical> physicals, double initialValue)
        {
            foreach (Physical physical in physicals)
            {
                // A repeated physical in the sequence makes Add throw ArgumentException.
                pool.Add(physical, initialValue);
            }
        }

        ICollection<Physical> IDictionary<Physical, double>.Keys
        {
            get { return pool.Keys; }
        }

        ICollection<double> IDictionary<Physical, double>.Values
        {
            get { return pool.Values; }
        }

        int ICollection<KeyValuePair<Physical, double>>.Count
        {
            get { return pool.Count; }
        }

        bool ICollection<KeyValuePair<Physical, double>>.IsReadOnly
        {
            get { return true; }
        }

        public double this[Physical key]
        {
            get
            {
                return pool[key];
            }
            set
            {
                // No comparison with the old value is made, so writing the same value again still
                // raises Changed.
                pool[key] = value;
                FireChange();
            }
        }

        public double GetValue(Physical physical)
        {
            double val;

            if (pool.TryGetValue(physical, out val))
            {
                return val;
            }

            // NaN marks a quantity absent from this snapshot, where the indexer would throw
            // KeyNotFoundException.
            return double.NaN;
        }

        void IDictionary<Physical, double>.Add(Physical key, double value)
        {
            throw new NotSupportedException();
        }

        bool IDictionary<Physical, double>.ContainsKey(Physical key)
        {
            return pool.ContainsKey(key);
        }

        bool IDictionary<Physical, double>.Remove(Physical key)
        {
            throw new NotSupportedException();
        }

        bool IDictionary<Physical, double>.TryGetValue(Physical key, out double value)
        {
            return pool.TryGetValue(key, out value);
        }

        void ICollection<KeyValuePair<Physical, double>>.Add(KeyValuePair<Physical, double> item)
        {
            throw new NotSupportedException();
        }

        void ICollection<KeyValuePair<Physical, double>>.Clear()
        {
            throw new NotSupportedException();
        }
        bool ICollection<KeyValuePair<Physical, double>>.Contains(KeyValuePair<Physical, double> item)
        {
            return ((ICollection<KeyValuePair<Physical, double>>)pool).Contains(item);
        }

        void ICollection<KeyValuePair<Physical, double>>.CopyTo(KeyValuePair<Physical, double>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<Physical, double>>)pool).CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<Physical, double>>.Remove(KeyValuePair<Physical, double> item)
        {
            throw new NotSupportedException();
        }

        IEnumerator<KeyValuePair<Physical, double>> IEnumerable<KeyValuePair<Physical, double>>.GetEnumerator()
        {
            return pool.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return pool.GetEnumerator();
        }

        private void FireChange()
        {
            // Raising is skipped when no handler is attached.
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
}
