/*
 * Decides whether two network interfaces have the same structure rather than the same identity. It
 * compares their ports in order and then their public instance properties by reflection, skipping
 * Id, so copies with different Ids can be equal. Equals first tries the interface's own Equals as
 * a shortcut, and GetHashCode hashes only the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class NetworkInterfaceStructureComparer : IEqualityComparer<IReadOnlyNetworkInterface>
    {
        private bool CheckNetworkInterface(IReadOnlyAccessor left, IReadOnlyAccessor right)
        {
            return HasSameValues(left, right);
        }

        private bool CheckPorts(IReadOnlyNetworkInterface left, IReadOnlyNetworkInterface right)
        {
            var leftList  = left.GetNetworkPorts().ToList();
            var rightList = right.GetNetworkPorts().ToList();

            // Ports are compared by position, so the same ports listed in a different order make
            // the interfaces unequal.
            if (leftList.Count != rightList.Count)
            {
                return false;
            }

            for (var index = 0; index < leftList.Count; index++)
            {
                var leftPort  = leftList[index];
                var rightPort = rightList[index];

                if (!HasSameValues(leftPort, rightPort))
                {
                    return false;
                }
            }

            return true;
        }


        private static bool CheckProperties(object left, object right)
        {
            if (!CheckType(left, right))
            {
                return false;
            }

            // Properties are read from left's runtime type; CheckType has already confirmed that
            // right has the same exact type. Any property getter that throws makes the comparison
            // throw.
            foreach (var property in GetFilteredProperties(left.GetType()))
            {
                var leftValue  = property.GetValue(left);
                var rightValue = property.GetValue(right);

                // Two nulls count as equal, one null counts as unequal, and otherwise
                // left.Equals(right) decides. For example, left null and right "A" gives false;
                // "A" and "A" continue the loop.
                if ((leftValue != null || rightValue != null) && (leftValue == null || !leftValue.Equals(rightValue)))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool CheckType(object left, object right)
        {
            return left.GetType() == right.GetType();
        }

        /// <summary>
        /// Only public instance properties are compared, and Id is excluded by name.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetFilteredProperties(IReflect type) => type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty)
                          .Where(p => p.Name != nameof(IReadOnlyAccessor.Id));

        private static bool HasSameValues(IReadOnlyAccessor left, IReadOnlyAccessor right)
        {
            return CheckProperties(left, right);
        }

        private static bool IsSameInstance(IReadOnlyNetworkInterface left, IReadOnlyNetworkInterface right)
        {
            return left.Equals(right);
        }

        public bool Equals(IReadOnlyNetworkInterface left, IReadOnlyNetworkInterface right)
        {
            // A null left throws, while a null right returns false.
            Validate.NotNull(left, nameof(left));

            if (right is null)
            {
                return false;
            }

            if (IsSameInstance(left, right))
            {
                return true;
            }

            if (!CheckPorts(left, right))
            {
                return false;
            }

            return CheckNetworkInterface(left, right);
        }


        public int GetHashCode(IReadOnlyNetworkInterface networkInterface)
        {
            // Only the name is hashed. For hash-based collections to group structurally equal
            // interfaces together, those interfaces must also return the same GetName value.
            return networkInterface.GetName().GetHashCode();
        }
    }
}
