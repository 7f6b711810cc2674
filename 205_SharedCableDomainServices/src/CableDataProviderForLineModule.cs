/*
 * Sums the effective main power cable length over per-axis power cable contexts, using a database
 * adapter to look up the cable tail length of each axis's selected motor. The adapter and context
 * list are fixed at construction. Clone copies the contexts but reuses the adapter, and equality
 * and hashing look only at the context sequence.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Shared.Cable.DomainServices
{
    public class CableDataProviderForLineModule : EqualityComparerBase<CableDataProviderForLineModule>, ICableDataForLineModule, ICloneable<ICableDataForLineModule>
    {
        private IDBAdapterForCables DbAdapterForCables { get; }
        /// <summary>
        /// Holds one entry per axis; null entries are allowed and are skipped when summing.
        /// </summary>
        private IEnumerable<PowerCableContextForOneAxis> PowerCableContextList { get; }

        public CableDataProviderForLineModule(IDBAdapterForCables dbAdapterForCables, IEnumerable<PowerCableContextForOneAxis> powerCableContextList)
        {
            DbAdapterForCables = dbAdapterForCables ?? throw new ArgumentNullException(nameof(dbAdapterForCables));
            PowerCableContextList = powerCableContextList ?? throw new ArgumentNullException(nameof(powerCableContextList));
        }

        /// <summary>
        /// Returns effective cable length of all main power cable at terminal side. For different motor types, it is calculated differently.
        /// </summary>
        public double GetEffectivePowerCableLength()
        {
            // An empty context list returns 0 without creating any provider.
            var effLengthSum = 0.0;

            if (!PowerCableContextList.Any())
                return effLengthSum;

            foreach (var powerCableContext in PowerCableContextList)
            {
                if (powerCableContext != null)
                {
                    // Stays 0 when no motor result is selected, so GetEffectiveLength is then
                    // given a tail length of 0.
                    var cableTailLength = 0.0;
                    // A result from sizing calculation must be available
                    if (powerCableContext.SelectedMotorInfo != null)
                    {
                        var cableCalcMotorInfoProvider = new PowerConnectionInfoProvider(DbAdapterForCables, powerCableContext.SelectedMotorInfo);
                        cableTailLength = cableCalcMotorInfoProvider.GetPowerCableTailLength4Motor();
                    }

                    // Each axis gets its own effective length from its tail length, the sum of its
                    // selected cable parts and its extension count, and the results are added up.
                    var effLength = LengthChecker.GetEffectiveLength(cableTailLength, powerCableContext.SumOfSelectedCableParts, powerCableContext.CountOfExtensions, 2.0);
                    effLengthSum += effLength;
                }
            }

            return effLengthSum;
        }

        public ICableDataForLineModule Clone()
        {
            // The copy shares the same database adapter instance but gets a cloned context list.
            return new CableDataProviderForLineModule(DbAdapterForCables, PowerCableContextList?.CloneEnumerable());
        }

        public override bool Equals(object obj)
        {
            if (obj is not CableDataProviderForLineModule other)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Only the context lists are compared, element by element and in order. The adapter
            // plays no part, so providers over different adapters with equal contexts count as
            // equal.
            if (!PowerCableContextList.SequenceEqual(other.PowerCableContextList))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Hashes only the context list, which keeps it consistent with what Equals compares.
            return HashCode.Combine(PowerCableContextList.GetEnumerableHashCode());
        }
    }
}
