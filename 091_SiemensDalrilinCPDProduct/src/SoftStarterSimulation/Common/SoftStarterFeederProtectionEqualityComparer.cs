/*
 * Decides when two UL soft starter protection options count as duplicates, so that a Distinct call
 * can drop repeats. Equals and GetHashCode read the same five values: the protection device's
 * article number, device type and order count, plus the option's max current and short circuit
 * capacity.
 */
using System;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Models;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common
{
    internal class SoftStarterFeederProtectionEqualityComparer : IEqualityComparer<UlSoftStarterFeederProtection>
    {
        /// <summary>
        /// Returns false whenever either argument is null, even when both are null.
        /// </summary>
        public bool Equals(UlSoftStarterFeederProtection option1, UlSoftStarterFeederProtection option2)
        {
            if (option1 == null || option2 == null)
            {
                return false;
            }

            if (!option1.ProtectionDevice.ArticleNumber.Equals(option2.ProtectionDevice.ArticleNumber))
            {
                return false;
            }

            if (!option1.ProtectionDevice.DeviceType.Equals(option2.ProtectionDevice.DeviceType))
            {
                return false;
            }

            if (!option1.ProtectionDevice.OrderCount.Equals(option2.ProtectionDevice.OrderCount))
            {
                return false;
            }

            // The doubles must match exactly, because any nonzero difference fails. For example,
            // 20 and 20.0001 are not equal.
            if (Math.Abs(option1.MaxCurrent - option2.MaxCurrent) > 0)
            {
                return false;
            }

            return Math.Abs(option1.ShortCircuitCapacity - option2.ShortCircuitCapacity).Equals(0);
        }

        public int GetHashCode(UlSoftStarterFeederProtection obj)
        {
            // Unchecked lets the multiply-and-xor chain wrap on overflow instead of throwing, and
            // it folds in the same fields that Equals compares.
            unchecked
            {
                const int prime = 8547;
                var hash = 565456;
                hash = (hash * prime) ^ obj.ProtectionDevice.ArticleNumber.GetHashCode();
                hash = (hash * prime) ^ obj.ProtectionDevice.DeviceType.GetHashCode();
                hash = (hash * prime) ^ obj.ProtectionDevice.OrderCount.GetHashCode();
                hash = (hash * prime) ^ obj.MaxCurrent.GetHashCode();
                hash = (hash * prime) ^ obj.ShortCircuitCapacity.GetHashCode();
                return hash;
            }
        }
    }
}
