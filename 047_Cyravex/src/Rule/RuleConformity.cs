/*
 * Defines result types a rule can produce. RuleConformity and RuleConstraint<T> carry the same
 * fields: the object produced, the objects involved and the producing rule. They differ only in
 * the Type each constructor presets, Conformity or Constraint, and Type stays settable afterwards.
 * RuleConstraint<T> types its Object as T.
 */
namespace Cyravex.Rule
{
    /// <summary>
    /// when fact does not change rule results in a conformity, but still needs to be retracted when rule is deactivated
    /// </summary>
    public class RuleConformity : IWhenResult<object>
    {
        public RuleConformity()
        {
            // Preset so that a new instance is marked as a conformity without the caller setting
            // Type.
            Type = WhenResultType.Conformity;
        }
        #region IWhenResult<object> Members

		/// <summary>
		///     the object(s) involved to produce the contaned Object
		/// </summary>
		public object[] InvolvedObjects { get; set; }


		/// <summary>
		/// resulting object
		/// </summary>
		public object Object { get; set; }


		/// <summary>
		///     rule to produce the contained result
		/// </summary>
		public IRule Rule { get; set; }


		/// <summary>
		///     Type of when result
		/// </summary>
		public WhenResultType Type { get; set; }

        #endregion
    }
    public class RuleConstraint<T> : IWhenResult<T> 
    {
        public RuleConstraint()
        {
            // Preset to Constraint. Derived classes such as KeyValueRuleConstraint inherit this.
            Type = WhenResultType.Constraint;
        }
        #region IWhenResult<T> Members

		/// <summary>
		///     the object(s) involved to produce the contaned Object
		/// </summary>
		public object[] InvolvedObjects { get; set; }


		/// <summary>
		/// resulting object
		/// </summary>
		public T Object { get; set; }


		/// <summary>
		///     rule to produce the contained result
		/// </summary>
		public IRule Rule { get; set; }


		/// <summary>
		///     Type of when result
		/// </summary>
		public WhenResultType Type { get; set; }

        #endregion
    }
}
