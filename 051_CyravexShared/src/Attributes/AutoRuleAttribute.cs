using System;

namespace Cyravex.Shared.Attributes
{
    /// <summary>
    /// Marks a rule class as an auto rule: it corrects the configuration rather than reporting a violation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class AutoRuleAttribute : Attribute
    {
    }
}
