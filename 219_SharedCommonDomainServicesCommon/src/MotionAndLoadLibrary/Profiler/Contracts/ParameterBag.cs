/*
 * Keeps an ordered list of parameter items, each a physical parameter with a value and a value
 * gain, and finds them by linear search on the parameter. Add appends without checking for an
 * existing entry. Merge updates the first matching entry in place or appends a copy, so callers
 * that need one entry per parameter go through Merge. Equality, cloning and the value-based
 * CompareTo all walk the same list. The nested item type raises a change notification when its
 * gain changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts
{
[Serializable]
public sealed class ParameterBag : IEnumerable<ParameterBag.ParameterItem>, IComparable
{
    /// <summary>
    /// Insertion order is kept. Add can create duplicates, and Find then returns the earliest one.
    /// </summary>
    List<ParameterItem> items = new List<ParameterItem>();

    public int Count { get { return items.Count; } }

    /// <summary>
    /// Reading an absent parameter has a side effect: the getter appends a new item with value 0
    /// and returns it, so later Count, Equals and ContainsKey see that item.
    /// </summary>
    public ParameterItem this[PhysicalParameter type]
    {
        get
        {
            ParameterItem item;

            if (!TryGetValue(type, out item))
            {
                item = Add(new ParameterItem() { Parameter = type, PreciseValue = 0 });
            }
            return item;
        }
    }

    public ParameterItem Add(ParameterItem parameterItem)
    {
        items.Add(parameterItem);
        return parameterItem;
    }


    /// <summary>
    /// Matching is by Parameter only. An existing item takes over the argument's value, gain,
    /// DataContext and IsCalculated.
    /// </summary>
    public void Merge(ParameterItem parameter)
    {
        if (parameter == null)
            throw new ArgumentNullException("parameter");

        var current = this.Find(parameter.Parameter);
        if (current != null)
        {
            // copy runtime execution attributes
            current.Update(parameter);
        }
        else
        {
            // add new item
            var added = parameter.Clone();
            // Clone leaves DataContext and IsCalculated at their defaults, so this Update copies
            // them too; the argument object itself is never stored in the bag.
            added.Update(parameter);
            items.Add(added);
        }
    }

    public override string ToString()
    {
        var tokens = items.Select(i => i.ToString()).ToArray();
        return string.Join(" | ", tokens);
    }

    public bool ContainsKey(PhysicalParameter type)
    {
        return this.Find(type) != null;
    }

    /// <summary>
    /// New item objects are created, so changing values in the copy leaves this bag untouched.
    /// DataContext is copied as a reference, so an object held there is shared by both bags.
    /// </summary>
    public ParameterBag Clone()
    {
        var nps = new ParameterBag();
        foreach (var item in this)
        {
            nps.Add(new ParameterItem
            {
                Parameter = item.Parameter,
                PreciseValue = item.PreciseValue,
                ValueGain = item.ValueGain,
                IsCalculated = item.IsCalculated,
                DataContext = item.DataContext
            });
        }
        return nps;
    }

    /// <summary>
    /// Linear search that returns the first match or null; ContainsKey, TryGetValue, Remove and
    /// Merge all rely on it.
    /// </summary>
    public ParameterItem Find(PhysicalParameter physicalParameter)
    {
        return this.Where(item => item.Parameter == physicalParameter).FirstOrDefault();
    }

    public bool TryGetValue(PhysicalParameter type, out ParameterItem item)
    {
        item = this.Find(type);
        return item != null;
    }

    #region IEnumerable implementation

    IEnumerator<ParameterItem> IEnumerable<ParameterItem>.GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return items.GetEnumerator();
    }

    public void Clear()
    {
        items.Clear();
    }

    #endregion

    #region IComparable implementation

    /// <summary>
    /// Compares only values and ignores which parameter holds them. It returns -1 if some value in
    /// this bag has no equal value anywhere in the other bag, otherwise 0, and never a positive
    /// result. For example, this bag {A=1, B=2} against {C=2} gives -1 because 1 is missing, while
    /// against {C=2, D=1} it gives 0.
    /// </summary>
    public int CompareTo(object obj)
    {
        var p = (ParameterBag)obj;

        if ((items.Select(item => p.items.Find(_p => Equals(_p.InternalValue, item.InternalValue)))
             .Any(param => (param == null)))) return -1;
        return 0;
    }

    #endregion

    /// <summary>
    /// Order-independent: the counts must match, and each item must equal the other bag's first
    /// item with the same parameter under ParameterItem.Equals, so DataContext and IsCalculated are
    /// ignored.
    /// </summary>
    public override bool Equals(object obj)
    {
        var other = obj as ParameterBag;
        if (other == null) return false;

        if (other.items.Count != items.Count) return false;

        foreach (var i in items)
        {
            var j = other.Find(i.Parameter);
            if (j == null) return false;
            if (!j.Equals(i)) return false;
        }
        return true;
    }

    /// <summary>
    /// Uses only the item count, which stays consistent with Equals because equal bags always have
    /// equal counts.
    /// </summary>
    public override int GetHashCode()
    {
        if (items == null) return 0;
        return items.Count;
    }

    /// <summary>
    /// Removes only the first matching item; a parameter that is not present is ignored.
    /// </summary>
    public void Remove(PhysicalParameter physicalParameter)
    {
        var found = this.Find(physicalParameter);
        if (found != null)
        {
            items.Remove(found);
        }
    }

    /// <summary>
    /// One entry: which parameter it is, its value, how that value changes over a phase
    /// (ValueGain), and optional caller data.
    /// </summary>
    [Serializable]
    public class ParameterItem : NotifyingObject
    {
        public PhysicalParameter Parameter { get; set; }

        public ValueGain ValueGain
        {
            get { return this.valueGain; }
            set
            {
                this.valueGain = value;
                FirePropertyChanged("ValueGain");
            }
        }

        public double PreciseValue
        {
            // The value is stored boxed in InternalValue, and this getter unboxes it as a double,
            // so InternalValue must hold a double for reads to succeed.
            get { return (double)this.InternalValue; }
            set { this.InternalValue = value; }
        }


        /// <summary>
        /// stores caller specific runtime data
        /// e.g. to store additional data for UI
        /// </summary>
        public object DataContext { get; set; }

        /// <summary>
        /// Will be true if the parameter Item was calculated
        /// </summary>
        public bool IsCalculated { get; set; }


        internal object InternalValue { get; set; }

        ValueGain valueGain;

        /// <summary>
        /// Lets an item stand in a double expression; a null item yields NaN instead of throwing.
        /// </summary>
        public static implicit operator double(ParameterItem item)
        {
            if (item == null)
                return Double.NaN;
            return item.PreciseValue;
        }

        /// <summary>
        /// Updates the values "InternalValue", "ValueGain", "DataContext" and "IsCalculated" from the source.
        /// </summary>
        /// <param name="source">The source.</param>
        public void Update(ParameterItem source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            this.InternalValue = source.InternalValue;
            this.ValueGain = source.ValueGain;
            this.DataContext = source.DataContext;
            this.IsCalculated = source.IsCalculated;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}",
                                  Parameter, InternalValue);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ParameterItem;
            if (other == null) return false;
            // Values are compared through object.Equals on the boxed objects; DataContext and
            // IsCalculated take no part.
            return ((other.Parameter == Parameter) && Equals(other.InternalValue, InternalValue) && (other.ValueGain == ValueGain));
        }

        public override int GetHashCode()
        {
            // The hash comes from Parameter alone, so items that are equal under Equals, which
            // requires the same Parameter, always hash the same.
            return EqualityComparer<PhysicalParameter>.Default.GetHashCode(Parameter);
        }

        /// <summary>
        /// Copies only parameter, value and gain; DataContext and IsCalculated stay at their
        /// defaults.
        /// </summary>
        public ParameterItem Clone()
        {
            return new ParameterItem
            {
                Parameter = this.Parameter,
                InternalValue = this.InternalValue,
                ValueGain = this.ValueGain
            };
        }

        public void UpdateValueGain(ValueGain valueGain)
        {
            this.ValueGain = valueGain;
        }
    }
}
}
