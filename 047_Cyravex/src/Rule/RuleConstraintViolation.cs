using System.Diagnostics;

namespace Cyravex.Rule
{
    [DebuggerDisplay("Rule.Name={Rule.Name}, Type={Type}")]
    public class RuleConstraintViolation : IWhenResult<object>
    {
        public RuleConstraintViolation()
        {
            Type = WhenResultType.ConstraintViolation;
        }


        public RuleConstraintViolation(object obj, IRule rule)
            : this()
        {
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

        #endregion
    }
}
