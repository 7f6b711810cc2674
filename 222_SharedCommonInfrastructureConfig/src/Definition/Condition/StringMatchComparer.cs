/*
 * Condition comparer that converts the runtime value to its string form and reports whether the
 * regular expression given at construction matches anywhere in it; a null value never matches.
 */
using System;
using System.Text.RegularExpressions;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Condition
{
    internal class StringMatchComparer : IConditionComparer
    {
        private readonly Regex _regex;

        internal  StringMatchComparer(string pattern)
        {
            // The pattern is compiled once here, so an invalid pattern throws at construction
            // rather than at comparison.
            _regex = new Regex(pattern);
        }

        public bool CompareTo(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            
            var stringValue = Convert.ToString(obj);
            return _regex.IsMatch(stringValue);
        }

        public override string ToString()
        {
            return $"Match {_regex}";
        }
    }
}
