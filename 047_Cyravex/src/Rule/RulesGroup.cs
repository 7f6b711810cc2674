/*
 * Bundles a list of rules with a required NormalizedFunc predicate and an optional name.
 * RulesEngine accepts such a group only when all its rules are registered, and RemoveRule edits
 * its Rules in place.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Cyravex.Rule
{
	[DebuggerDisplay("Name={Name}")]
	public class RulesGroup : IRulesGroup
	{
		private readonly NormalizedFunc _memberPredicate;
		private readonly string _name;
		private readonly ICollection<IRule> _rules;

		/// <summary>
		/// Name stays null when the two-argument constructor is used.
		/// </summary>
		public RulesGroup(string name, NormalizedFunc memberPredicate, IEnumerable<IRule> rules)
			: this(memberPredicate, rules)
		{
			_name = name;
		}

		public RulesGroup(NormalizedFunc memberPredicate, IEnumerable<IRule> rules)
		{
			if (memberPredicate == null)
			{
				throw new ArgumentNullException("memberPredicate");
			}

			if (rules == null)
			{
				throw new ArgumentNullException("rules");
			}

			_memberPredicate = memberPredicate;
			// ToList copies the sequence, so later changes to the caller's collection do not reach
			// the group.
			_rules = rules.ToList();
		}

		public NormalizedFunc MemberPredicate
		{
			get { return _memberPredicate; }
		}

		public string Name
		{
			get { return _name; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		public ICollection<IRule> Rules
		{
			get { return _rules; }
		}
	}
}
