/*
 * Carries the order number for a product lookup as an immutable request value with equality and
 * cloning.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;

namespace Shared.Common.ApplicationServices.General.SS_FindProductsByOrdernumber
{
    public class DEV_FindProductsByOrdernumberInput : EqualityComparerBase<DEV_FindProductsByOrdernumberInput>, ICloneable<DEV_FindProductsByOrdernumberInput>
    {
        public string Ordernumber { get; }

        public DEV_FindProductsByOrdernumberInput(string ordernumber)
        {
            Ordernumber = ordernumber;
        }
        
        public override bool Equals(object obj)
        {
            if (!(obj is DEV_FindProductsByOrdernumberInput input)) return false;

            // String.Equals compares ordinally and treats two null order numbers as equal.
            return String.Equals(Ordernumber, input.Ordernumber);
        }

        public override int GetHashCode()
        {
            int result = 0;

            // Null and empty order numbers both hash to 0; they compare unequal but share that
            // hash.
            if (!String.IsNullOrEmpty(Ordernumber))
            {
                result += Ordernumber.GetHashCode();
            }
            
            return result;
        }

        public DEV_FindProductsByOrdernumberInput Clone()
        {
            // Strings are immutable, so the copy can share the same order number reference.
            return new DEV_FindProductsByOrdernumberInput(Ordernumber);
        }
    }
}
