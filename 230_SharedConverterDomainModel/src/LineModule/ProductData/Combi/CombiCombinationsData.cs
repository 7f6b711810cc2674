/*
 * Describes which combi motor modules fill the four combi slots and which limits apply to
 * expansion motor modules: a maximum current, a maximum axes count and the supported
 * constructions. GetInternalData picks a slot's module by CombiSlotType. Clone copies every
 * member, cloning modules only when they are non-null. Equals and GetHashCode cover all seven
 * properties, so two instances with the same content compare equal.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.LineModule.ProductData.Combi
{
    public class CombiCombinationsData: EqualityComparerBase<CombiCombinationsData>, ICloneable<CombiCombinationsData>
    {
        /// <summary>
        /// Module for the Spindle slot; GetInternalData maps Feed1, Feed2 and Feed3 to modules 2, 3
        /// and 4.
        /// </summary>
        public InternalCombiMotorModuleData CombiMotorModule1 { get; }

        public InternalCombiMotorModuleData CombiMotorModule2 { get; }

        public InternalCombiMotorModuleData CombiMotorModule3 { get; }

        public InternalCombiMotorModuleData CombiMotorModule4 { get; }

        public double ExpansionMotorModuleMaxCurrent { get; }

        public int ExpansionMotorModuleMaxAxesCount { get; }

        /// <summary>
        /// Equality on this sequence goes through SequenceEqualsSafeOrderNoMatters, and its hash
        /// through GetEnumerableHashCode, not through the collection object's own Equals or
        /// GetHashCode.
        /// </summary>
        public IEnumerable<TypeOfConstruction> SupportedExpansionTypeOfConstructions { get; }

        public CombiCombinationsData(
            InternalCombiMotorModuleData combiMotorModule1, 
            InternalCombiMotorModuleData combiMotorModule2, 
            InternalCombiMotorModuleData combiMotorModule3,
            InternalCombiMotorModuleData combiMotorModule4, 
            double expansionMotorModuleMaxCurrent, 
            int expansionMotorModuleMaxAxesCount,
            IEnumerable<TypeOfConstruction> supportedExpansionTypeOfConstructions)
            : base()
        {
            CombiMotorModule1 = combiMotorModule1;
            CombiMotorModule2 = combiMotorModule2;
            CombiMotorModule3 = combiMotorModule3;
            CombiMotorModule4 = combiMotorModule4;
            ExpansionMotorModuleMaxCurrent = expansionMotorModuleMaxCurrent;
            ExpansionMotorModuleMaxAxesCount = expansionMotorModuleMaxAxesCount;
            SupportedExpansionTypeOfConstructions = supportedExpansionTypeOfConstructions;
        }

        /// <summary>
        /// Modules are cloned only when non-null, so an empty slot stays null. The two limits are
        /// copied as plain values. The constructions sequence goes through CloneEnumerable with an
        /// identity selector, because its enum elements need no deep copy.
        /// </summary>
        public CombiCombinationsData Clone()
        {
            return new CombiCombinationsData(
                CombiMotorModule1?.Clone(),
                CombiMotorModule2?.Clone(),
                CombiMotorModule3?.Clone(),
                CombiMotorModule4?.Clone(),
                ExpansionMotorModuleMaxCurrent,
                ExpansionMotorModuleMaxAxesCount,
                SupportedExpansionTypeOfConstructions.CloneEnumerable(x => x));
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

            if (obj is not CombiCombinationsData other)
            {
                return false;
            }
            
            return CombiMotorModule1.ObjectsEqual(other.CombiMotorModule1) &&
                   CombiMotorModule2.ObjectsEqual(other.CombiMotorModule2) &&
                   CombiMotorModule3.ObjectsEqual(other.CombiMotorModule3) &&
                   CombiMotorModule4.ObjectsEqual(other.CombiMotorModule4) &&
                   ExpansionMotorModuleMaxCurrent.IsEqual(other.ExpansionMotorModuleMaxCurrent) &&
                   ExpansionMotorModuleMaxAxesCount.Equals(other.ExpansionMotorModuleMaxAxesCount) &&
                   SupportedExpansionTypeOfConstructions.SequenceEqualsSafeOrderNoMatters(
                       other.SupportedExpansionTypeOfConstructions);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(CombiMotorModule1);
            hashCode.Add(CombiMotorModule2);
            hashCode.Add(CombiMotorModule3);
            hashCode.Add(CombiMotorModule4);
            hashCode.Add(ExpansionMotorModuleMaxCurrent);
            hashCode.Add(ExpansionMotorModuleMaxAxesCount);
            // Adding the IEnumerable directly would hash the collection object itself, so the
            // helper's result is added instead.
            hashCode.Add(SupportedExpansionTypeOfConstructions.GetEnumerableHashCode());
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Any slot type other than the four listed returns null, as does a listed slot that was
        /// left null at construction, so callers must check. For example, Feed2 yields
        /// CombiMotorModule3.
        /// </summary>
        public InternalCombiMotorModuleData GetInternalData(CombiSlotType slotType)
        {
            return slotType switch
            {
                CombiSlotType.Spindle => CombiMotorModule1,
                CombiSlotType.Feed1 => CombiMotorModule2,
                CombiSlotType.Feed2 => CombiMotorModule3,
                CombiSlotType.Feed3 => CombiMotorModule4,
                _ => null
            };
        }
    }

}
