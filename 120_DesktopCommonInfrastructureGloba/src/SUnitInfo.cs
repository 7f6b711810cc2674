/*
 * Mutable value type pairing a unit text with its UnitRelevance; being a struct, each assignment
 * copies both fields.
 */
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.Infrastructure.Globalization
{
    internal struct SUnitInfo
    {
        public string UnitText;

        public UnitRelevance UnitRelevance;

        public SUnitInfo(string unitText, UnitRelevance unitRelevance)
        {
            this.UnitText = unitText;
            this.UnitRelevance = unitRelevance;
        }
    }
}
