/*
 * Condition comparer over sets of strings: the runtime value is parsed into a set and checked
 * against the set given at construction. Equals tests that both sets hold the same items, and
 * Contains tests that every configured item is present. A value that does not parse never matches.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Condition
{
    internal class EnumComparer : IConditionComparer
    {
        private readonly ISet<string> _value;
        private readonly Operation    _op;
        

        internal EnumComparer(ISet<string> value, Operation op)
        {
            _op = op;
            _value = value;
        }

        public bool CompareTo(object obj)
        {
            if(!DataTypeParser.TryParseEnum(obj,out var set))
            {
                return false;
            }
            switch (_op)
            {
                case Operation.Equals:
                    // Order does not matter: {a, b} equals {b, a}.
                    return _value.SetEquals(set);
                case Operation.Contains:
                    {
                        // check if all items from _value present in target value
                        return _value.IsSubsetOf(set);
                    }
            }

            // Any other operation never matches.
            return false;
        }

        public override string ToString()
        {
            return $"{_op} {_value}";
        } 
    }
}
