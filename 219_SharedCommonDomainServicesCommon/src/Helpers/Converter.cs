/*
 * Parses a comma-separated string such as "1,2,3" into [1, 2, 3]; an empty or non-numeric entry
 * throws.
 */
using System;
using System.Linq;

namespace Shared.Common.DomainServices.Commons.Helpers
{
    public static class Converter
    {
        #region Public methods

        public static uint[] Convert(string value)
        {
            return value.Split(',').Select(n => System.Convert.ToUInt32(n)).ToArray();
        }

        #endregion
    }
}
