/*
 * Print object for one limit group: the localized group title, the identifying text, and the
 * limits appended in order through AddLimitsObject.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;

namespace Cyravex.SelectionTool.Product.Limits.Printing.ValueObjects
{
    public class LimitsPrintObject : PrintObjectWithSiemensHeader
    {
        /// <summary>
        /// Starts as an empty list, so AddLimitsObject can append without a null check.
        /// </summary>
        public IList<LimitsObject> LimitsObjects { get; set; } = new List<LimitsObject>();

        public LimitsPrintObject(string mainDescription)
        {
            MainDescription = mainDescription;
        }

        public string IdentifiableText { get; set; }

        public string MainDescription { get; set; }

        public void AddLimitsObject(string description, IEnumerable<PropertyObject> innerLimits)
        {
            LimitsObjects.Add(new LimitsObject(description, innerLimits));
        }
    }
}
