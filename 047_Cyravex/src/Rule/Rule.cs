/*
 * Base rule with a when/then pair and lists of results. When checks that a FactLocator is set,
 * clears earlier violations, when results and conformities, and returns true. Then only checks the
 * locator. Results are read back through GetWhenResultObjects, which filters the protected
 * WhenResults list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Cyravex.Rule
{
    [DebuggerDisplay("Name={Name}, RuleType={RuleType}")]
    public class Rule : IRule
    {
        private string _name;

        public Rule()
        {
            // The default name is the runtime type's full name, so each subclass is named after
            // itself until Name is set.
            _name = GetType().FullName;
        }


        /// <summary>
        /// clears rule results
        /// </summary>
        public void Clear()
        {
            ConstraintViolations.Clear();
            WhenResults.Clear();
            Conformities.Clear();
        }

        #region IRule Members

        /// <summary>
        ///     Describes what the rule does.
        /// </summary>
        /// <value>The descripton.</value>
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        ///     returns the rule type
        /// </summary>
        /// <returns>the RuleType</returns>
        public string RuleType { get; set; }

        /// <summary>
        ///     The <see langword="when" /> part of the rule.
        /// </summary>
        /// <exception cref="RuleException">If <see cref="FactLocator" /> is null</exception>
        public virtual bool When()
        {
            if (FactLocator == null)
                throw new RuleException(this, "FactLocator is null");

            // Clearing here means every evaluation through the base When starts with empty result
            // lists.
            Clear();
            return true;
        }

        /// <summary>
        ///     The <see langword="then" /> part of the rule.
        /// </summary>
        public virtual void Then()
        {
            if (FactLocator == null)
                throw new RuleException(this, "FactLocator is null");
        }


		/// <summary>
		///     contains constraint violations if any
		/// </summary>
		public IList<RuleConstraintViolation> ConstraintViolations { get; } = new List<RuleConstraintViolation>();


		/// <summary>
		///     contains conformities if any
		/// </summary>
		public IList<RuleConformity> Conformities { get; } = new List<RuleConformity>();


        public IFactLocator FactLocator { get; set; }


        protected IList<IWhenResult> WhenResults { get; } = new List<IWhenResult>();


        /// <summary>
        ///     iterate when results
        /// </summary>
        public IEnumerable<T> GetWhenResultObjects<T>()
        {
            // Accepts every result, so the filter reduces to a non-null Object of type T.
            return GetWhenResultObjects<T>(r => true);
        }


        /// <summary>
        ///     iterate when results
        /// </summary>
        public IEnumerable<T> GetWhenResultObjects<T>(Func<IWhenResult, bool> predicate)
        {
            // Iterates a copy, so results may be added or removed while the caller enumerates; the
            // copy is taken when enumeration starts. The predicate runs before the type test, so
            // it sees results of any type.
            foreach (IWhenResult res in WhenResults.ToList())
                if (res.Object != null && predicate(res) && res.Object is T)
                    yield return (T) res.Object;
        }

        #endregion
    }
}
