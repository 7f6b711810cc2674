/*
 * Marks group types as feeder groups; IsFeederGroup is false for null, non-extensible groups and
 * extensible groups of any other type.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder
{
    public abstract class FeederGroupExtensibleGroupTypeBase : CpdGroupType
    {
        public static bool IsFeederGroup(IReadOnlyGroup group)
        {
            return (group as IReadOnlyExtensibleGroup)?.Type is FeederGroupExtensibleGroupTypeBase;
        }
    }
}
