namespace Siemens.Sizer.Significance.Compare
{
    /// <summary>
    /// Static class containing helper methods for comparing long values.
    /// </summary>
    public static class Long
    {
        /// <summary>Indicates whether first is lower than second.</summary>
        public static bool IsLower(long first, long second)
        {
            return first < second;
        }
        /// <summary>Indicates whether first is lower than or equal to second.</summary>
        public static bool IsLowerOrEqual(long first, long second)
        {
            return first <= second;
        }
        /// <summary>Indicates whether first is equal to second.</summary>
        public static bool IsEqual(long first, long second)
        {
            return first == second;
        }

        /// <summary>Indicates whether first is greater than second.</summary>
        public static bool IsGreater(long first, long second)
        {
            return first > second;
        }
        /// <summary>Indicates whether first is greater than or equal to second.</summary>
        public static bool IsGreaterOrEqual(long first, long second)
        {
            return first >= second;
        }
    }
}
