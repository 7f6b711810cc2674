/*
 * Describes one violated constraint: the offending object, the rule, an optional parent and the
 * involved objects. Both constructors set Type to ConstraintViolation. RuleName and RuleType fall
 * back to the rule's own values unless set explicitly.
 */
using System.Diagnostics;

namespace Cyravex.Rule
{
    [DebuggerDisplay("Rule.Name={Rule.Name}, Type={Type}")]
    public class RuleConstraintViolation : IWhenResult, IWhenResult<object>
    {
        public RuleConstraintViolation()
        {
            Type = WhenResultType.ConstraintViolation;
        }


        public RuleConstraintViolation(object obj, IRule rule)
            : this()
        {
            // Sets only Object and Rule; the other fields keep their defaults.
            Object = obj;
            Rule = rule;
        }

        #region IWhenResult<object> Members

		/// <summary>
		///     the object(s) involved to produce the violation
		/// </summary>
		public object[] InvolvedObjects { get; set; }


		/// <summary>
		///     objects parent object
		/// </summary>
		public object Parent { get; set; }


		/// <summary>
		///     Violated constraint object
		/// </summary>
		public object Object { get; set; }


		/// <summary>
		///     Rule where Constraint was violated
		/// </summary>
		public IRule Rule { get; set; }


		/// <summary>
		///     Type of when result
		/// </summary>
		public WhenResultType Type { get; set; }


		public bool UnHandled { get; set; }

		/// <summary>
		///     Name of the violated rule; the rule's own name unless set.
		/// </summary>
		public string RuleName
		{
			// An explicit value wins, and setting null restores the fallback. With no Rule the
			// result is null. Example: a rule named "R" with nothing set gives "R", and after
			// RuleName = "X" it gives "X".
			get => _ruleName ?? Rule?.Name;
			set => _ruleName = value;
		}

		/// <summary>
		///     Type of the violated rule (Error, Warning, Info, ...); the rule's own type unless set.
		/// </summary>
		public string RuleType
		{
			// Follows the same fallback as RuleName, using the rule's RuleType.
			get => _ruleType ?? Rule?.RuleType;
			set => _ruleType = value;
		}

		/// <summary>
		///     True when the violation comes from the new rule engine.
		/// </summary>
		public bool IsNewEngineViolation { get; set; }

		private string _ruleName;
		private string _ruleType;

        #endregion
    }
}
