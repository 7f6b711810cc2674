using System;

namespace Cyravex.Shared.Attributes
{
    /// <summary>
    /// Priority of a rule class within its group (the cleanup rules of a group carry the highest numbers).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class RulePriorityAttribute : Attribute
    {
        public RulePriorityAttribute(int priority)
        {
            Priority = priority;
        }

        public int Priority { get; }
    }
}
