/*
 * Enum-level settings with two flags and an optional prefix and postfix; by default both flags are
 * off and both strings are null.
 */
using System;
#nullable disable
namespace Siemens.Dalrilin.CPD.Common
{
    [AttributeUsage(AttributeTargets.Enum)]
    public class TranslatedEnumAttribute : Attribute
    {
        public bool UseDescription { get; set; } = false;
        public bool IncludeTypeName { get; set; } = false;
        public string Prefix { get; set; } = null;
        public string Postfix { get; set; } = null;
    }
}
