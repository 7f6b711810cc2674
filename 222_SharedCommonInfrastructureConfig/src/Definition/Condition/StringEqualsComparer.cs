/*
 * Checks a condition by converting any value to a string and testing it for an exact match with
 * the configured string.
 */
using System;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Condition;

internal class StringEqualsComparer : IConditionComparer
{
   private readonly string _value;

   public StringEqualsComparer(string value)
   {
      _value = value;
   }

   public bool CompareTo(object obj)
   {
      string valueToCompare = Convert.ToString(obj);
      // String equality here is ordinal and case-sensitive, so "Yes" does not match "yes".
      return _value == valueToCompare;
   }

   public override string ToString()
   {
      return "Equals " + _value;
   }
}
