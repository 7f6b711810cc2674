using System;

namespace Cyravex.Business.SelectionTool.Attributes
{
    /// <summary>
    /// Identifies a rule class: its ID, the scope (product family or "Base") it applies to, and what it checks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class RuleAttribute : Attribute
    {
        public string ID { get; set; }

        public string ApplicationScope { get; set; }

        public string Description { get; set; }
    }
}
