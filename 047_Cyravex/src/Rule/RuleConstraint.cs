/*
 * Pairs an object with the rule it constrains and exposes the pair as a when-result whose Type
 * starts as Constraint, set by the parameterless constructor that every construction path runs.
 */
using System;
using System.Diagnostics;

namespace Cyravex.Rule
{
    [DebuggerDisplay("Object={" + nameof(Object) + "}, Rule.Name={" + nameof(Rule) + ".Name}, Type={"+ nameof(Type) + "}")]
    public class RuleConstraint : IWhenResult, IWhenResult<object>
    {
        public RuleConstraint()
        {
            Type = WhenResultType.Constraint;
        }

        /// <summary>
        /// Chaining to this() sets Type first; null obj or rule then throws ArgumentNullException
        /// before either property is assigned.
        /// </summary>
        public RuleConstraint(object obj, IRule rule) : this()
        {
            if (obj == null) { throw new ArgumentNullException(nameof(obj)); }
            if (rule == null) { throw new ArgumentNullException(nameof(rule)); }

            Object = obj;
            Rule = rule;
        }

        /// <summary>
        /// Neither constructor assigns this, so it stays null until a caller sets it.
        /// </summary>
        public object[] InvolvedObjects { get; set; }

        public object Object { get; set; }

        public IRule Rule { get; set; }

        public WhenResultType Type { get; set; }
    }
}
