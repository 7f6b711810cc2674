/*
 * Defines an abstract one-variable curve that can be evaluated, bounded per calculation item,
 * tested for membership, and shifted, scaled or reflected in place. Subclasses supply every
 * operation except the parameterless bound lookups, which map onto the item-indexed overloads.
 */
using System;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Curve
{
    public abstract class FunctionBase
    {
        public abstract int Count { get; }
        public abstract double ValueAtLowerBound();
        public abstract double ValueAtUpperBorder();
        public abstract double ValueAt(double value);
        public abstract int GetCalculationPoints(int itemsNumber);
        public abstract double GetLowerBound(int itemsNumber);
        public abstract double GetUpperBound(int itemsNumber);
        public abstract void TranslateHorizontal(double dx);
        public abstract void TranslateVertical(double dy);
        public abstract void ScaleHorizontal(double sx, ScaleType type);
        public abstract void ScaleVertical(double sy, ScaleType type);
        public abstract void TransformHorizontal(double sx, ScaleType type, double dx);
        public abstract void TransformVertical(double sy, ScaleType type, double dy);
        public abstract bool Contains(double value);
        public abstract void ReflectHorizontal();

        public String Name
        {
            get; set;
        }

        /// <summary>
        /// Takes the lower bound of item 0, the first calculation item.
        /// </summary>
        public virtual double GetLowerBound()
        {
            return GetLowerBound(0);
        }

        /// <summary>
        /// Takes the upper bound of the last item, index Count - 1. For example, a Count of 3 asks
        /// for item 2.
        /// </summary>
        public virtual double GetUpperBound()
        {
            return GetUpperBound(this.Count - 1);
        }
    }
}
